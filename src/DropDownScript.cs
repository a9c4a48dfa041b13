/*
 * Drives a per-sentence tick or cross choice. Pressing a dropdown opens its tick and cross
 * buttons. Picking one sets this dropdown's sprite and flags, and gives the opposite choice to
 * every other dropdown in the same Question. MainScript reads and grades the isSelected and
 * hasPlayed flags. A static reference to the open dropdown keeps at most one menu open, and the
 * Question is found two levels up the hierarchy.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using lib;

public class DropDownScript : MonoBehaviour, IPointerDownHandler
{
    /// <summary>
    /// Holds whichever instance ran Awake last; MainScript reads its tick and cross sprites from
    /// it.
    /// </summary>
    public static DropDownScript Instance;
    public Button tick;
    public Button cross;
    public AudioClip UIClick;

    public Sprite tickImage;
    public Sprite crossImage;

    public bool isCorrect;
    public bool isSelected;
    public bool hasPlayed;

    /// <summary>
    /// Shared by all dropdowns: the one whose menu is open, or null when none is.
    /// </summary>
    static GameObject currentDropDownEnabled;

    void Awake()
    {
        Instance = this;
        tick.onClick.AddListener(OnTickClick);
        cross.onClick.AddListener(OnCrossClick);
    }

    /// <summary>
    /// A tick only changes state when this sentence is the correct one; on any other sentence it
    /// just plays the click and closes the menu.
    /// </summary>
    void OnTickClick()
    {

        EventManager.Instance.Dispatch(new SoundClipEvent()
        {
            audioClip = UIClick
        });

        if (isCorrect)
        {
            isSelected = true;
            GetComponent<Image>().sprite = tickImage;
            hasPlayed = true;


            // Each other Sentence in the parent Question is marked crossed, unselected and played,
            // so only one tick stands per question.
            foreach (var item in transform.parent.parent.GetComponent<Question>().sentencesList)
            {
                if (item.GetComponent<Sentence>().dropDown != this.gameObject)
                {
                    item.GetComponent<Sentence>().dropDown.GetComponent<Image>().sprite = crossImage;
                    item.GetComponent<Sentence>().dropDown.GetComponent<DropDownScript>().isSelected = false;
                    item.GetComponent<Sentence>().dropDown.GetComponent<DropDownScript>().hasPlayed = true;
                }
            }
        }

        tick.gameObject.SetActive(false);
        cross.gameObject.SetActive(false);
        currentDropDownEnabled = null;

    }

    /// <summary>
    /// Unlike the tick, a cross is applied whatever isCorrect is, and it ticks and selects every
    /// other sentence of the question.
    /// </summary>
    void OnCrossClick()
    {

        EventManager.Instance.Dispatch(new SoundClipEvent()
        {
            audioClip = UIClick
        });

        hasPlayed = true;
        GetComponent<Image>().sprite = crossImage;
        isSelected = false;

        foreach (var item in transform.parent.parent.GetComponent<Question>().sentencesList)
        {
            if (item.GetComponent<Sentence>().dropDown != this.gameObject)
            {
                item.GetComponent<Sentence>().dropDown.GetComponent<DropDownScript>().hasPlayed = true;
                item.GetComponent<Sentence>().dropDown.GetComponent<DropDownScript>().isSelected = true;
                item.GetComponent<Sentence>().dropDown.GetComponent<Image>().sprite = tickImage;
            }
        }

        tick.gameObject.SetActive(false);
        cross.gameObject.SetActive(false);
        currentDropDownEnabled = null;

    }

    public void OnPointerDown(PointerEventData eventData)
    {
        {
            if (this.GetComponent<Button>().interactable)
            {
                EventManager.Instance.Dispatch(new SoundClipEvent()
                {
                    audioClip = UIClick
                });

                // The checks below decide the final state: a second press on the open dropdown
                // closes it, and a press on another dropdown switches the open menu to this one.
                tick.gameObject.SetActive(!tick.gameObject.activeSelf);
                cross.gameObject.SetActive(!cross.gameObject.activeSelf);

                if (currentDropDownEnabled != null)
                {
                    // Every child of the previously open dropdown is hidden, and that dropdown may
                    // be this same object.
                    foreach (Transform child in currentDropDownEnabled.transform)
                    {
                        child.gameObject.SetActive(false);
                    }
                }

                if (currentDropDownEnabled != this.gameObject)
                {
                    tick.gameObject.SetActive(true);
                    cross.gameObject.SetActive(true);
                    currentDropDownEnabled = this.gameObject;
                }
                else
                {
                    currentDropDownEnabled = null;
                }
            }
        }
    }
}
