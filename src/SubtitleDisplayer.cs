/*
 * Shows subtitles for the playing video in a Text, with one coroutine at a time. StartSubs stops
 * any running loop and starts Begin. Begin clears the text, waits until the media player plays,
 * and uses the assigned Subtitle asset or else a resource at subs/<category>/<current video name>.
 * It then looks up the block for the elapsed time each frame. The loop ends when playback stops or
 * the subtitles run out, so it has to be started again on each play or seek.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class SubtitleDisplayer : MonoBehaviour
{
    public static SubtitleDisplayer Instance;
    public TextAsset Subtitle;
    public Text subsText;
    public VideoPlayer myVideoPlayer;
    public GameObject myVideoPlayerPlugin;

    private double elapsed;
    private SRTParser parser;
    Coroutine SubsCoroutine;

    void Awake() {
        Instance = this;
    }
    public void StartSubs()
    {
        if (SubsCoroutine != null) // Stops current Coroutine
        {
            StopCoroutine(SubsCoroutine);
        }
        SubsCoroutine = StartCoroutine(Begin());
    }
    IEnumerator Begin()
    {
        subsText.text = string.Empty;
        while (!myVideoPlayerPlugin.GetComponent<UMP.UniversalMediaPlayer>().IsPlaying)
        {
            yield return null; // No Subs needed, Loop until Video starts
        }

        // Video started playing

        // if there's no subtitle, exit the coroutine

        if(Subtitle != null) {
            parser = new SRTParser(Subtitle);
        } else if(SetThumbs.Instance && Resources.Load("subs/"+VideoControllersScript.videoCategory+"/" + SetThumbs.Instance.downloadedVideos[SetThumbs.Instance.currentPlayingVideoNumber]))
        {
            parser = new SRTParser("subs/" + VideoControllersScript.videoCategory + "/" + SetThumbs.Instance.downloadedVideos[SetThumbs.Instance.currentPlayingVideoNumber]);
        }
		else
        {
            yield break;
        }

        SubtitleBlock currentSubtitle = null;

        while (myVideoPlayerPlugin.GetComponent<UMP.UniversalMediaPlayer>().IsPlaying)
        {

            // Uses the Unity VideoPlayer's time in seconds when one is assigned; otherwise divides
            // the media player's Time by 1000 to get seconds.
            if (myVideoPlayer != null) {
                elapsed = myVideoPlayer.time;
            } else {
                elapsed = myVideoPlayerPlugin.GetComponent<UMP.UniversalMediaPlayer>().Time / 1000f;
            }
            
            var currentSub = parser.GetForTime(elapsed);
            if (currentSub != null)
            {
                // Writes the text only when the block changes; later frames within the same block
                // leave the Text as it is.
                if (!currentSub.Equals(currentSubtitle))
                {
                    currentSubtitle = currentSub;

                    subsText.text = currentSubtitle.Text;
                }

                yield return null;
            }
            else
            {
                subsText.text = string.Empty;
                Debug.Log("Subtitles ended");
                yield break;
            }


        }
    }
}
