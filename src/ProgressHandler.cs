/*
 * Keeps a slider in step with the media player's position every frame. When the user changes the
 * slider, it seeks the player to that value and restarts subtitles.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ProgressHandler : MonoBehaviour
{   
    public static ProgressHandler Instance;
    public GameObject videoPlayer;
    public Slider mySlider;

    void Awake() {
        Instance = this;
    }

    void Start()
    {
        StartCoroutine(SeekBarTime());
    }

    IEnumerator SeekBarTime()
    {
        while (true)
        {
            // SetValueWithoutNotify keeps this per-frame update from firing the slider's change
            // listeners.
            mySlider.SetValueWithoutNotify(videoPlayer.GetComponent<UMP.UniversalMediaPlayer>().Position);
            yield return null;
        }
        
    }

    public void OnSliderValueChange()
    {
        videoPlayer.GetComponent<UMP.UniversalMediaPlayer>().Position = mySlider.value;
        SubtitleDisplayer.Instance.StartSubs();
    }
}
