/*
 * Sets up a five-item matching board and tracks its progress. On Awake it builds a random ordering
 * of item indexes, reorders the items by that ordering, assigns names and images, and tweens the
 * slots and items into view. Score text advances through ScoreCount, and Update polls
 * GameComplete, which shows the completion panel once the count reaches five.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.EventSystems;

public class Manager_DD : MonoBehaviour
{
    public static Manager_DD MyVars;

    public int TotalItems = 5;

    public GameObject MyScore;
    public int MyIndexing = 0;
    public GameObject[] Items;
    public GameObject[] Slots;
    public GameObject[] Item_Images;
    public Sprite[] Images;
    public List<string> Item_Names = new List<string>()
    {
        "Key",
        "Table",
        "Chair",
        "Door",
        "Car",
    };
    public Text[] ItemNames_Text;

    public List<int> uniqueNumbers = new List<int>();
    public List<int> FinishedList;

    public Sprite Correct;
    public Sprite Wrong;

    public GameObject GameCompete;
    public GameObject Complete_txt;
    public GameObject Restart_btn;
    
    public void ScoreCount()
    {
        // Shows the count before incrementing, so the first call displays "1/5" and leaves
        // MyIndexing at 1.
        MyScore.GetComponent<Text>().text = (MyIndexing + 1)+"/5";
        MyIndexing++;
    }
    public void GameComplete()
    {
        // The check is for exactly five, so the panel appears only once ScoreCount has been called
        // five times.
        if (MyIndexing == 5)
        {           
            GameCompete.SetActive(true);
            TweenComplete();
        }
    }
    public void RestartOle()
    {
        // Reloads the scene at build index 0 asynchronously.
        SceneManager.LoadSceneAsync(0);
    }

    public void GenerateCustomRandom()
    {
        for (int i = 0; i < TotalItems; i++)
        {
            uniqueNumbers.Add(i);
        }

        for (int i = 0; i < TotalItems; i++)
        {
            // Random.Range with integers excludes its upper bound, so any remaining value can be
            // picked; removing it afterwards means each of 0 to 4 appears exactly once in
            // FinishedList.
            int randomIndex = uniqueNumbers[Random.Range(0, uniqueNumbers.Count)];

            FinishedList.Add(randomIndex);
            
            uniqueNumbers.Remove(randomIndex);
        }

        SuffleTheItems();

        Give_Names_ToItems();

    }
    public void SuffleTheItems()
    {
        for (int i = 0; i < TotalItems; i++)
        {
            // Items are moved one after another, so a later SetSiblingIndex call can shift an item
            // placed by an earlier one.
            Items[i].transform.SetSiblingIndex(FinishedList[i]);
        }
    }
    public void Give_Names_ToItems()
    {
        for (int i = 0; i < TotalItems; i++)
        {
            // Names are assigned by position i and do not follow the shuffled order.
            ItemNames_Text[i].GetComponent<Text>().text = Item_Names[i];
        }
    }
    public void Give_Images_ToItems()
    {
        for (int i = 0; i < TotalItems; i++)
        {
            Item_Images[i].GetComponent<Image>().sprite = Images[i];
        }
    }
    public void Items_Interactable_False()
    {
        for(int i=0; i < TotalItems; i++)
        {
            Items[i].GetComponent<Image>().raycastTarget = false;
        }
    }
    public void Items_Interactable_True()
    {
        for (int i = 0; i < TotalItems; i++)
        {
            Items[i].GetComponent<Image>().raycastTarget = true;
        }
    }
    

    public void TweenComplete()
    {
        GameCompete.GetComponent<CanvasGroup>().DOFade(1,1.5f);
        Complete_txt.GetComponent<RectTransform>().DOAnchorPos(new Vector2(0f, 139f), 0.5f,false).SetDelay(0.5f);
        Restart_btn.GetComponent<RectTransform>().DOAnchorPos(new Vector2(0f, -190f), 0.5f, false).SetDelay(0.5f);

    }
    public void TweenStart()
    {
        for (int i = 0; i < TotalItems; i++)
        {
            Items[i].GetComponent<CanvasGroup>().DOFade(1, 1f).SetDelay(0.5f);
        }
        //Instant
        Slots[0].GetComponent<RectTransform>().DOAnchorPos(new Vector2(-359, 403), 0f, false);

        //Later 
        Slots[1].GetComponent<RectTransform>().DOAnchorPos(new Vector2(67, 214), 0.25f, false);
        Slots[2].GetComponent<RectTransform>().DOAnchorPos(new Vector2(390, 0), 0.5f, false);
        Slots[3].GetComponent<RectTransform>().DOAnchorPos(new Vector2(67, -215), 0.75f, false);
        Slots[4].GetComponent<RectTransform>().DOAnchorPos(new Vector2(-359, -415), 1f, false);


        for (int i = 0; i < TotalItems; i++)
        {
            Item_Images[i].GetComponent<CanvasGroup>().DOFade(1, 1f).SetDelay(0.5f);
        }
    }
    private void Awake()
    {
        MyVars = this;

        // FinishedList is created before GenerateCustomRandom adds to it.
        FinishedList = new List<int>();
        GenerateCustomRandom();

        Give_Images_ToItems();
        TweenStart();
        
    }
    private void Update()
    {
        GameComplete();
    }
}
