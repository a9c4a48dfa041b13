/*
 * A clickable answer option whose pressed flag is kept in step with the other answers through
 * events. A click first broadcasts a clear request that resets every listening answer. It then
 * marks itself pressed and broadcasts a click event carrying the pressed object. Each answer
 * listens for the clear request only while enabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace lib
{
   public class Answer : MonoBehaviour, IPointerClickHandler
    {
        public bool IsTrue;

        public bool IsPressed { get; set; }

        public AudioClip clickSound;
        private ClearAnswerEvent clearAnswerEvent = new ClearAnswerEvent();

        void Awake()
        {
            IsPressed = false;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // The reset is broadcast before IsPressed is set, so this answer's own ClearAnswer
            // listener cannot undo the new press.
            EventManager.Instance.Dispatch(clearAnswerEvent);
            IsPressed = true;

            var answerClickEvent = new AnswerClickEvent
            {
                item = eventData.pointerPress.gameObject
            };
            EventManager.Instance.Dispatch(answerClickEvent);
		}

        private void ClearAnswer(ClearAnswerEvent e)
        {
            ClearIt();
        }

        public void ClearIt()
        {
            IsPressed = false;
        }

        private void OnEnable()
        {
            EventManager.Instance.AddListener<ClearAnswerEvent>(ClearAnswer);
        }
        private void OnDisable()
        {
            EventManager.Instance.RemoveListener<ClearAnswerEvent>(ClearAnswer);
        }
    }

    public class ClearAnswerEvent : CustomEvent
    {

    }

    public class AnswerClickEvent : CustomEvent
    {
        public GameObject item { get; set; }
    }
}
