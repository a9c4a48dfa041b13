/*
 * Forwards pointer presses on this object to catController as a move in moveDirection, and stops
 * the move on release.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using DG.Tweening;

public class MoveByMouseCat : MonoBehaviour,IPointerUpHandler, IPointerDownHandler {
	public CatController catController;
	public int moveDirection;

	public void OnPointerUp(PointerEventData eventData)
    {
		catController.StopMovingByMouse();
    }

	public void OnPointerDown(PointerEventData eventData){
        catController.MoveByMouseDown(moveDirection);
        
    }
}
