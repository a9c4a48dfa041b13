using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Play button, the partner of pauseVideoScript: it starts playback and then swaps itself for
/// pause.
/// </summary>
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
        
        this.gameObject.SetActive(false);
        pauseBtn.gameObject.SetActive(true);
    }
}
