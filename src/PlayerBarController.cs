/*
 * Slides the top bar with iTween between a shown and a hidden local position on each click, and in
 * full screen does the same for the video control bar. It hides them automatically timeToHide
 * seconds after start or after the latest click. show and hide differ only in their target Y
 * positions, and both tweens last 1.5 seconds. isVisible decides which way the next click moves
 * the bars.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class PlayerBarController : MonoBehaviour, IPointerClickHandler
{
    public static PlayerBarController Instance;
    [Range (0, 10)] [Space(20)]
    public float timeToHide = 3f;
    public GameObject topBar;
    public GameObject controlBar;
    public GameObject controlBarVideoPlayer;
    bool isVisible = true;

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        StartCoroutine(hidePanels());
    }
    IEnumerator hidePanels()
    {
        yield return new WaitForSeconds(timeToHide);
        hide();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!isVisible) show();
        else hide();
        // Restarts the hide countdown; if the old coroutine were not stopped, an earlier timer
        // could hide the bars too soon.
        StopAllCoroutines();
        StartCoroutine(hidePanels());
    }
    public void show()
    {
        iTween.MoveTo(topBar, iTween.Hash("position", new Vector3(24f, 456f), "islocal", true, "time", 1.5f));
        // The control bar moves only when it is assigned and the player is in full screen mode.
        if (controlBarVideoPlayer!=null && VideoControllersScript.Instance.isFullScreen) 
		{
            iTween.MoveTo(controlBarVideoPlayer, iTween.Hash("position", new Vector3(0f, -428.5f), "islocal", true, "time", 1.5f));
        }

        isVisible = true;
    }
    public void hide()
    {
        iTween.MoveTo(topBar, iTween.Hash("position", new Vector3(24f, 680f), "islocal", true, "time", 1.5f));
        
        if (controlBarVideoPlayer!=null && VideoControllersScript.Instance.isFullScreen)
        {
            iTween.MoveTo(controlBarVideoPlayer, iTween.Hash("position", new Vector3(0f, -680f), "islocal", true, "time", 1.5f));
        }

        isVisible = false;
    }

    void OnDestroy()
    {
        if (iTween.Count() > 0)
        {
            iTween.Stop();
        }
    }
}
