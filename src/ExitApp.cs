/*
 * Quits the application when its object is clicked.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ExitApp : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick (PointerEventData eventData) {
        Application.Quit();
    }

}
