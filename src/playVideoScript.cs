/*
 * Play button: on click it plays the media player, restarts subtitles when a SubtitleDisplayer
 * exists, then hides itself and shows the pause button.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class playVideoScript : MonoBehaviour
{
    public GameObject myVideoPlayer;
    public Button pauseBtn;
    Button btn;
    
    void Start()
    {
        btn = GetComponent<Button>();
        btn.onClick.AddListener(OnPlayClick);
    }

    void OnPlayClick()
    {
        myVideoPlayer.GetComponent<UMP.UniversalMediaPlayer>().Play();
        // The subtitle loop ends on pause, so it starts again with playback.
        if (SubtitleDisplayer.Instance) SubtitleDisplayer.Instance.StartSubs();
        
        // Swaps to the pause button, which swaps back to this one when clicked.
        this.gameObject.SetActive(false);
        pauseBtn.gameObject.SetActive(true);
    }
}
