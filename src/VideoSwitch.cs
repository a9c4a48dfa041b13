/*
 * Switches the media player between the normal and the stereoscopic file of VideoPlayerHandler
 * while keeping the playback time. The button hides itself when no stereoscopic path is set, and
 * it stays non-interactable during a switch so a click can't start a second one. A switch waits
 * for the player to be ready, pauses, records Time, swaps Path and waits again. It then plays and
 * seeks back to the recorded time, with the projector black for half a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using lib;

public class VideoSwitch : MonoBehaviour, IPointerClickHandler
{
    public VideoPlayerHandler videoPlayerHandler;
    public SubtitleDisplayer subtitleDisplayer;
    public RawImage videoProjector;
    public GameObject playButton;
    public GameObject pauseButton;
    public long currentTime { get; set; }

    void Start()
    {
        // hide the button if there's no stereoscopic option specified
        gameObject.SetActive(!string.IsNullOrEmpty(videoPlayerHandler.stereoscopicPath));
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (GetComponent<Button>().interactable) 
        {
            StartCoroutine(playStereoscopic());
        }
    }

    IEnumerator playStereoscopic()
    {
        playButton.SetActive(false);
        pauseButton.SetActive(true);
        GetComponent<Button>().interactable = false;
        
        while (!videoPlayerHandler.videoPlayer.GetComponent<UMP.UniversalMediaPlayer>().IsReady)
        {
            yield return null;
        }
        subtitleDisplayer.StartSubs();
        videoPlayerHandler.videoPlayer.GetComponent<UMP.UniversalMediaPlayer>().Pause();

        currentTime = videoPlayerHandler.videoPlayer.GetComponent<UMP.UniversalMediaPlayer>().Time;
        // Path toggles: if it equals the stereoscopic file it goes back to videoPath, otherwise it
        // changes to the stereoscopic file.
        videoPlayerHandler.videoPlayer.GetComponent<UMP.UniversalMediaPlayer>().Path = videoPlayerHandler.videoPlayer.GetComponent<UMP.UniversalMediaPlayer>().Path == MainSettings.Instance.DEFAULT_PATH + "/" + videoPlayerHandler.stereoscopicPath ? MainSettings.Instance.DEFAULT_PATH + "/" + videoPlayerHandler.videoPath : MainSettings.Instance.DEFAULT_PATH+ "/" +  videoPlayerHandler.stereoscopicPath;

        while(!videoPlayerHandler.videoPlayer.GetComponent<UMP.UniversalMediaPlayer>().IsReady) {
            yield return null;
        }

        videoProjector.color = new Color32 (0, 0, 0, 255);
        
        videoPlayerHandler.videoPlayer.GetComponent<UMP.UniversalMediaPlayer>().Play();
        // Time is set after Play and restores the position recorded before the path change.
        videoPlayerHandler.videoPlayer.GetComponent<UMP.UniversalMediaPlayer>().Time = currentTime;

        yield return new WaitForSeconds (0.5f);

        GetComponent<Button>().interactable = true;
        videoProjector.color = new Color32 (255, 255, 255, 255);
        subtitleDisplayer.StartSubs();

        // The stereoscopic button turns grey while the stereoscopic file plays and white
        // otherwise.
        if(videoPlayerHandler.videoPlayer.GetComponent<UMP.UniversalMediaPlayer> ().Path == MainSettings.Instance.DEFAULT_PATH + "/" + videoPlayerHandler.stereoscopicPath) {
            videoPlayerHandler.stereoscopicButton.image.color = new Color32(116, 116, 116, 255);
        } else {
            videoPlayerHandler.stereoscopicButton.image.color = new Color32 (255, 255, 255, 255);
        }
    }
}
