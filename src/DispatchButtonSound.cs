/*
 * Plays a button's click sound by dispatching a SoundClipEvent with clickSound.
 */
using lib;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DispatchButtonSound : MonoBehaviour, IPointerClickHandler
{
    public AudioClip clickSound;
    /// <summary>
    /// Needs a Button on the same object, and stays silent while that Button is not interactable.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (this.GetComponent<Button>().interactable)
        {
            EventManager.Instance.Dispatch(new SoundClipEvent()
            {
                audioClip = clickSound
            });
        }
      
    }

    /// <summary>
    /// Dispatches unconditionally, so it can be wired to a UnityEvent such as onClick.
    /// </summary>
    public void OnClick()
    {
       
            EventManager.Instance.Dispatch(new SoundClipEvent()
            {
                audioClip = clickSound
            });
        
      
    }

   
}
