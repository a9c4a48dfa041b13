// Host API of the engine stand-in (not a Unity API): the host (a test or the example) names the object under the
// pointer, since nothing is rendered or raycast. The calls send pointer events as Unity's standalone input module
// would, through one PointerEventData kept by EventSystem.current (so hover and drag state carry between calls):
// - Enter(go): the pointer moves onto go: exit to the hovered objects that go is not under, enter to go and its
//   ancestors that were not hovered (each object's own handlers; pointerEnter = go).
// - Exit(go): the pointer leaves go for go's parent (exit to go and any hovered child of it).
// - Down(go): the pointer moves onto go (Enter) and presses at go's position: deselects the selection unless go's
//   select handler is selected, pointer-down bubbles to the nearest handler (self first) which becomes pointerPress
//   (else the nearest click handler), pointerDrag = the nearest drag handler.
// - Up(go): the pointer is over go and released: pointer-up to pointerPress, click to the pressed click handler if
//   it is also go's nearest click handler, drop (bubbling) on go if dragging, end drag to pointerDrag.
// - Click(go) = Down(go) then Up(go).
// - BeginDrag(item, position): Down(item), then the pointer moves to position: begin drag and drag to pointerDrag
//   (dragging = true); a pressed object other than pointerDrag gets pointer-up and cannot be clicked any more.
// - DragTo(over, position): the pointer moves onto `over` (Enter; pass the dragged item or the object under the
//   pointer) and to position: drag to pointerDrag.
// - EndDrag(item, dropTarget, position): the pointer moves onto dropTarget (may be null) and is released there
//   (as Up: OnDrop on dropTarget's nearest drop handler, then OnEndDrag on pointerDrag). Begins a drag of item
//   first if none is going on.
// - Drag(item, dropTarget, position) = BeginDrag(item, item's position), DragTo(dropTarget, position),
//   EndDrag(item, dropTarget, position).
// A GameObject's screen position is taken as its world position (x, y) (a screen-space overlay canvas).
namespace UnityEngine.EventSystems
{
    public static class PointerHost
    {
        static PointerEventData Data
        {
            get
            {
                var es = EventSystem.current;
                return es.m_HostPointer ??= new PointerEventData();
            }
        }

        static Vector2 PositionOf(GameObject go)
        {
            var p = go.transform.position;
            return new Vector2(p.x, p.y);
        }

        static bool IsUnder(GameObject child, GameObject root)
        {
            if (child == null || root == null)
                return false;
            for (var t = child.transform; t != null; t = t.parent)
            {
                if (t == root.transform)
                    return true;
            }
            return false;
        }

        static GameObject FindCommonRoot(GameObject g1, GameObject g2)
        {
            if (g1 == null || g2 == null)
                return null;
            for (var t1 = g1.transform; t1 != null; t1 = t1.parent)
            {
                for (var t2 = g2.transform; t2 != null; t2 = t2.parent)
                {
                    if (t1 == t2)
                        return t1.gameObject;
                }
            }
            return null;
        }

        // As Unity's BaseInputModule.HandlePointerExitAndEnter.
        static void HandlePointerExitAndEnter(PointerEventData d, GameObject newEnterTarget)
        {
            if (newEnterTarget == null || d.pointerEnter == null)
            {
                foreach (var go in d.hovered.ToArray())
                    ExecuteEvents.Execute(go, d, ExecuteEvents.pointerExitHandler);
                d.hovered.Clear();

                if (newEnterTarget == null)
                {
                    d.pointerEnter = null;
                    return;
                }
            }

            if (d.pointerEnter == newEnterTarget && newEnterTarget)
                return;

            var commonRoot = FindCommonRoot(d.pointerEnter, newEnterTarget);

            if (d.pointerEnter != null)
            {
                for (var t = d.pointerEnter.transform; t != null; t = t.parent)
                {
                    if (commonRoot != null && commonRoot.transform == t)
                        break;
                    ExecuteEvents.Execute(t.gameObject, d, ExecuteEvents.pointerExitHandler);
                    d.hovered.Remove(t.gameObject);
                }
            }

            d.pointerEnter = newEnterTarget;
            for (var t = newEnterTarget.transform; t != null && t.gameObject != commonRoot; t = t.parent)
            {
                ExecuteEvents.Execute(t.gameObject, d, ExecuteEvents.pointerEnterHandler);
                d.hovered.Add(t.gameObject);
            }
        }

        static void MoveTo(PointerEventData d, Vector2 position)
        {
            d.position = position;
        }

