/*
 * Pause button: on click it hides itself, shows the play button and pauses the media player. The
 * listener is added in Start, so it is in place only from then on.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class pauseVideoScript : MonoBehaviour
{
    Button btn;
    public Button playBtn;
    public GameObject myVideoPlayer;
    // Start is called before the first frame update
    void Start()
    {
        btn = GetComponent<Button>();
        btn.onClick.AddListener(OnPauseClick);
    }

    void OnPauseClick() {
        
        this.gameObject.SetActive(false);
        playBtn.gameObject.SetActive(true);
        myVideoPlayer.GetComponent<UMP.UniversalMediaPlayer> ().Pause();
    }
}
