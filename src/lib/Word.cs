/*
 * Lets a word tile be dragged to a new place in its horizontal panel. OnBeginDrag leaves a
 * same-sized empty placeholder in the tile's slot, lifts the tile to the panel's parent so it can
 * follow the pointer, and plays the click sound. OnDrag moves the placeholder to the slot under
 * the pointer. OnEndDrag puts the tile back in the panel at the placeholder's index and destroys
 * the placeholder.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;


namespace lib 
{
    public class Word : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerEnterHandler, IPointerExitHandler 
    {
        
        private Transform wordPanel;
        private GameObject emptyObject;
        public AudioClip clickSound;

        public void OnBeginDrag(PointerEventData eventData)
        {
            wordPanel = this.transform.parent;

            emptyObject = new GameObject();
            emptyObject.AddComponent<RectTransform>();
            emptyObject.GetComponent<RectTransform>().sizeDelta = new Vector2(GetComponent<RectTransform>().rect.width, GetComponent<RectTransform>().rect.height);
            emptyObject.transform.SetParent(transform.parent);
            emptyObject.transform.SetSiblingIndex(transform.GetSiblingIndex());

            transform.SetParent(transform.parent.parent);

            // Raycasts pass through the dragged tile, so the pointer can still reach the objects
            // under it.
            GetComponent<CanvasGroup>().blocksRaycasts = false;
            
            EventManager.Instance.Dispatch(new SoundClipEvent { audioClip = clickSound });
        }

        public void OnDrag(PointerEventData eventData)
        {
            transform.position = eventData.position;

            var siblingIndex = wordPanel.childCount;

            // Finds the first child whose x lies right of the pointer. If the placeholder is to
            // its left, the index drops by one, because taking the placeholder out shifts that
            // child down. Example: A, P, B, C with the pointer between B and C finds C at 3, so P
            // moves to 2, giving A, B, P, C.
            for(int i = 0; i < wordPanel.childCount; i++)
            {
                if (transform.position.x < wordPanel.GetChild(i).position.x)
                {
                    siblingIndex = i;
                    if (emptyObject.transform.GetSiblingIndex() >= siblingIndex)
                    {
                        break;
                    }   
                    
                    siblingIndex--;
                    break;
                }
            }

            // Past the last child the index stays at childCount, and the placeholder keeps its
            // slot.
            if (siblingIndex != wordPanel.childCount)
            {
                emptyObject.transform.SetSiblingIndex(siblingIndex);
            }
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            transform.SetParent(wordPanel);
            transform.SetSiblingIndex(emptyObject.transform.GetSiblingIndex());

            Destroy(emptyObject);

            GetComponent<CanvasGroup>().blocksRaycasts = true;
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            // The hover tint is skipped while a drag is under way.
            if(!eventData.dragging)
                GetComponent<Image>().color = new Color32(238, 229, 229, 255);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        }
    }
}
