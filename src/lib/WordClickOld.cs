/*
 * A clickable word: a click dispatches a WriteWordEvent naming the pressed object and then a
 * SoundClipEvent, and hovering sets the animator's "IsOver" flag. Awake stores the image's
 * starting colour in wordColor.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace lib
{
    public class WordClickOld : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        private WriteWordEvent writeWordEvent = new WriteWordEvent();
        public AudioClip clickSound;

        private Animator animator;
        
        public GameObject sentenceParent { get; set; }
        public Color32 wordColor { get; set; }
        public Color32 wordColorOver;

        private void Awake()
        {
            wordColor = GetComponent<Image>().color;
            animator = GetComponent<Animator>();
        }

        
        public void OnPointerClick(PointerEventData eventData)
        {
            // The same event instance is reused, so target holds the most recently clicked object.
            writeWordEvent.target = eventData.pointerPress;
            EventManager.Instance.Dispatch(writeWordEvent);
            
            EventManager.Instance.Dispatch(new SoundClipEvent() { audioClip = clickSound });
        }
        


        public void OnPointerEnter(PointerEventData eventData)
        {
            // Hover only animates while the word is a direct child of sentenceParent; once it is
            // moved under another parent, such as a WritePanel, the flag stays as it is.
            if(sentenceParent == this.transform.parent.gameObject)
                animator.SetBool("IsOver", true);
        }
        

        public void OnPointerExit(PointerEventData eventData)
        {
            if(sentenceParent == this.transform.parent.gameObject)
                animator.SetBool("IsOver", false);
        }
    }

    public class WriteWordEvent : CustomEvent
    {
        public GameObject target { get; set; }   
    }
}
