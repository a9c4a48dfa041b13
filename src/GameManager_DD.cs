/*
 * Holds the state and scene effects of the drag-and-drop game behind a static MyVars reference.
 * Each correct drop raises a score counter; when the counter reaches 5, it opens the completion
 * panel and starts the water-filling and plant animations. GenerateCustomRandom builds a random
 * order of item indices, reorders the slot objects by it and labels the items. Other helpers
 * toggle raycasts on every item during a wrong-drop pause, run the intro tweens, and undo the
 * completion effects on restart.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering.VirtualTexturing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class GameManager_DD : MonoBehaviour
{
    public static GameManager_DD MyVars;

    /// <summary>
    /// Each loop here runs TotalItems times, so every array and list indexed inside them needs at
    /// least that many entries.
    /// </summary>
    public int TotalItems = 5;
    public GameObject MyScore;
    public int MyIndexing;
    public GameObject[] Items;
    public GameObject[] SlotsOfItems;
    public GameObject[] Slots;
    public GameObject[] Check_Img_tween;
    public GameObject[] Item_Images;
    public GameObject Drags_container;

    public Sprite[] Images;
    public List<string> Item_Names = new List<string> { "Key", "Table", "Chair", "Door", "Car" };
    public Text[] ItemNames_Text;

    public List<int> uniqueNumbers;
    public List<int> FinishedList;
    public Image[] FillWater;
    public Sprite Correct;
    public Sprite Wrong;

    public GameObject GameComplete;
    public GameObject Complete_txt;
    public GameObject Restart_btn;
    public GameObject Vana;
    public GameObject Plant;

    public ParticleSystem WaterParticle;

    public void ScoreCount()
    {
        // The label is built from the value before the increment: with MyIndexing at 0, it shows
        // 1/5 and MyIndexing becomes 1. The denominator is fixed at 5, not TotalItems.
        MyScore.GetComponent<Text>().text = (MyIndexing + 1) + "/5";
        MyIndexing++;
    }

    public void GameCompleted()
    {
        // The test uses equality, so only the call that brings the count to exactly 5 opens the
        // panel.
        if (MyIndexing == 5)
        {
            GameComplete.SetActive(true);
            TweenComplete();
        }
    }

    public void RestartOle()
    {
        SceneManager.LoadSceneAsync(0);
    }

    /// <summary>
    /// Fills uniqueNumbers with 0 to TotalItems-1, then draws from it without replacement, so
    /// FinishedList ends up as a permutation. For example, with 5 items the pool shrinks 5, 4, 3,
    /// 2, 1 and each index is drawn once.
    /// </summary>
    public void GenerateCustomRandom()
    {
        // Adding unique numbers to the list "uniqueNumbers"
        for (int i = 0; i < TotalItems; i++)
        {
            uniqueNumbers.Add(i);
        }

        // Picking random numbers from the pool uniqueNumbers
        for (int i = 0; i < TotalItems; i++)
        {
            int rand = uniqueNumbers[Random.Range(0, uniqueNumbers.Count)];
            FinishedList.Add(rand);
            uniqueNumbers.Remove(rand);
        }

        SuffleTheItems();
        Give_Names_ToItems();
    }

    public void SuffleTheItems()
    {
        for (int i = 0; i < TotalItems; i++)
        {
            // Each SetSiblingIndex call moves one slot within its parent and shifts the siblings
            // in between, so later moves can displace slots placed earlier.
            SlotsOfItems[i].transform.SetSiblingIndex(FinishedList[i]);
        }
    }

    public void Give_Names_ToItems()
    {
        for (int i = 0; i < TotalItems; i++)
        {
            // Names are assigned by position i rather than through FinishedList, so the labels
            // follow array order while the slots are reordered.
            ItemNames_Text[i].GetComponent<Text>().text = Item_Names[i];
        }
    }

    public void Give_Images_ToItems()
    {
        for (int i = 0; i < TotalItems; i++)
        {
            // GenerateCustomRandom does not call this; sprites go to images by matching array
            // position.
            Item_Images[i].GetComponent<Image>().sprite = Images[i];
        }
    }

    public void Items_Interactable_False()
    {
        for (int i = 0; i < TotalItems; i++)
        {
            Items[i].GetComponent<CanvasGroup>().blocksRaycasts = false;
        }
    }

    public void Items_Interactable_True()
    {
        for (int i = 0; i < TotalItems; i++)
        {
            Items[i].GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
    }

    /// <summary>
    /// Both coroutines start together: the water sequence activates the particle object at 4.75 s,
    /// and the plant animation starts at 6 s.
    /// </summary>
    public void TweenComplete()
    {
        StartCoroutine(FillWater_Delay());
        StartCoroutine(Plant_Delay());
    }

    IEnumerator FillWater_Delay()
    {
        // Timeline: the Vana animation plays at once, then the five bars start filling at 0.75 s
        // intervals, each over 0.75 s. The particles stop at 3.75 s, and their GameObject is
        // switched on 1 s later.
        Vana.GetComponent<Animator>().Play("Vana");
        yield return new WaitForSeconds(0.75f);
        FillWater[0].DOFillAmount(1, 0.75f);
        yield return new WaitForSeconds(0.75f);
        FillWater[1].DOFillAmount(1, 0.75f);
        yield return new WaitForSeconds(0.75f);
        FillWater[2].DOFillAmount(1, 0.75f);
        yield return new WaitForSeconds(0.75f);
        FillWater[3].DOFillAmount(1, 0.75f);
        yield return new WaitForSeconds(0.75f);
        FillWater[4].DOFillAmount(1, 0.75f);
        WaterParticle.Stop();
        yield return new WaitForSeconds(1);
        WaterParticle.gameObject.SetActive(true);
    }

    IEnumerator Plant_Delay()
    {
        yield return new WaitForSeconds(6);
        Plant.GetComponent<Animator>().Play("Plant_anim");
    }

    IEnumerator CongratulationDelay()
    {
        yield return new WaitForSeconds(8.5f);
        // The panel fades in over 1.5 s; the text and button begin sliding into place 0.5 s into
        // the fade.
        GameComplete.GetComponent<CanvasGroup>().DOFade(1, 1.5f);
        GameComplete.GetComponent<CanvasGroup>().blocksRaycasts = true;
        Complete_txt.GetComponent<RectTransform>().DOAnchorPos(new Vector2(0, 100f), .5f).SetDelay(.5f);
        Restart_btn.GetComponent<RectTransform>().DOAnchorPos(new Vector2(0f, -190f), .5f).SetDelay(.5f);
    }

    public void TweenStart()
    {
        StartCoroutine(Check_Next_Letter());
        StartCoroutine(Drags_Container_Tween());
    }

    IEnumerator Check_Next_Letter()
    {
        yield return new WaitForSeconds(0.5f);
        // Five Check_Img_tween entries move to fixed anchored positions after 0.5 s, with
        // durations rising from 0.25 s to 1 s.
        Check_Img_tween[0].GetComponent<RectTransform>()
            .DOAnchorPos(new Vector2(-320.95f, 140f), 0.25f);
        Check_Img_tween[1].GetComponent<RectTransform>()
            .DOAnchorPos(new Vector2(-565f, -186.53f), 0.25f);
        Check_Img_tween[2].GetComponent<RectTransform>().DOAnchorPos(new Vector2(-101f, -280.41f), 0.5f);
        Check_Img_tween[3].GetComponent<RectTransform>().DOAnchorPos(new Vector2(330.05f, 62.5f), 0.75f);
        Check_Img_tween[4].GetComponent<RectTransform>().DOAnchorPos(new Vector2(476.05f, -311.43f), 1f);
    }

    IEnumerator Drags_Container_Tween()
    {
        yield return new WaitForSeconds(1f);
        Drags_container.GetComponent<RectTransform>().DOAnchorPos(new Vector2(-26.2f, 0), 1f);
        yield return new WaitForSeconds(1f);
        // The shake begins once the 1 s slide into place has finished.
        Drags_container.GetComponent<RectTransform>().DOShakeAnchorPos(1f,0.2f,1,90,false,true);
    }

    public void OnRestart()
    {
        // Pending water and plant steps are halted first, so a running sequence cannot refill the
        // bars after they are reset.
        StopAllCoroutines();
        WaterParticle.gameObject.SetActive(false);
        Vana.GetComponent<Animator>().Play("Vana_idle");
        Plant.GetComponent<Animator>().Play("Plant_idle");

        for (int i = 0; i < 5; i++)
        {
            // DOKill stops any running fill tween before fillAmount is zeroed; otherwise the tween
            // would keep raising it.
            FillWater[i].DOKill();
            FillWater[i].GetComponent<Image>().fillAmount = 0;
        }
    }

    private void Awake()
    {
        MyVars = this;
    }

    void Update()
    {
    }
}
