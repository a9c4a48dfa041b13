/*
 * Closes the popup panel when its Button is clicked, then resets playback. If the PlayOneWord
 * instance exists, its audio is reset; otherwise the WordListIndex instance's clicked word is
 * reset.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnPopUpClick : MonoBehaviour
{
    public GameObject popUpPanel;

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(ClosePopUp);
    }

    void ClosePopUp()
    {
        popUpPanel.SetActive(false);

        if (PlayOneWord.PlayOneWordVars)
        {
            PlayOneWord.PlayOneWordVars.ResetPreviousPlayingAudio();
        }
        else if (WordListIndex.WordListIndexVars)
        {
            WordListIndex.WordListIndexVars.ResetPreviousClickedWord();
        }
    }
}
