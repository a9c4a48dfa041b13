// Plain stand-ins of Unity's BaseEventData and PointerEventData (namespace UnityEngine.EventSystems): the data handed
// to event handlers. Positions are screen positions; with no rendering, the host gives them (see PointerHost).
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }

    public class PointerEventData : BaseEventData
    {
        public GameObject pointerEnter { get; set; }
        public GameObject pointerDrag { get; set; }
        public GameObject pointerClick { get; set; }
        public List<GameObject> hovered = new List<GameObject>();
        public bool eligibleForClick { get; set; }
        public Vector2 position { get; set; }
        public bool dragging { get; set; }
        public GameObject pointerPress { get; set; }
    }
}
