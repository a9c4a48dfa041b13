/*
 * Runs a sorting round of TotalItems items. Awake publishes the static MyVars, then builds a
 * random permutation of 0..TotalItems-1 in FinishedList, reorders the item slots by it and sets
 * the name texts from Item_Names. ScoreCount increments MyIndexing, and CheckGameCompleted
 * compares it with TotalItems. On a match it hides the slots and the drop check image and starts a
 * timed reveal of the completion panel. RestartOle reloads scene 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

using UnityEngine.UI;
public class GameManager_Witch : MonoBehaviour
{
    public static GameManager_Witch MyVars;
    public int TotalItems = 5;
    public GameObject MyScore;
    public int MyIndexing;
    public GameObject[] Items;
    public GameObject[] SlotsOfItems;
    public GameObject[] Slots;
    public GameObject[] Check_Img_tween;

    public GameObject Drags_container;

    public List<string> Item_Names = new List<string>() { "Key", "Table", "Chair", "Door", "Car" };
    public Text[] ItemNames_Text;

    public List<int> uniqueNumbers;
    public List<int> FinishedList;

    public Sprite Correct, Wrong;

    public GameObject GameComplete, Complete_img, Restart_btn;

    public ParticleSystem Clouds_Particles;
    public GameObject CAT,GIRL;
    public void ScoreCount()
    {
        MyIndexing = MyIndexing + 1;
    }

    public void CheckGameCompleted()
    {
        // Fires on the call that makes MyIndexing reach TotalItems: every item sorted ends the round.
        if (MyIndexing == TotalItems)
        {
            // Only the first two Slots are hidden.
            for (int i = 0; i < 2; i++)
            {
                Slots[i].SetActive(false);
            }
            Drop_Witch.MyVars.Check_img.SetActive(false);
            StartCoroutine(CompleteDelay());
        }
    }
    IEnumerator CompleteDelay()
    {
        // After 1.5 s the clouds appear and the cat is swapped for the girl. Two seconds later the
        // complete panel fades in over 2 s and starts blocking raycasts.
        yield return new WaitForSeconds(1.5f);
        Clouds_Particles.gameObject.SetActive(true);
        CAT.SetActive(false);
        GIRL.SetActive(true);
        yield return new WaitForSeconds(2f);
        GameComplete.GetComponent<CanvasGroup>().DOFade(1, 2);
        GameComplete.GetComponent<CanvasGroup>().blocksRaycasts = true;
    }
    
    public void RestartOle()
    {
        SceneManager.LoadSceneAsync(0);
    }
    public void GenerateCustomRandom()
    {
        for (int i = 0; i < TotalItems; i++)
        {
            uniqueNumbers.Add(i);
        }

        for (int k = 0; k < TotalItems; k++)
        {
            // Each draw picks from the values still left, so every index appears exactly once.
            // With 5 items, drawing 3 and then 0 leaves {1,2,4} for the third draw.
            int Rand_val = uniqueNumbers[Random.Range(0, uniqueNumbers.Count)];
            FinishedList.Add(Rand_val);

            uniqueNumbers.Remove(Rand_val);
        }
        SuffleTheItems();
        Give_Names_ToItems();
    }
    public void SuffleTheItems()
    {
        // suffle items randomly
        for (int j = 0; j < TotalItems; j++)
        {
            // Sibling indices are set one at a time, so later moves shift earlier ones. The final
            // order therefore need not match FinishedList exactly.
            SlotsOfItems[j].transform.SetSiblingIndex(FinishedList[j]);
        }
    }
    public void Give_Names_ToItems()
    {
        for (int i = 0; i < TotalItems; i++)
        {
            ItemNames_Text[i].GetComponent<Text>().text = Item_Names[i];
        }
    }
    public void Items_Interactable_False()
    {
        for(int i = 0; i<TotalItems; i++)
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
    void Awake()
    {
        MyVars = this;
        FinishedList = new List<int>();
        GenerateCustomRandom();
    }
}
