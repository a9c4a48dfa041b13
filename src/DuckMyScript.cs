/*
 * Spawns duck items at fixed positions and moves them toward a shared end point with DOTween
 * tweens. SpawnMyItems must run first, since every tween reads the MyItemsA copies it creates.
 * MoveTheItemOriginalPos starts tweens for items 0 and 1. Each finished tween snaps its item back
 * to its own spawn slot and increments MoveCounters. When item 9 finishes, the counter resets and
 * items 5 to 9 start fixed 10-second tweens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class DuckMyScript : MonoBehaviour
{
    public static DuckMyScript MyVars;
    public GameObject SpawnPos, EndPos;
    public GameObject[] SpawnPosArray;
    public GameObject[] MyItems,MyItemsA;
    public List<GameObject> MyList;
    public List<GameObject> MyListTemp;
    

    private int[] MyTimes = {19,18,17,16,15,14,13,12,11,10};
    public bool[] SolvedItem = new bool[10];
    int MoveCounters = 0;
    bool IsPaused = false;
    public GameObject RemovedGameObject;
    public bool WhileSomthing = false;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        MyVars = this;
    }
    public void SpawnMyItems()
    {
        // Only the first four prefabs are instantiated. Each copy starts at the matching
        // SpawnPosArray entry and gets EndPos as its ExampleClass2 goal.
        for(int i = 0; i<4; i++)
        {
            MyItemsA[i] = Instantiate(MyItems[i]);
            MyItemsA[i].transform.position = SpawnPosArray[i].transform.position;
            MyItemsA[i].GetComponent<ExampleClass2>().goal = EndPos.transform;
        }
    }
    public void MoveTheItemOriginalPos()
    {
        MultiForTweenA();
    }
    IEnumerator MyTweenMove()
    {
        while(!WhileSomthing)
        {
         DoTheJob(MoveCounters);
         yield return new WaitForSeconds(5);
        }
        if (IsPaused)
        {
            Debug.Log("Action is break");
            yield break;
        }
    }
    public void MultiForTweenA()
    {
        for (int i = 0; i < 2; i++)
        {
            DoTheJob(i);
        }
    }
    public void DoTheJob(int MoveCounter)
    {
        // Duration grows with the index as 5 + (index + 8), so item 0 takes 13 s and item 1 takes
        // 14 s. The lambda captures the parameter, so the callback receives the same index.
        MyItemsA[MoveCounter].transform.DOMove(EndPos.transform.position, (5 + (MoveCounter + 8))).SetEase(Ease.Linear).OnComplete(() =>
        {
            MyCallback(MyItemsA[MoveCounter], MoveCounter);
        });
       
    }
    IEnumerator MyDoTheJobWaitingTime()
    {
        yield return new WaitForSeconds(5);
        
    }
    public void DoTheJobB(int MoveCounter)
    {

        MyItemsA[MoveCounter].transform.DOMove(EndPos.transform.position, 10).SetEase(Ease.Linear).OnComplete(() =>
        {
            MyCallback(MyItemsA[MoveCounter], MoveCounter);
        });
    }
    public void DestroyAlIST()
    {

        Destroy(MyList[3]);
    }

    void MyCallback(GameObject MyOBJ,int MoveCount)
    {
        MyOBJ.transform.position = SpawnPosArray[MoveCount].transform.position;
        print("LAST ITEM" + MoveCount);
        MoveCounters ++;
        if (MoveCount == 9)
        {
            MoveCounters = 0;
            MultiForTweenB();
        }

    }
    public void MultiForTweenB()
    {
        for (int i = 5; i < 10; i++)
        {
            DoTheJobB(i);
        }
       
    }
}
