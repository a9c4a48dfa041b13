/*
 * Starts continuous playback: enables stop and swaps this button for pause. It then has AddWords
 * build its play-all list and play the next word.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayAll : MonoBehaviour
{
    public GameObject WordsContainer;
    public Button StopAllBtn;
    public Button PauseAllBtn;

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(PlayAllClick);
    }

    void PlayAllClick()
    {
        StopAllBtn.interactable = true;
        PauseAllBtn.gameObject.SetActive(true);
        gameObject.SetActive(false);

        AddWords.AddWordsVars.SetPlayAllList();
        AddWords.AddWordsVars.FindNextWordToPlay();
    }
}
