/*
 * Shows or hides the top bar through its Animator "Show" flag on each click on this object, and
 * hides it automatically timeToHide seconds after start or after the latest click. Each click
 * restarts that countdown, so the bar stays up while the user keeps clicking.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class BarController : MonoBehaviour, IPointerClickHandler
{
    public static BarController Instance;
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
        if (!isVisible) show(); else hide();
        // Cancels the pending hide so only the new countdown started next can hide the bar.
        StopAllCoroutines();
        StartCoroutine(hidePanels());
    }
    public void show()
    {
        topBar.GetComponent<Animator>().SetBool("Show", true);
        isVisible = true;
    }
    void Show2()
    {
    }
    public void hide()
    {
        topBar.GetComponent<Animator>().SetBool("Show", false);
        isVisible = false;
    }
    void Hide2()
    {
    }

    void OnDestroy()
    {
        // Stops every running iTween tween when this controller is destroyed.
        if (iTween.Count() > 0)
        {
            iTween.Stop();
        }
    }
}
