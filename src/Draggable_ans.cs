/*
 * Lets a UI element be dragged with the pointer and, on release, returns it to whatever
 * StartParent and StartPosition hold. Raycast blocking stays off during the drag so the pointer
 * can reach a drop target underneath, and a drop handler may change StartParent to keep the
 * element where it landed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening; 
public class Draggable_ans : MonoBehaviour,IBeginDragHandler,IDragHandler,IEndDragHandler
{
    public static Draggable_ans MyVars;
    public static GameObject draggedItem;

    public GameObject placeholder = null;
    public Transform DraggingArea;

    public Transform StartParent;
    public Transform FirstParent;

    public Vector3 FirstPosition;

    public Vector3 StartPosition;

    public enum Name { _0,_1,_2,_3,_4 }
    public Name typeOfItem;

    public bool IsCorrect = false;
    public void OnBeginDrag(PointerEventData eventData)
    {

        draggedItem = this.gameObject;

        StartParent = transform.parent;

        StartPosition = transform.position;
         
        GetComponent<CanvasGroup>().blocksRaycasts = false;
        
        
    }

    public void OnDrag(PointerEventData eventData)
    {
        
        transform.position = eventData.position;

        // Reparenting under DraggingArea on every drag event keeps the element drawn above its
        // original container for the whole drag.
        transform.SetParent(DraggingArea);

    }

    public void OnEndDrag(PointerEventData eventData)
    {
        

        transform.SetParent(StartParent);

        transform.position = StartPosition; 

        GetComponent<CanvasGroup>().blocksRaycasts = true;
        
        
    }

    private void Awake()
    {
        MyVars = this;
        StartParent = transform.parent;
    }

}
