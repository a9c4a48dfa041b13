/*
 * Runs a sorting activity in which each dropped word is checked against the pair id of the panel
 * it landed in. A match fades the word out while an explosion plays, then hides its tile and may
 * swap its text. The word then moves into the layout panel and a CorrectEvent is dispatched. A
 * mismatch returns the word to its starting panel, in its placeholder's position. Each correct
 * answer checks for completion, which swaps the cat for the girl, and restart undoes all of this.
 */
using System;
using System.Collections;
using lib;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;

public class CategoryWitch : lib.Category
{
    public GameObject girl, cat;

    public override void OnRestart(RestartEvent e)
    {
        base.OnRestart(e);
        // This stops a running placement coroutine, so it cannot show clouds or move a word after
        // the reset.
        StopAllCoroutines();

        foreach (GameObject dragable in dragsList)
        {
            dragable.GetComponent<Image>().enabled = true;
        }

        // Pending fades are killed before alpha is set back to 1, or they would keep driving it
        // toward 0.
        DOTween.KillAll();
        for (int i = 0; i < dropsList.Count; i++)
        {
            dropsList[i].GetComponent<CatPanelWitch>().correctSlotExplosion.SetActive(false);
            dropsList[i].GetComponent<CatPanelWitch>().correctClouds.SetActive(false);
            // The children are copied to a list first, because SetParent removes them from the
            // transform being looped over.
            foreach (Transform item in dropsList[i].GetComponent<CatPanelWitch>().dropArea.transform.Cast<Transform>().ToList())
            {
                item.GetComponent<CanvasGroup>().alpha = 1f;
                item.SetParent(item.GetComponent<Drag>().startingPanel);
            }
        }

        cat.SetActive(true);
        girl.SetActive(false);

    }

    public override void ComparePairs(DragDropEvent e)
    {
        // DropWitch has already moved the word under the panel it was dropped on, so the nearest
        // CatPanel above it is that target.
        if (e.dragItem.GetComponent<Drag>().PairId == e.dragItem.GetComponentInParent<CatPanel>().PairId)
            StartCoroutine(PlaceOnTheCorrectPot(e));
        else
        {
            e.dragItem.GetComponent<CanvasGroup>().blocksRaycasts = true;
            e.dragItem.transform.SetParent(e.dragItem.GetComponent<Drag>().startingPanel);
            // The word takes its placeholder's sibling index before the placeholder is destroyed,
            // so it returns to its old slot.
            e.dragItem.transform.SetSiblingIndex(e.dragItem.GetComponent<DragCat>().emptyObject.transform.GetSiblingIndex());
            Destroy(e.dragItem.GetComponent<DragCat>().emptyObject);
        }
    }

    private IEnumerator PlaceOnTheCorrectPot(DragDropEvent e)
    {
        e.dragItem.GetComponentInParent<CatPanelWitch>().correctSlotExplosion.SetActive(true);
        e.dragItem.transform.SetParent(e.dragItem.GetComponentInParent<CatPanelWitch>().dropArea.transform);
        // The one-second fade matches the one-second wait below.
        e.dragItem.GetComponent<CanvasGroup>().DOFade(0, 1f);
        yield return new WaitForSeconds(1f);
        e.dragItem.GetComponent<CanvasGroup>().DOKill();
        // The fade is stopped first, so its last step cannot follow. Alpha is restored but the image hidden, so the word's text child stays visible while the
        // tile does not.
        e.dragItem.GetComponent<CanvasGroup>().alpha = 1f;
        e.dragItem.GetComponent<Image>().enabled = false;
        e.dragItem.GetComponent<Drag>().state = ActivityObjectState.Correct;
        if (!String.IsNullOrEmpty(e.dragItem.GetComponent<DragCat>().changed))
        {
            e.dragItem.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = e.dragItem.GetComponent<DragCat>().changed;
        }
        PlayEffects(e.dragItem, onCorrectEffects);
        // The parent is looked up again from the drop area the word sits in, which reaches the
        // DropWitch above it.
        e.dragItem.transform.SetParent(e.dragItem.GetComponentInParent<DropWitch>().layoutPanel.transform);

        e.dragItem.GetComponentInParent<CatPanelWitch>().correctClouds.SetActive(true);
        e.dragItem.GetComponentInParent<CatPanelWitch>().correctSlotExplosion.SetActive(false);

        EventManager.Instance.Dispatch(new CorrectEvent());
        yield return new WaitForSeconds(0.5f);
        e.dragItem.GetComponentInParent<CatPanelWitch>().correctClouds.SetActive(false);
    }

    protected override void OnCorrect(CorrectEvent e)
    {
        base.OnCorrect(e);
        CheckComplete();
    }
    private void CheckComplete()
    {
        // Completion is read from the activity data, so the cat and girl swap only once all
        // answers are in.
        if (activityData.isCompleted)
        {
            cat.SetActive(false);
            girl.SetActive(true);
        }
    }
    public override void Start()
    {
        base.Start();

        for (int i = 0; i < dropsList.Count; i++)
        {
            foreach (Transform dragable in dropsList[i].transform)
            {
                // Every child already under a drop panel at start has its image hidden, as placed
                // words have.
                dragable.GetComponent<Image>().enabled = false;

            }
        }


        // This is checked at start, so an activity that is already completed shows the girl at
        // once.
        CheckComplete();

    }
}
