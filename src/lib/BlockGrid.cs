/*
 * Makes this overlay match the letter grid's size and position, then reports each press and
 * release as a PointerEvent through EventManager. While a press is held the overlay stops blocking
 * raycasts, so pointer-enter events can reach the objects beneath it; it blocks them again on
 * release.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace lib
{
    public class BlockGrid : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        [SerializeField] private RectTransform letterGrid;

        private PointerEvent pointerEvent = new PointerEvent();

        void Start()
        {
            // Forces a canvas layout pass first, so the letter grid's size and position are
            // current before they are copied.
            Canvas.ForceUpdateCanvases();

            this.GetComponent<RectTransform>().sizeDelta = letterGrid.sizeDelta;
            this.GetComponent<RectTransform>().localPosition = letterGrid.localPosition;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            GetComponent<CanvasGroup>().blocksRaycasts = false;
            pointerEvent.pointerDown = true;
            EventManager.Instance.Dispatch(pointerEvent);
        }


        public void OnPointerUp(PointerEventData eventData)
        {
            GetComponent<CanvasGroup>().blocksRaycasts = true;
            pointerEvent.pointerDown = false;
            EventManager.Instance.Dispatch(pointerEvent);
        }
    }

    public class PointerEvent : CustomEvent
    {
        public bool pointerDown { get; set; }
    }
}
