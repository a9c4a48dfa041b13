/*
 * Plays the visible word rows one after another. PlayList collects the container's active children
 * and picks a start index. PlayWord clicks and highlights a row, then schedules
 * PlayNextSoundInList after that row's clip length. Each step scrolls the row into view when
 * needed, and the play and pause buttons swap on start, finish and pause. Either pause event
 * cancels the pending step.
 */
using lib;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayAllWordlist : MonoBehaviour
{
    [SerializeField] private Transform container;
    [SerializeField] private ScrollRect scroller;
    [SerializeField] private Button playAll;
    [SerializeField] private Button pauseAll;

    private float speed = 0.2f;
    /// <summary>
    /// Position in activeList of the row now playing.
    /// </summary>
    private int index = 0;
    private List<GameObject> activeList = new List<GameObject>();

    public void PlayList()
    {
        activeList.Clear();
        foreach (Transform item in container)
        {
            if (item.gameObject.activeSelf)
            {
                activeList.Add(item.gameObject);
            }
        }

        // Resumes from the last selected word; when that is the last row, or not shown, play starts
        // again from the first.
        index = WordListIndex.previousSelectedWord ? activeList.IndexOf(WordListIndex.previousSelectedWord) : 0;

        if (index == activeList.Count - 1 || index < 0) index = 0;

        // With no active rows Count is 0, so nothing starts and the buttons stay as they are.
        if (activeList.Count != 0 && index < activeList.Count)
        {
            playAll.gameObject.SetActive(false);
            pauseAll.gameObject.SetActive(true);
            CheckVisibility();
            PlayWord();
        }
       
    }
    void PlayWord()
    {
        activeList[index].GetComponent<WordListIndex>().OnWordClick();
        activeList[index].GetComponent<WordListIndex>().OnPointerEnter(null);

        // CancelInvoke drops any earlier scheduled step, so only one chain runs. The delay is the
        // length of the clip OnWordClick just assigned, so each word ends before the next begins.
        CancelInvoke();
        Invoke("PlayNextSoundInList", activeList[index].GetComponent<WordListIndex>().myAudioSource.clip.length);
    }

    void PlayNextSoundInList()
    {
        index++;
        // Reaching Count means the last row has played: the play button returns and nothing more
        // is scheduled.
        if (index == activeList.Count)
        {
            playAll.gameObject.SetActive(true);
            pauseAll.gameObject.SetActive(false);
        }
        if (index < activeList.Count)
        {
            CheckVisibility();
            PlayWord();
        }

    }

    void CheckVisibility()
    {
        // The row's local y minus the view height must stay between -820 and -360. For example,
        // height 900 and y -100 give -1000, which is below -820, so the container's anchored
        // position is reset from the container-to-row offset plus 10 on x.
        var localPos = scroller.transform.InverseTransformPoint(activeList[index].transform.position);
        var scrollRectSize = scroller.transform.GetComponent<RectTransform>().rect.height;
        if (localPos.y - scrollRectSize < -820f || localPos.y - scrollRectSize > -360f)
        {
            Vector2 offsetPos = scroller.transform.InverseTransformPoint(container.position) - scroller.transform.InverseTransformPoint(activeList[index].transform.position);
            Vector2 CenterPos = offsetPos + new Vector2(10f, 0);
            container.GetComponent<RectTransform>().anchoredPosition = CenterPos;
            StartCoroutine(RefreshHandler());
        }

    }

    IEnumerator RefreshHandler()
    {
        // Waits for the end of the frame, then nudges verticalNormalizedPosition by 0.0001 so the
        // ScrollRect reapplies its position against the moved content.
        yield return new WaitForEndOfFrame();

        scroller.verticalNormalizedPosition = scroller.verticalNormalizedPosition + 0.0001f;
    }


    /// <summary>
    /// Listeners are added on enable and removed on disable with the same methods, so a disabled
    /// list ignores pause events.
    /// </summary>
    void OnEnable()
    {
        EventManager.Instance.AddListener<PausePlayAllEvent>(OnPause);
        EventManager.Instance.AddListener<PausePlaylistOnOneWordClickEvent>(OnPauseOneWordClicked);

    }

    void OnDisable()
    {
        EventManager.Instance.RemoveListener<PausePlayAllEvent>(OnPause);
        EventManager.Instance.RemoveListener<PausePlaylistOnOneWordClickEvent>(OnPauseOneWordClicked);
    }

    /// <summary>
    /// A single word click leaves that word's sound playing; it only cancels the next step and
    /// restores the play button.
    /// </summary>
    void OnPauseOneWordClicked(PausePlaylistOnOneWordClickEvent e)
    {
        playAll.gameObject.SetActive(true);
        pauseAll.gameObject.SetActive(false); 
        CancelInvoke();

    }

    public void OnPause(PausePlayAllEvent e)
    {
        PauseAll();
    }

    public void PauseAll()
    {
        // Finds the object named Content by scene search and stops its AudioSource before
        // cancelling the next step.
        GameObject.Find("Content").GetComponent<AudioSource>().Stop();
        playAll.gameObject.SetActive(true);
        pauseAll.gameObject.SetActive(false);
        CancelInvoke();
    }
}