        public static void Enter(GameObject go)
        {
            HandlePointerExitAndEnter(Data, go);
        }

        public static void Exit(GameObject go)
        {
            var d = Data;
            if (!IsUnder(d.pointerEnter, go))
            {
                // The pointer was not known to be over go: take it as over go (and its ancestors) without events.
                d.pointerEnter = go;
                d.hovered.Clear();
                for (var t = go.transform; t != null; t = t.parent)
                    d.hovered.Add(t.gameObject);
            }
            var parent = go.transform.parent;
            HandlePointerExitAndEnter(d, parent != null ? parent.gameObject : null);
        }

        public static void Down(GameObject go)
        {
            var d = Data;
            HandlePointerExitAndEnter(d, go);
            MoveTo(d, PositionOf(go));

            d.eligibleForClick = true;
            d.dragging = false;

            var es = EventSystem.current;
            if (ExecuteEvents.GetEventHandler<ISelectHandler>(go) != es.currentSelectedGameObject)
                es.SetSelectedGameObject(null, d);

            var newPressed = ExecuteEvents.ExecuteHierarchy(go, d, ExecuteEvents.pointerDownHandler);
            var newClick = ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
            if (newPressed == null)
                newPressed = newClick;

            d.pointerPress = newPressed;
            d.pointerClick = newClick;

            d.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(go);
        }

        // As the release part of Unity's StandaloneInputModule.ProcessMousePress.
        static void Release(PointerEventData d, GameObject currentOverGo)
        {
            ExecuteEvents.Execute(d.pointerPress, d, ExecuteEvents.pointerUpHandler);

            var clickHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(currentOverGo);
            if (d.pointerClick != null && d.pointerClick == clickHandler && d.eligibleForClick)
                ExecuteEvents.Execute(d.pointerClick, d, ExecuteEvents.pointerClickHandler);
            if (d.pointerDrag != null && d.dragging)
                ExecuteEvents.ExecuteHierarchy(currentOverGo, d, ExecuteEvents.dropHandler);

            d.eligibleForClick = false;
            d.pointerPress = null;
            d.pointerClick = null;

            if (d.pointerDrag != null && d.dragging)
                ExecuteEvents.Execute(d.pointerDrag, d, ExecuteEvents.endDragHandler);

            d.dragging = false;
            d.pointerDrag = null;
        }

        public static void Up(GameObject go)
        {
            var d = Data;
            HandlePointerExitAndEnter(d, go);
            if (d.pointerPress == null && d.pointerDrag == null)
            {
                // Released without a press known to the host: pointer-up goes to go's nearest handler.
                ExecuteEvents.ExecuteHierarchy(go, d, ExecuteEvents.pointerUpHandler);
                return;
            }
            Release(d, go);
        }

        public static void Click(GameObject go)
        {
            Down(go);
            Up(go);
        }

        // As Unity's PointerInputModule.ProcessDrag once the pointer has moved past the drag threshold.
        static void ProcessDrag(PointerEventData d)
        {
            if (d.pointerDrag == null)
                return;

            if (!d.dragging)
            {
                ExecuteEvents.Execute(d.pointerDrag, d, ExecuteEvents.beginDragHandler);
                d.dragging = true;
            }

            if (d.pointerPress != d.pointerDrag)
            {
                ExecuteEvents.Execute(d.pointerPress, d, ExecuteEvents.pointerUpHandler);
                d.eligibleForClick = false;
                d.pointerPress = null;
            }
            ExecuteEvents.Execute(d.pointerDrag, d, ExecuteEvents.dragHandler);
        }

        public static void BeginDrag(GameObject item, Vector2 position)
        {
            Down(item);
            var d = Data;
            MoveTo(d, position);
            ProcessDrag(d);
        }

        public static void DragTo(GameObject over, Vector2 position)
        {
            var d = Data;
            if (over != null)
                HandlePointerExitAndEnter(d, over);
            MoveTo(d, position);
            ProcessDrag(d);
        }

        public static void EndDrag(GameObject item, GameObject dropTarget, Vector2 position)
        {
            var d = Data;
            if (!d.dragging)
                BeginDrag(item, position);
            HandlePointerExitAndEnter(d, dropTarget);
            MoveTo(d, position);
            Release(d, dropTarget);
        }

        public static void Drag(GameObject item, GameObject dropTarget, Vector2 position)
        {
            BeginDrag(item, PositionOf(item));
            DragTo(dropTarget, position);
            EndDrag(item, dropTarget, position);
        }
    }
}
