/*
 * On click, plays the click sound only while the button is interactable, then removes a word from
 * the write panel either way.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using lib;

public class RemoveWord : MonoBehaviour, IPointerClickHandler
{
    public WritePanel writePanel;
    public AudioClip clickSound;
    
    public void OnPointerClick(PointerEventData eventData)
    {
        if (GetComponent<Button>().interactable)
        {
            EventManager.Instance.Dispatch (new SoundClipEvent{audioClip = clickSound});
        }    
        writePanel.removeWord();
    }
}
