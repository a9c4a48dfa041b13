/*
 * Pressing down on this object sends the slider's current value to the video position through
 * ProgressHandler.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class OnSliderChangePosition : MonoBehaviour, IPointerDownHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        ProgressHandler.Instance.OnSliderValueChange();
    }
}
