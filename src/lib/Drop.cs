/*
 * Drop target for slots that hold one tile. When a tile lands in an empty slot whose Group is
 * empty or equals the tile's, it becomes the slot's child and a DragDropEvent is dispatched for
 * judging. An occupied slot swaps tiles without any event. Its current tile moves to the dragged
 * tile's former slot when that was also a Drop, and otherwise to its own start panel.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace lib
{
    public class Drop : MonoBehaviour, IDropHandler
    {
        [SerializeField]
        public int PairId;
        public string Group;
        public bool capitalize;
        //where my item was taken from
        public Transform parentPanel { get; set; }

        //where my item has to be
        public Transform startingPanel { get; set; }

        public virtual void OnDrop(PointerEventData eventData)
        {

            // Copied from the tile, which set it in OnBeginDrag.
            parentPanel = eventData.pointerDrag.GetComponent<Drag>().parentPanel;


            if (transform.childCount == 0)
            {

                // On a group mismatch the tile is left under the lift layer, so its OnEndDrag
                // sends it back.
                if (Group == eventData.pointerDrag.GetComponent<Drag>().Group || string.IsNullOrEmpty(Group))
                {
                    eventData.pointerDrag.transform.SetParent(transform);

                    EventManager.Instance.Dispatch(new DragDropEvent() { dragItem = eventData.pointerDrag.GetComponent<Drag>().gameObject });
                }
                else
                {
                    Debug.Log("Wrong drop!");
                }

            }
            else
            {
                // The resident tile's home panel, read before that tile is moved.
                startingPanel = transform.GetChild(0).GetComponent<Drag>().startingPanel;
                if (parentPanel.GetComponent<Drop>())
                {
                    if (Group == eventData.pointerDrag.GetComponent<Drag>().Group || string.IsNullOrEmpty(Group))
                    {
                        transform.GetChild(0).transform.SetParent(parentPanel.transform);
                        eventData.pointerDrag.transform.SetParent(transform);
                    }
                }
                else
                {
                    if (Group == eventData.pointerDrag.GetComponent<Drag>().Group || string.IsNullOrEmpty(Group))
                    {
                        transform.GetChild(0).transform.SetParent(startingPanel.transform);
                        eventData.pointerDrag.transform.SetParent(transform);
                    }

                }


            }






        }

        void CompareDragNDrop()
        {

            if (PairId == GetComponentInChildren<Drag>().PairId)

            {
                EventManager.Instance.Dispatch(new CorrectEvent());


            }



        }
    }
}
