using UnityEngine;

/// <summary>
/// The player of the video and song gallery: plays the thumbnail chosen in SetThumbs.
/// </summary>
public class VideoControllersScript : MonoBehaviour
{
    public static VideoControllersScript Instance;
    /// <summary>
    /// "Video" or "Song", set by SetVideoCategory before the gallery scene loads.
    /// </summary>
    public static string videoCategory;
    public GameObject videoPlayer;
    public bool isFullScreen;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Loads and plays DEFAULT_PATH/&lt;name without '-'&gt;/&lt;category&gt;&lt;part after '-'&gt;.mp4;
    /// nothing when no video is downloaded (index -1).
    /// </summary>
    public void SetVideoPlayer()
    {
        if (SetThumbs.Instance.currentPlayingVideoNumber < 0)
        {
            Debug.Log("No video downloaded");
            return;
        }
        string name = SetThumbs.Instance.downloadedVideos[SetThumbs.Instance.currentPlayingVideoNumber];
        videoPlayer.GetComponent<UMP.UniversalMediaPlayer>().Path = MainSettings.Instance.DEFAULT_PATH + "/" + name.Replace("-", "") + "/" + videoCategory + name.Split('-')[1] + ".mp4";
        videoPlayer.GetComponent<UMP.UniversalMediaPlayer>().Play();
        // The subtitle loop ends when the file changes, so it starts again for the new one.
        if (SubtitleDisplayer.Instance)
        {
            SubtitleDisplayer.Instance.StartSubs();
        }
    }
}
