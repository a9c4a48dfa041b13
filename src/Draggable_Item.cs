/*
 * Lets a UI item be dragged with the pointer, and returns it to where it started when the drag
 * ends. OnBeginDrag records the parent and position, OnDrag reparents the item under DraggingArea
 * and follows the pointer, and OnEndDrag restores both. During the drag its CanvasGroup stops
 * blocking raycasts, so targets beneath it can receive the pointer.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Draggable_Item : MonoBehaviour, IBeginDragHandler,IDragHandler, IEndDragHandler
{
    public static Draggable_Item MyVars;
    public static GameObject draggedItem;

    public Transform DraggingArea;
    public Transform StartParent;
    public Transform FirstParent;
    
    public Vector3 FirstPosition;
    public Vector3 StartPosition;


    public enum Name 
    {
        _0,
        _1,
        _2,
        _3,
        _4

    }

    public Name typeOfItem;

    public bool IsCorrect;
    public void OnBeginDrag(PointerEventData eventData)
    {
        print("dleus re");
        if (!IsCorrect)
        {
            draggedItem = this.gameObject;
            StartParent = this.transform.parent;
            StartPosition = this.transform.position;
            GetComponent<CanvasGroup>().blocksRaycasts = false;
        }
        if (IsCorrect)
        {
            // Once IsCorrect is set, starting a drag removes this component, so the item cannot be
            // dragged again.
            Destroy(this);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!IsCorrect)
        {
            this.transform.position = eventData.position;
            this.transform.SetParent(DraggingArea);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        this.transform.SetParent(StartParent);
        this.transform.position = StartPosition;
        GetComponent<CanvasGroup>().blocksRaycasts = true;
    }

    void Awake()
    {
        MyVars = this;
        StartParent = this.transform.parent;
    }
}
