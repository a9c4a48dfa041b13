/*
 * Shuffles the drag items into the slot positions once, in Awake. It builds a random order of the
 * indices and places item i at the slot that order picks. It then labels the texts in fixed order
 * and activates the items.
 */
using System.Collections.Generic;
using UnityEngine;

public class GenerateDrags : MonoBehaviour
{
    public static GenerateDrags MyVars;

    public int TotalItems;

    public Transform DragsContainer_Pos;
    public GameObject DragPrefab;



    public List<int> uniqueNumbers;
    public List<int> FinishedList;
    public List<string> Item_Names = new List<string>
    {
        "Triangle",
        "Circle",
        "Square",
        "Zero",
        "Eleven",
        "Five"
    };


    public TextMesh[] ItemNames_Text;
    public Transform[] Drag_Pos;
    public GameObject[] Drag_item;


    public void GenerateCustomRandom()
    {
        for (int i = 0; i < TotalItems; i++)
        {
            uniqueNumbers.Add(i);
        }

        for (int y = 0; y < TotalItems; y++)
        {
            // Each pass draws one of the indices still left, so FinishedList ends up as a
            // permutation. With 3 items it might read 2, 0, 1.
            int randomNumber = uniqueNumbers[Random.Range(0, uniqueNumbers.Count)];

            FinishedList.Add(randomNumber);
            uniqueNumbers.Remove(randomNumber);
        }

    }

    public void GiveNames()
    {

        for (int i = 0; i < TotalItems; i++)
        {
            // Item_Names has six entries, so TotalItems must be at most six.
            ItemNames_Text[i].text = Item_Names[i];
        }


    }

    public void RandomPos()
    {
        for (int i = 0; i < TotalItems; i++)
        {
            Drag_item[i].GetComponent<Transform>().position = Drag_Pos[FinishedList[i]].position;
        }



        // Only counts of 4 and 6 move the container; any other count keeps its position.
        if (TotalItems == 4)
        {
            DragsContainer_Pos.position = new Vector3(2f, 0f, 0f);
        }
        if (TotalItems == 6)
        {
            DragsContainer_Pos.position = new Vector3(0f, 0f, 0f);
        }
    }


    public void ActiveScript()
    {
        for (int i = 0; i < TotalItems; i++)
        {
            Drag_item[i].SetActive(true);
        }
    }


    void Awake()
    {
        MyVars = this;
        GenerateCustomRandom();
        RandomPos();
        GiveNames();
        ActiveScript();

    }
}
