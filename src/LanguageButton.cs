/*
 * Drives the language-direction toggle. Hovering enlarges the arrow. A click swaps the flags'
 * positions, calls ChangeLanguageClick, re-animates the flag sizes and dispatches a click sound
 * event. Start records both flags' positions once, and every later click moves the flags only
 * between those two spots.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using lib;

public class LanguageButton : MonoBehaviour, IPointerEnterHandler, IPointerClickHandler, IPointerExitHandler
{
    [SerializeField] private Transform greek;
    [SerializeField] private Transform arrow;
    [SerializeField] private Transform english;
    [SerializeField] private AddWordsWordList addWordsWordList;
    [SerializeField] private AudioClip clickSound;

    /// <summary>
    /// Hover and highlight size is 1.1 times normal.
    /// </summary>
    Vector3 largeScale = Vector3.one * 1.1f;
    Vector3 normalScale = Vector3.one;

    private Vector3 enPos;
    private Vector3 grPos;

    void Start()
    {
        SetFlagScales();
        enPos = english.localPosition;
        grPos = greek.localPosition;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        arrow.localScale = largeScale;
    }

    /// <summary>
    /// Positions follow the direction read before ChangeLanguageClick runs. When EnglishToGreek is
    /// true the flags trade starting spots; otherwise each goes back to its own.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (addWordsWordList.EnglishToGreek)
        {
            greek.localPosition = enPos;
            english.localPosition = grPos;
        }
        else if (!addWordsWordList.EnglishToGreek)
        {
            greek.localPosition = grPos;
            english.localPosition = enPos;
        }
        addWordsWordList.ChangeLanguageClick();
        SetFlagScales();
        EventManager.Instance.Dispatch(new SoundClipEvent { audioClip = clickSound });
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        arrow.localScale = normalScale;
    }

    /// <summary>
    /// When EnglishToGreek is true, English snaps to normal size and tweens up to 1.1 over 0.4 s,
    /// while Greek snaps to 1.1 and tweens down. Otherwise the roles are reversed.
    /// </summary>
    private void SetFlagScales()
    {
        if (addWordsWordList.EnglishToGreek)
        {
            english.localScale = normalScale;
            iTween.ScaleTo(english.gameObject, largeScale, 0.4f);
            greek.localScale = largeScale;
            iTween.ScaleTo(greek.gameObject, normalScale, 0.4f);
        }
        else if (!addWordsWordList.EnglishToGreek)
        {
            greek.localScale = normalScale;
            iTween.ScaleTo(greek.gameObject, largeScale, 0.4f);
            english.localScale = largeScale;
            iTween.ScaleTo(english.gameObject, normalScale, 0.4f);
        }
    }
}
