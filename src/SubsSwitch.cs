/*
 * Toggles the subtitle text and its background together on click; the button becomes
 * non-interactable while the subtitles show.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SubsSwitch : MonoBehaviour, IPointerClickHandler
{
    public Text subsText;
    public GameObject subsBack;
    public void OnPointerClick(PointerEventData eventData) {
        subsText.enabled = !subsText.isActiveAndEnabled;
        subsBack.SetActive(subsText.isActiveAndEnabled);
        this.GetComponent<Button>().interactable = !subsText.isActiveAndEnabled;
    }
    void Start()
    {
        // Start flips the text's initial enabled state, so a text enabled in the scene starts
        // hidden, along with its background.
        subsText.enabled = !subsText.isActiveAndEnabled;
        subsBack.SetActive(subsText.isActiveAndEnabled);
    }
}
