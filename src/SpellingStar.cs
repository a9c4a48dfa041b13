/*
 * A clickable star holding one letter. Clicks are broadcast as a StarClickEvent, and a correct
 * letter plays a sound and animates the star out before deactivating it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpellingStar : MonoBehaviour
{
    /// <summary>
    /// One event object is reused for every click, with go overwritten each time.
    /// </summary>
    StarClickEvent starClickEvent = new StarClickEvent();

    /// <summary>
    /// Word index of the trapped letter this star carries; decoy stars keep their earlier value.
    /// </summary>
    public int index;
    public string character;

    [SerializeField]
    private AudioClip clipStar;
    
    public void SetCharacter(string c)
    {
        character = c;
        GetComponentInChildren<Text>().text = character;
    }
    public void OnClick()
    {
        starClickEvent.go = gameObject;
        lib.EventManager.Instance.Dispatch(starClickEvent);
    }

    /// <summary>
    /// The Animator is disabled so it does not override the tween. The CanvasGroup stops
    /// interaction so the star can't be clicked again while it scales to double size and fades over
    /// half a second.
    /// </summary>
    public void OnCorrectLetter()
    {
        GetComponent<Animator>().enabled = false;
        GetComponent<CanvasGroup>().interactable = false;

        iTween.ScaleTo(gameObject, Vector3.one * 2, .5f);
        // iTween calls UpdateColor and Deactivate by name on this object, so renaming them breaks
        // the fade and the deactivation.
        iTween.ValueTo(gameObject,
        iTween.Hash(
            "from", 1f,
            "to", 0f,
            "time", .5f,
            "onupdate", "UpdateColor",
            "oncomplete", "Deactivate"
        ));

        lib.EventManager.Instance.Dispatch(new SoundClipEvent()
        {
            audioClip = clipStar
        });
    }

    void UpdateColor(float newValue)
    {
        GetComponent<CanvasGroup>().alpha = newValue;
    }

    /// <summary>
    /// Re-enables the Animator before hiding, so a later reset can drive the star again.
    /// </summary>
    void Deactivate()
    {
        GetComponent<Animator>().enabled = true;
        gameObject.SetActive(false);
    }
}
