/*
 * Controls a spelling-traps info button whose first child is a speech bubble. Start relabels the
 * bubble when a SceneData exists and hides both the bubble and the button. It then calls openInfo,
 * which shows the button and opens the bubble only if showSpellingTrapInfo is set. toggleBubble
 * flips the bubble: opening starts a four-second auto-close, and closing stops that timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class InfoButtonSpelling : MonoBehaviour, IPointerClickHandler
{
    public bool showSpellingTrapInfo = true;

    public SceneData SD { get; set; }

    public void OnPointerClick(PointerEventData eventData)
    {
        toggleBubble();
    }

    void Start()
    {
        if (FindObjectOfType(typeof(SceneData)))
        {
            SD = (SceneData)FindObjectOfType(typeof(SceneData));
            transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "Spelling Traps";
        }

        transform.GetChild(0).gameObject.SetActive(false);

        gameObject.SetActive(false);
        openInfo();
    }

    public void openInfo()
    {
        if (showSpellingTrapInfo)
        {
            gameObject.SetActive(true);
            toggleBubble();
        }
    }

    public void toggleBubble()
    {
        transform.GetChild(0).gameObject.SetActive(!transform.GetChild(0).gameObject.activeSelf);
        if (transform.GetChild(0).gameObject.activeSelf)
        {
            StartCoroutine(autoClose());
        }
        else
        {
            // Cancels a pending autoClose, so a timer from an earlier opening cannot hide a bubble
            // opened later.
            StopAllCoroutines();
        }
    }

    IEnumerator autoClose()
    {
        yield return new WaitForSeconds(4f);
        transform.GetChild(0).gameObject.SetActive(false);
    }
}
