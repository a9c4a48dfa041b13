/*
 * Controls one word row. Hover shows its background image. A click selects it, shows its photo and
 * favourite icons, plays its audio and dispatches an event that pauses play-all. The static
 * previousSelectedWord is shared by all rows, so selecting one row first restores the previous
 * one. Audio comes from the container child whose name matches this row.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using lib;

public class WordListIndex : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// Each row's Awake sets this, so it refers to whichever row woke last.
    /// </summary>
    public static WordListIndex WordListIndexVars;
   
    public string English;
    public string Greek;
    public string example;
    public string imageName;
    public string lessonNumberString;
    [Space(40)]
    public Text Word, Translation, lessonNumber;
    public Image photo;
    public Image favourite;
    public bool isFavourite;
    private Color initialColor;
    [SerializeField] private Color selectedColor;
    public AudioSource myAudioSource;
    /// <summary>
    /// Shared by every row; PlayAllWordlist reads it to choose where playback resumes.
    /// </summary>
    public static GameObject previousSelectedWord;

    private void Awake()
    {
       WordListIndexVars = this;
        initialColor = GetComponent<Image>().color;
        // A user click runs both listeners, so it plays the row and also pauses play-all.
        // PlayAllWordlist calls OnWordClick directly, which skips the pause event.
        GetComponent<Button>().onClick.AddListener(OnWordClick);
        GetComponent<Button>().onClick.AddListener(PausePlayAll);
        myAudioSource = GetComponentInParent<AudioSource>();
    }

    public void OnWordClick()
    {
        GetComponent<Image>().color = selectedColor;
        // This must run before previousSelectedWord is overwritten, because it resets the old row
        // through that value.
        ResetPreviousClickedWord();
        previousSelectedWord = gameObject;
        previousSelectedWord.GetComponent<WordListIndex>().photo.gameObject.SetActive(true);
        // The camera icon shows as on when WordImages has the sprite the pop-up shows (imageName,
        // or the English word when that is empty), and as off otherwise.
        if(GetWordImage())
        {
            previousSelectedWord.GetComponent<WordListIndex>().photo.GetComponent<Image>().sprite =
                previousSelectedWord.GetComponent<WordListIndex>().photo.GetComponent<ExampleBtnOnClick>().cameraSpriteOn;
            
        }
        else
        {
            previousSelectedWord.GetComponent<WordListIndex>().photo.GetComponent<Image>().sprite =
               previousSelectedWord.GetComponent<WordListIndex>().photo.GetComponent<ExampleBtnOnClick>().cameraSpriteOff;
        }
        previousSelectedWord.GetComponent<WordListIndex>().favourite.gameObject.SetActive(true);
        PlayCurrentClickedWord();
    }

    private bool GetWordImage()
    {   
        if(AddWordsWordList.AddWordsWordListVars.audioClipsContainer.GetComponent<WordImages>().GetImage(
            imageName == "" ? English : imageName))
        {
            return true;
        }
        return false;
    }

    public void ResetPreviousClickedWord()
    {
        // Re-clicking the selected row skips the reset and keeps its highlight. Otherwise the old
        // row loses its colour, background and icons.
        if (previousSelectedWord != null && gameObject != previousSelectedWord)
        {
            previousSelectedWord.GetComponent<Image>().color = initialColor;
            previousSelectedWord.GetComponent<Image>().enabled = false;
            previousSelectedWord.GetComponent<WordListIndex>().photo.gameObject.SetActive(false);
            previousSelectedWord.GetComponent<WordListIndex>().favourite.gameObject.SetActive(false);
            previousSelectedWord = null;
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        GetComponent<Image>().enabled = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // The selected row keeps its background after the pointer leaves; other rows hide theirs.
        if (previousSelectedWord != gameObject)
        {
            GetComponent<Image>().enabled = false;
        }
    }

    public void PlayCurrentClickedWord()
    {
        GameObject _container = AddWordsWordList.AddWordsWordListVars.audioClipsContainer;
        Transform _child = _container.transform.GetChild(0);
        // The first container child whose name equals this row's object name supplies the clip.
        // With no match, nothing plays and the previous clip stays assigned.
        for (int i = 0; i < _container.transform.childCount; i++)
        {
            if (_container.transform.GetChild(i).name == gameObject.name)
            {
                myAudioSource.clip = _container.transform.GetChild(i).GetComponent<AudioSource>().clip;
                myAudioSource.Play();
                return;
            }
        }

    }

    public void PausePlayAll()
    {
        EventManager.Instance.Dispatch(new PausePlaylistOnOneWordClickEvent());
    }

}
