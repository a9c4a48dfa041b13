/*
 * Stops the word that is playing and swaps this pause button back for the play-all button. The
 * stop button is left unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseAllBtn : MonoBehaviour
{
    public Button PlayAllBtn;
    public Button StopAllBtn;

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(PauseAllPlayingSounds);
    }

    public void PauseAllPlayingSounds()
    {
        PlayOneWord.PlayOneWordVars.ResetPreviousPlayingAudio();
        PlayAllBtn.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }
}
