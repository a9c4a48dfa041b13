/*
 * Runs a single video activity. On Start it points the media player at videoPath under the default
 * folder, plays it and connects the play, pause and stop buttons. Play also restarts subtitles.
 * When the end is reached, the activity is marked completed, an attempt is counted and the lesson
 * menu scene loads.
 */
using UnityEngine;
using UnityEngine.UI;
using lib;

public class VideoPlayerHandler : MonoBehaviour
{
    public string videoPath;
    public string stereoscopicPath;
    public GameObject videoPlayer;
    public Button stereoscopicButton;
    public Button pauseButton;
    public Button playButton;
    public Button stopButton;
    public SceneData SD;
    public Text subsText;
	public ActivityData activityData = new ActivityData();

    private void Start()
    {
        SD = (SceneData)FindObjectOfType(typeof(SceneData));
        activityData = SD.activityData;

        playButton.onClick.AddListener(OnPlayClick);
        pauseButton.onClick.AddListener(OnPauseClick);
        stopButton.onClick.AddListener(OnStopClick);
        videoPlayer.GetComponent<UMP.UniversalMediaPlayer>().Path = MainSettings.Instance.DEFAULT_PATH + "/" + videoPath;
        videoPlayer.GetComponent<UMP.UniversalMediaPlayer>().Play();
        videoPlayer.GetComponent<UMP.UniversalMediaPlayer>().AddEndReachedEvent(OnVideoComplete);
    }

    private void OnVideoComplete()
    {
        activityData.isCompleted = true;
        activityData.attempts++;

        AssetBundleLoader.Instance.loadScene("LessonMenu", AssetBundleLoader.Instance.LessonBundlePath);
    }

    private void OnPlayClick()
    {
        videoPlayer.GetComponent<UMP.UniversalMediaPlayer>().Play();
        if(SubtitleDisplayer.Instance)
        {
            SubtitleDisplayer.Instance.StartSubs();
        }
        // Button visibility: while playing, pause and stop show; while paused, play and stop show.
        playButton.gameObject.SetActive(false);
        stopButton.gameObject.SetActive(true);
        pauseButton.gameObject.SetActive(true);
    }
    private void OnPauseClick()
    {
        videoPlayer.GetComponent<UMP.UniversalMediaPlayer>().Pause();
        playButton.gameObject.SetActive(true);
        pauseButton.gameObject.SetActive(false);
        stopButton.gameObject.SetActive(true);
    }
    private void OnStopClick()
    {
        subsText.text = string.Empty;
        // Stop seeks to Time 1 and pauses. The subtitle loop exits without clearing the text once
        // playback stops, so the text is cleared here.
        videoPlayer.GetComponent<UMP.UniversalMediaPlayer>().Time = 1;
        videoPlayer.GetComponent<UMP.UniversalMediaPlayer>().Pause();
        playButton.gameObject.SetActive(true);
        pauseButton.gameObject.SetActive(false);
        stopButton.gameObject.SetActive(true);
    }
}
