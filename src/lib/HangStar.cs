using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;

namespace lib
{
    /// <summary>
    /// A hangman letter tile. A click is sent to the panels as HangStarClickEvent; a tile used for
    /// a correct letter is hidden.
    /// </summary>
    public class HangStar : MonoBehaviour, IPointerClickHandler
    {
        public TextMeshProUGUI starText;

        /// <summary>
        /// One event object is reused for every click, so listeners must not keep it.
        /// </summary>
        HangStarClickEvent hangStarClickEvent = new HangStarClickEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            hangStarClickEvent.item = gameObject;
            EventManager.Instance.Dispatch(hangStarClickEvent);
        }

        public void OnCorrectLetter()
        {
            gameObject.SetActive(false);
        }
    }
}
