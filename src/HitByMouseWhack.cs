/*
 * Sets hammer.hitByMouse to true while the pointer is held down on this object, and back to false
 * on release.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
public class HitByMouseWhack : MonoBehaviour,IPointerDownHandler, IPointerUpHandler {
    public Hammer hammer;
	public void OnPointerUp(PointerEventData eventData)
	{
		hammer.hitByMouse = false;
	}
    public void OnPointerDown(PointerEventData eventData){
       
        hammer.hitByMouse = true ;
    }
}
