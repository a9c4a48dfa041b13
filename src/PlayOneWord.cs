/*
 * Plays a word row's audio and tracks playback across all rows. A row's button plays the clip
 * named after the row, highlights the row, and shows its example and favourite buttons. It then
 * starts a coroutine that waits out the clip, reports to AddWords and asks it for the next word,
 * which is how play-all chains. currentPlayingWord and coroutine are static and shared by all
 * rows, and the static instance is whichever row's Awake ran last.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PlayOneWord : MonoBehaviour, IPointerClickHandler
{
    public static PlayOneWord PlayOneWordVars;

    AudioSource audioSource;
    static GameObject currentPlayingWord = null;
    static Coroutine coroutine;


    void Awake()
    {
        PlayOneWordVars = this;

        gameObject.GetComponent<Button>().onClick.AddListener(PlayCurrentWord);
        audioSource = GetComponentInParent<AudioSource>();
    }

    void PlayCurrentWord()
    {
        // Stops the earlier word and its pending completion coroutine, so they cannot fire for a
        // word no longer playing.
        ResetPreviousPlayingAudio();

        audioSource.clip = FindAndPlayClip.FindAndPlayClipVars.PlayCurrentSound(transform.parent.name);
        audioSource.Play();

        currentPlayingWord = transform.parent.gameObject;

        var container = currentPlayingWord.GetComponent<WordContainer>();
        // Blue at 60% opacity while playing; 0.6f * 255 casts to 153.
        container.highlight.GetComponent<Image>().color = new Color32(53, 160, 216, (byte)(0.6f * 255));
        container.highlight.transform.localPosition = new Vector3(currentPlayingWord.GetComponent<WordContainer>().wordEnglish.transform.localPosition.x, 0, 0);

        container.highlight.gameObject.SetActive(true);

        
        // The highlight has a fixed width of 1258 and the row's height minus 2, and starts at the
        // English text's x position.
        container.highlight.rectTransform.sizeDelta = new Vector2(1258f, currentPlayingWord.GetComponent<RectTransform>().rect.height - 2);
        container.exampleBtn.gameObject.SetActive(true);
        container.favourite.gameObject.SetActive(true);

        coroutine = StartCoroutine(OnAudioComplete());

        // The camera icon shows whether an image exists for this word.
        if (GetWordImage(container))
        {
            container.exampleBtn.GetComponent<Image>().sprite = container.exampleBtn.GetComponent<ExampleBtnOnClick>().cameraSpriteOn;
        }
        else
        {
            container.exampleBtn.GetComponent<Image>().sprite = container.exampleBtn.GetComponent<ExampleBtnOnClick>().cameraSpriteOff;
        }
    }

    /// <summary>
    /// Looks up by imageName when it is set and by the English text otherwise. Returns true only
    /// when WordImages yields a sprite.
    /// </summary>
    bool GetWordImage(WordContainer currentWordContainer)
    {
        WordImages wordImages = FindAndPlayClip.FindAndPlayClipVars.audioClipsContainer.GetComponent<WordImages>();

        Sprite image;
        if (currentWordContainer.GetComponent<WordContainer>().imageName == "")
        {
            image = wordImages.GetImage(currentWordContainer.GetComponent<WordContainer>().wordEnglish.text);
        }
        else
        {
            image = wordImages.GetImage(currentWordContainer.GetComponent<WordContainer>().imageName);
        }
        if (image)
        {
            return true;
        }
        return false;
    }

    public void ResetPreviousPlayingAudio()
    {
        if (currentPlayingWord != null)
        {
            audioSource.Stop();
            // The coroutine was started on the PlayOneWord under the row that played, so it is
            // stopped on that instance. The highlight stays until ResetHighlight.
            currentPlayingWord.GetComponentInChildren<PlayOneWord>(true).StopCoroutine(coroutine);
        }
    }

    public void ResetHighlight()
    {
        if (currentPlayingWord != null)
        {
            var container = currentPlayingWord.GetComponent<WordContainer>();
            container.highlight.gameObject.SetActive(false);
            container.exampleBtn.gameObject.SetActive(false);
            container.favourite.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Waits the clip's length rather than polling the source. It then marks the word as played,
    /// greys its highlight and moves on to the next word.
    /// </summary>
    IEnumerator OnAudioComplete()
    {
        yield return new WaitForSeconds(GetComponentInParent<AudioSource>().clip.length);

        AddWords.AddWordsVars.RemoveCurrentPlayedSoundFromList();
        AddWords.AddWordsVars.SetCurrentWordHasPlayed(currentPlayingWord);
        currentPlayingWord.GetComponent<WordContainer>().highlight.GetComponent<Image>().color = new Color32(200, 200, 200, (byte)(0.6f * 255));

        AddWords.AddWordsVars.FindNextWordToPlay();
    }

    /// <summary>
    /// A direct click on a word ends play-all mode and clears its queue; this runs alongside the
    /// Button's onClick.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        AddWords.AddWordsVars.playAllClicked = false;
        AddWords.AddWordsVars.EmptyPlayAllList();
    }
}
