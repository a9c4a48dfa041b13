/*
 * Drop handler that moves the dragged object into its layout panel and then dispatches a
 * DragDropEvent, so the category can check the pair.
 */
using lib;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DropWitch : MonoBehaviour, IDropHandler
{
    public GameObject layoutPanel;



    public void OnDrop(PointerEventData eventData)
    {
        eventData.pointerDrag.transform.SetParent(layoutPanel.transform);
        EventManager.Instance.Dispatch(new DragDropEvent() { dragItem = eventData.pointerDrag.GetComponent<Drag>().gameObject });
        
    }
}
