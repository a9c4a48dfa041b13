/*
 * A drop target that takes any dragged tile without checking its group or how many children it
 * already holds. It makes the tile its child and dispatches a DragDropEvent for judging.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace lib
{
    public class CatPanel : Drop
    {
        public int maxItems = 4;
        public int correctItems;
        public GameObject cap;
        public bool colorizeChild;
        public Color32 childColor;
        public Vector3 capStartPos;
        public bool setFirstSibling;


        private void Awake()
        {

            if (cap)
            {
                // Kept so that a restart can move the cap back to where it started.
                capStartPos = cap.transform.localPosition;
            }
        }
        public override void OnDrop(PointerEventData eventData)
        {

                eventData.pointerDrag.transform.SetParent(transform);


            EventManager.Instance.Dispatch(new DragDropEvent() { dragItem = eventData.pointerDrag.GetComponent<Drag>().gameObject });

        }
    }
}
