/*
 * Lets a UI item be dragged through the EventSystem drag callbacks. While dragged, it follows the
 * pointer under DraggingArea. On release it goes back to StartParent and StartPosition. Drop_Witch
 * changes StartParent and sets IsCorrect, and IsCorrect decides whether the item can be dragged
 * again.
 */
using UnityEngine;
using UnityEngine.EventSystems;



public class Drag_Witch : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{

    /// <summary>
    /// Holds the last instance whose Awake ran.
    /// </summary>
    public static Drag_Witch MyVars;

    public static GameObject draggedItem;
    public Transform StartParent;
    public Transform FirstParent;
    public Transform DraggingArea;
    public Vector3 FirstPosition;
    public Vector3 StartPosition;
    public Name typeOfItem;
    public bool IsCorrect;

    public void OnBeginDrag(PointerEventData eventData)
    {
        print("dleus re");
        
        if (!IsCorrect)
        {
            draggedItem = gameObject;

            StartParent = transform.parent;
            StartPosition = transform.position;
            // Raycasts pass through the dragged item, so the slot under the pointer can receive
            // the drop.
            GetComponent<CanvasGroup>().blocksRaycasts = false;


        }
        if (IsCorrect)
        {
            // This removes only this component, so a correctly placed item takes no further drags.
            Destroy(this);
        }




    }


    public void OnDrag(PointerEventData eventData)
    {
        if (!IsCorrect)
        {
            transform.position = eventData.position;
            transform.SetParent(DraggingArea);
        }

    }



    public void OnEndDrag(PointerEventData eventData)
    {


        // When the item is dropped on a Drop_Witch, that slot's OnDrop has already run and set
        // StartParent to itself.
        transform.SetParent(StartParent);
        transform.position = StartPosition;
        GetComponent<CanvasGroup>().blocksRaycasts = true;


    }

    void Awake()
    {
        MyVars = this;
        StartParent = transform.parent;


    }



    public enum Name
    {
        _0,
        _1
    }



}
