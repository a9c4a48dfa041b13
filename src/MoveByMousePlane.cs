/*
 * Forwards pointer presses on this object to planeController as a move in moveDirection, and stops
 * the move on release.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
public class MoveByMousePlane : MonoBehaviour,IPointerUpHandler, IPointerDownHandler {
	public PlaneController planeController;
	public int moveDirection;

	public void OnPointerUp(PointerEventData eventData)
    {
		planeController.StopMovingByMouse();
    }

	public void OnPointerDown(PointerEventData eventData){
        planeController.MoveByMouseDown(moveDirection);
    }

}
