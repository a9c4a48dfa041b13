/*
 * Runs a word-matching shooting round: it loads saved progress, attaches each unfound 3D item to a
 * slot object and sends waves of up to five containers from SpawnPos to EndPos while a word from
 * MyWordsList is shown. MyList is the queue of slots still to launch, MyListTemp holds the current
 * wave, and Qindex points at the prompted word. Control runs Start, then WaitingBeforeStartDuck,
 * then Fill_Containers and MySpawns, which calls DoTheJob for each container; MyCallback starts
 * the next wave through ResetContainers when the last container arrives. CorrectAndContinue and
 * CheckLives lead to GameOver, RestartAll begins again, and OnDestroy writes the save.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using lib;
using UnityEngine;
using UnityEngine.UI;

public class DuckTheScript : MonoBehaviour
{
    [HideInInspector]
    public ActivityData activityData = new ActivityData();
    [HideInInspector]
    public SoccerSave Save = new SoccerSave();

    public StartManager startManager;
    [HideInInspector]
    public SceneData SD;

    public GameObject Vcam_Idle;
    public GameObject Vcam_GamePlay;
    public GameObject Vcam_GameOver;
    public GameObject DuckGameScene;
    
    public GameObject Canvas_GameStart;
    public GameObject Canvas_GamePlay;
    public GameObject Canvas_GameOver;
    
    /// <summary>
    /// Set in Awake to this instance so other scripts reach it without a reference; a later
    /// instance would overwrite it.
    /// </summary>
    public static DuckTheScript MyVars;
   
    /// <summary>
    /// One tween per container; DoTheJob writes the entry for its index and
    /// CollectAllTweenAndSpeedUp reads all five.
    /// </summary>
    public Tweener[] MyTween = new Tweener[5];
    public GameObject[] ItemContainer;

    /// <summary>
    /// Caps how many containers a wave uses; Fill_Containers and ResetContainers only ever lower it
    /// to MyList.Count, and only a won restart sets it back to 5.
    /// </summary>
    private int MaxContainers = 5;
    public Texture[] CrackTextures;
    public Texture DefaultTexture;
    public int DuckLives = 3;
    public int CurrentItem = -1;
    public GameObject SpawnPos, EndPos;
    public int Speed_01 = 10;
    public List<string> MyWordsList;
    public List<GameObject> MyList;
    public List<GameObject> MyListTemp;
    public List<GameObject> MyListBackup;
    /// <summary>
    /// Index of the next container MySpawns launches and the count already launched this wave;
    /// ResetContainers sets it back to 0.
    /// </summary>
    int CurrentContainer = 0;
    public GameObject PoolObjects;

    public int cont;
    public GameObject WordText;
    /// <summary>
    /// Position in MyWordsList of the word currently prompted; AsignWordText reads it, so it must
    /// stay below MyWordsList.Count while playing.
    /// </summary>
    public int Qindex = 0;
    public List<GameObject> MyHearts;
    public GameObject MyHeart;
    public GameObject MyHeartContainer;
    public bool DuckWin = false;
    public bool GameOvers = false;
    public Renderer rend;
    NextActivityEvent nextActivityEvent = new NextActivityEvent();
    public List<GameObject> lifeBottles = new List<GameObject>();

    public GameObject DuckStudio;
    /// <summary>
    /// Counts GiveLife_1 calls; a life is granted only when it reaches exactly 3.
    /// </summary>
    public int LifeMeter = 0;
    public Text UI_HeartCounter;

    public GameObject Blacked;

    public List<GameObject> ItemWaiting;
    public Vector3 MyScale;
    public GameObject MyWinParticle;
    public int WordIndex;
    /// <summary>
    /// Taken in Awake before WaitingBeforeStartDuck trims MyList, so a won restart can rebuild the
    /// full list of slots.
    /// </summary>
    List<GameObject> backupListForRestart;


    public int totalItems;
    public GameObject foundedObjects;
    public GameObject foundedObjectPrefab; 
    public GameObject foundedFinalObjectPrefab;
    public GameObject WinPanel;
    public GameObject LosePanel;
    public List<GameObject> foundedObjectContainersList;
    public int currentUI;
    public UIAnd3DLoader Data;

    public Text ScoreText;

    public GameObject Trajectory;
    public GameObject rabbit;
    public GameObject turtle;

    private void Awake()
    {
        MyVars = this;
        // Copying here keeps the inspector list intact even after later RemoveAt calls shrink
        // MyList.
        backupListForRestart = new List<GameObject>(MyList);
    }

    void UpdateScore()
    {
        // Shows progress as score over total, for example "3 / 8".
        ScoreText.text = activityData.score + " / " + totalItems;
    }
    // Start is called before the first frame update

    private void Start()
    {
        SD = (SceneData) FindObjectOfType(typeof(SceneData));
        activityData = SD.activityData;
        // The save is read under the key lessonID + sceneID, the same key OnDestroy writes to; the
        // coroutine started just after resets the time scale first and then builds the round from
        // this loaded data.
        SaveLoadManager.Instance.Load<SoccerSave>(SD.lessonID + SD.sceneID, Save);

        //Get ready
        Time.timeScale = 1;
        StartCoroutine(WaitingBeforeStartDuck());
    }

    public void GamePaused()
    {
        // Pausing only blocks aiming; tweens and coroutines keep running.
        if (GunScript.MyVars.CanAim == true)
        {
            GunScript.MyVars.CanAim = false;
        }
    }

    public void GameContinue()
    {
        if (GunScript.MyVars.CanAim == false)
        {
            GunScript.MyVars.CanAim = true;
        }
    }

    public void ChangeWord()
    {
        // WordIndex acts as a cursor over later words: while it can advance, the word at Qindex
        // swaps with the next one. For example, with [A,B,C,D], Qindex 1 and WordIndex 1,
        // WordIndex becomes 2 and the list becomes [A,C,B,D], so C is shown.
        if (WordIndex < (MyWordsList.Count - 1))
        {
            WordIndex++;
            print ($"hit{WordIndex}hit q{Qindex}");
            string temp = MyWordsList[Qindex];
            MyWordsList[Qindex] = MyWordsList[WordIndex];
            MyWordsList[WordIndex] = temp;
            AsignWordText();
        }
        else
        {
            print("ELSE QINDEX"+Qindex+WordIndex);
            // At the end of the list, the last swap is undone and the cursor returns to Qindex.
            string temp = MyWordsList[Qindex];
            MyWordsList[Qindex] = MyWordsList[WordIndex];
            MyWordsList[WordIndex] = temp;
            WordIndex = Qindex;
            AsignWordText();

        }
        // Every item still in MyListBackup gets its counters, health slider (150) and XxX marker
        // reset, except when the score is one short of totalItems.
        for (int i = 0; i < MyListBackup.Count; i++)
        {
            if (MyListBackup[i].GetComponentInChildren<NameID>() != null && activityData.score != totalItems-1)
            {
                MyListBackup[i].GetComponentInChildren<NameID>().counterForTexture = 0;
                MyListBackup[i].GetComponentInChildren<NameID>().countEnergy = 150;
                MyListBackup[i].GetComponentInChildren<NameID>().MyHealthSlider.value = 150f;
                MyListBackup[i].GetComponentInChildren<NameID>().XxX.SetActive(false);
                
            }
        }
    }

    IEnumerator WaitingBeforeStartDuck()
    {
        // The zoom is passed true only for a fresh game, when gamePlayState is false.
        StartCoroutine(startManager.ZoomInGame(!Save.gamePlayState));
        foundedObjectContainersList = new List<GameObject>();
        MyWordsList = new List<string>(Data.MyItemNames);
        ItemWaiting = new List<GameObject>(Data.MyItem3D);

        // totalItems is fixed from the full word list, before any found words are removed further
        // down.
        totalItems = MyWordsList.Count;
        UpdateScore();
        for (int i = 0; i < totalItems; i++)
        {
            GameObject newFounded = Instantiate(foundedObjectPrefab, foundedObjects.transform);
            foundedObjectContainersList.Add(newFounded);
        }

        // Slot spacing is the spare width divided by the number of items, capped at 50. For
        // example, a 1000-wide bar with eight 100-wide slots leaves 200, so the spacing is 25.
        // With four slots, 600/4 is 150, so it is capped at 50. If the slots need more width than
        // the bar has, the spacing goes negative and the slots overlap.
        float available = foundedObjects.GetComponent<RectTransform>().rect.width;
        float availableWin = WinPanel.transform.GetChild(0).GetComponent<RectTransform>().rect.width;
        float need = (foundedObjectPrefab.GetComponent<RectTransform>().rect.width) * totalItems;
        float needWin = foundedFinalObjectPrefab.GetComponent<RectTransform>().rect.width * totalItems;
        float canFront = available - need;
        float canFrontWin = availableWin - needWin;
        if ((canFront / totalItems) < 50)
        {
            foundedObjects.GetComponent<HorizontalLayoutGroup>().spacing = (canFront / totalItems);
        }
        else
        {
            foundedObjects.GetComponent<HorizontalLayoutGroup>().spacing = 50;
        }
        if ((canFrontWin / totalItems) < 50)
        {
            WinPanel.transform.GetChild(0).GetComponent<HorizontalLayoutGroup>().spacing = (canFrontWin / totalItems);
        }
        else
        {
            WinPanel.transform.GetChild(0).GetComponent<HorizontalLayoutGroup>().spacing = 50;
        }

        
        // Drops slots beyond the number of words so that indices into MyList line up with item
        // indices.
        for (int i = MyList.Count - 1; i >= MyWordsList.Count; i--)
        {
            MyList.RemoveAt(i);
            MyListBackup.RemoveAt(i);
        }
        
        // IDs equal to totalItems, totalItems+1 and totalItems+2 mark the life bottles, rabbit and
        // turtle (see below), not items, so they are added back. For example, with 6 items and
        // saved [1,3,6], the result is 6-3+1 = 4 items still to place.
        int howManyFit = MyWordsList.Count - Save.foundedObjectsID.Count;
        for (int i = 0; i < Save.foundedObjectsID.Count; i++)
        {
            if (Save.foundedObjectsID[i] == totalItems || Save.foundedObjectsID[i] == (totalItems+1) || Save.foundedObjectsID[i] == (totalItems+2))
            {
                howManyFit++;
            }
        }
        
        RandomDuck.MyVars.GenerateCustomRandom(howManyFit);
        int currentlyAssigned = 0;
        for (int i = 0; i < MyList.Count; i++)
        {
            // Unfound items are spawned under a slot picked through DuckfinishedList in assignment
            // order. Found ones only fill the next HUD slot and the win panel.
            if (Save.foundedObjectsID.IndexOf(i) < 0)
            {
                foundedObjectContainersList[i].GetComponent<Founded>().image.gameObject.SetActive(false);
                foundedObjectContainersList[i].GetComponent<Founded>().text.text = "";
                GameObject FieldBoxes = Instantiate(ItemWaiting[i], new Vector3(0, 0, 0),
                    ItemWaiting[i].transform.rotation);
                FieldBoxes.AddComponent<NameID>();
                FieldBoxes.AddComponent<SphereCollider>();

                FieldBoxes.GetComponent<NameID>().MySpriteUI = Data.MyItemUI[i];
                FieldBoxes.GetComponent<NameID>().MyItemName = Data.MyItemNames[i];
                FieldBoxes.transform.SetParent(MyList[RandomDuck.MyVars.DuckfinishedList[currentlyAssigned]].transform);
                FieldBoxes.transform.localPosition = Vector3.zero;
                FieldBoxes.transform.localScale = MyScale;

                if (FieldBoxes.transform.childCount != 0)
                    FieldBoxes.GetComponent<SphereCollider>().radius = 0.008f;
                currentlyAssigned++;
            }
            else
            {
                SetFoundedObject (i);
            }
        }
        // A fresh game disables the next-activity button and waits two seconds before containers
        // are filled.
        if (!Save.gamePlayState)
        {
            nextActivityEvent.isEnabled = false;
            lib.EventManager.Instance.Dispatch(nextActivityEvent);
            yield return new WaitForSeconds(2);
        }
        else
        {
            if (Save.foundedObjectsID.IndexOf(totalItems) >= 0)
            {
                for (int i = 0; i < lifeBottles.Count; i++)
                {
                    lifeBottles[i].SetActive(false);
                }
            }

            if (Save.foundedObjectsID.IndexOf(totalItems + 1) >= 0)
            {
                rabbit.SetActive(false);
            }

            if (Save.foundedObjectsID.IndexOf(totalItems + 2) >= 0)
            {
                turtle.SetActive(false);
            }

            DuckLives = Save.availableLives;
            // Found IDs are removed from the highest down, which relies on OnDestroy sorting them.
            // Removing [1,3] as 3 then 1 keeps index 3 valid, while removing 1 first would shift
            // the old element 3 to index 2.
            for (int i = Save.foundedObjectsID.Count - 1; i >= 0; i--)
            {
                if (Save.foundedObjectsID[i] != totalItems && Save.foundedObjectsID[i] != (totalItems+1) && Save.foundedObjectsID[i] != (totalItems+2))
                {
                    MyWordsList.RemoveAt(Save.foundedObjectsID[i]);
                    ItemWaiting.RemoveAt(Save.foundedObjectsID[i]);
                }
            }

            // After found words are removed, slots are trimmed again to the remaining word count.
            // An empty MyList means everything was found, so the next activity is enabled.
            for (int i = MyList.Count - 1; i >= MyWordsList.Count; i--)
            {
                MyList.RemoveAt(i);
                MyListBackup.RemoveAt(i);
            }

            if (MyList.Count == 0)
            {
                nextActivityEvent.isEnabled = true;
            }
            else
            {
                nextActivityEvent.isEnabled = false;
            }

            lib.EventManager.Instance.Dispatch(nextActivityEvent);
        }

        // Order matters: saved zero lives ends the game as a loss even when items remain, and no
        // items left is a win.
        if (DuckLives == 0)
        {
            DuckWin = false; GameOver();
        }
        else if (MyList.Count != 0)
        {
            Fill_Containers();
            AsignWordText();
        }
        else
        {
            DuckWin = true; GameOver();
        }

        UI_HeartCounter.text = DuckLives.ToString();
    }

    public void SetFoundedObject(int ObjectID)
    {
        // currentUI, not ObjectID, picks the slot, so found items fill the HUD left to right in
        // the order they are recorded.
        foundedObjectContainersList[currentUI].GetComponent<Founded>().image.sprite = Data.MyItemUI[ObjectID];
        foundedObjectContainersList[currentUI].GetComponent<Founded>().text.text = Data.MyItemNames[ObjectID];

        GameObject newFinalFounded = Instantiate(foundedFinalObjectPrefab, WinPanel.transform.GetChild(0));
        newFinalFounded.GetComponent<Founded>().image.sprite = Data.MyItemUI[ObjectID];
        newFinalFounded.GetComponent<Founded>().text.text = Data.MyItemNames[ObjectID];

        currentUI++;
    }
    #region Life_1UP


    public void GiveLife_1()
    {
        LifeMeter++;
        // Only the call that brings the meter to exactly 3 grants a life. Later calls add nothing
        // until a won restart zeroes the meter.
        if (LifeMeter == 3)
        {
            DuckLives++;
            UI_HeartCounter.text = DuckLives.ToString();
        }

    }
    public void LoseLife_1()
    {
        // Does not change DuckLives; it only redraws the current value.
        UI_HeartCounter.text = DuckLives.ToString();
    }
    #endregion



    IEnumerator RenableTrajectory()
    {
        // GameOver hides the trajectory; it comes back one second after a restart.
        yield return new WaitForSeconds(1f);
        this.Trajectory.SetActive(true);
    }
    public void RestartAll()
    {
        StartCoroutine(RenableTrajectory());
        GameOvers = false;
        DuckLives = 3;
        UI_HeartCounter.text = DuckLives.ToString();
        Vcam_GameOver.SetActive(false);
        Canvas_GameOver.SetActive(false);
        DuckGameScene.SetActive(true);

        // After a win, everything is rebuilt from the Awake backup. After a loss, only the
        // in-flight wave is returned and a new wave starts.
        if (DuckWin == true)
        {
            LifeMeter = 0;
            turtle.GetComponent<Turtle>().ResetToInitialState();
            rabbit.GetComponent<Rabbit>().ResetToInitialState();
            for (int i = 0; i < lifeBottles.Count; i++)
            {
                lifeBottles[i].GetComponent<Heart>().ResetToInitialState();
            }

            currentUI = 0;
            DuckWin = false;
            nextActivityEvent.isEnabled = false;

            lib.EventManager.Instance.Dispatch(nextActivityEvent);
            this.activityData.score = 0;
            UpdateScore();
            this.activityData.isCompleted = false;
            MyWinParticle.SetActive(false);
            MaxContainers = 5;
            MyList = new List<GameObject>(backupListForRestart);
            MyListBackup = new List<GameObject>(backupListForRestart);
            foreach (GameObject go in MyList)
            {
                if (go.GetComponentInChildren<NameID>())
                {
                    go.GetComponentInChildren<NameID>().IsCorrect = false;
                    go.GetComponentInChildren<NameID>().IsSolved = false;
                    go.GetComponentInChildren<NameID>().counterForTexture = 0;
                    go.GetComponentInChildren<NameID>().countEnergy = 150;
                    go.GetComponentInChildren<NameID>().MyHealthSlider.value = 150f;
                    go.GetComponentInChildren<NameID>().XxX.SetActive(false);
                    // Destroys the spawned item under the slot so WaitingBeforeStartDuck can spawn
                    // a fresh one. The slot is moved back to SpawnPos, and its Rigidbody is
                    // removed.
                    Destroy(go.GetComponentInChildren<NameID>().gameObject);
                    go.transform.rotation = Quaternion.identity;
                    go.transform.position = SpawnPos.transform.position;
                    Destroy(go.GetComponent<Rigidbody>());
                }
            }

            Qindex = 0;
            WordIndex = 0;
            Save.gamePlayState = false;
            foreach (Transform child in foundedObjects.transform)
            {
                Destroy(child.gameObject);
            }

            foreach (Transform child in WinPanel.transform.GetChild(0))
            {
                Destroy(child.gameObject);
            }
            // Clearing saved IDs before restarting makes WaitingBeforeStartDuck place every item
            // again.
            Save.foundedObjectsID.Clear();
            WinPanel.SetActive(false);
            StartCoroutine(WaitingBeforeStartDuck());
        }
        else
        {
            foreach (GameObject go in MyListTemp)
            {
                if (go.GetComponentInChildren<NameID>())
                {
                    go.GetComponentInChildren<NameID>().IsCorrect = false;
                    go.GetComponentInChildren<NameID>().IsSolved = false;
                    go.GetComponentInChildren<NameID>().counterForTexture = 0;
                    go.GetComponentInChildren<NameID>().countEnergy = 150;
                    go.GetComponentInChildren<NameID>().MyHealthSlider.value = 150f;
                    go.GetComponentInChildren<NameID>().XxX.SetActive(false);
                    // In-flight items go back to the pool; MyList was already refilled with
                    // unsolved ones in GameOver.
                    go.transform.parent = PoolObjects.transform;
                    go.transform.position = SpawnPos.transform.position;
                }
            }
            LosePanel.SetActive(false);
            AsignWordText();
            StartCoroutine(startManager.ZoomInGame(!Save.gamePlayState));
            ResetContainers();
        }
    }

    public void WinElementGameOver()
    {
        WordText.SetActive(false);
        MyWinParticle.SetActive(true);
        WinPanel.SetActive(true);

        // Audio Game Over
        AudioManager_ShootDown.MyVars.Game_Complete_Play();
    }

    public void LoseElementGameOver()
    {
        WordText.SetActive(false);
        LosePanel.SetActive(true);
        
        // Audio Game Over
        AudioManager_ShootDown.MyVars.GameOver_Play();
    }

    public void GameOver()
    {
        // Setting this flag stops the MySpawns loop and makes MyCallback ignore tweens that are
        // still completing.
        GameOvers = true;
        this.Trajectory.SetActive(false);
        for (int i = 0; i < ItemContainer.Length; i++)
        {
            DOTween.KillAll();
        }

        if (DuckWin == false)
        {
            StopAllCoroutines();
            Vcam_GamePlay.SetActive(false);
            Canvas_GamePlay.SetActive(false);
            DuckGameScene.SetActive(false);
            Vcam_GameOver.SetActive(true);
            Canvas_GameOver.SetActive(true);
            LoseElementGameOver();
            // On a loss, unsolved items from the interrupted wave are put back into MyList without
            // duplicates, so a restart can launch them again.
            for (int i = 0; i < MyListTemp.Count; i++)
            {
                if (MyList.IndexOf(MyListTemp[i]) < 0 && MyListTemp[i].GetComponentInChildren<NameID>().IsSolved != true)
                {
                    MyList.Add(MyListTemp[i]);
                }
            }
        }
        else
        {
            // A win enables the next activity and marks the activity completed before showing the
            // win panel.
            nextActivityEvent.isEnabled = true;
            lib.EventManager.Instance.Dispatch(nextActivityEvent);
            this.activityData.isCompleted = true;
            StopAllCoroutines();
            Vcam_GamePlay.SetActive(false);
            DuckGameScene.SetActive(false);
            Vcam_GameOver.SetActive(true);
            Canvas_GamePlay.SetActive(false);
            Canvas_GameOver.SetActive(true);
            WinElementGameOver();
            ResetContainers();
        }
    }

    public void CorrectAndContinue()
    {
        // Records the answered word's index in Data.MyItemNames; Array.IndexOf gives -1 if the
        // word is not there.
        Save.foundedObjectsID.Add(Array.IndexOf(Data.MyItemNames, MyWordsList[Qindex]));
        this.Qindex += 1;
        if (this.Qindex < MyWordsList.Count)
        {
            ChangeWord();
            AsignWordText();
        }
        else
        {
            // Passing the last word ends the round as a win. The score is added after this branch,
            // so it rises here as well.
            print("GAME OVER");
            DuckWin = true;
            GameOver();
        }

        activityData.score += 1;
        UpdateScore();
    }

    public void CheckLives()
    {
        LoseLife_1();

        // The game ends only at exactly zero lives.
        if (DuckLives == 0)
        {
            DuckWin = false;
            GameOver();
        }
    }

    //Fungsi yang menampilkan Teks pada Object3D
    public void AsignWordText()
    {
        // Throws if Qindex is past the end of MyWordsList.
        WordText.GetComponent<Text>().text = MyWordsList[Qindex];
    }

    //Fungsi yang memasukkan Object ke Container 
    public void Fill_Containers()
    {
        // MaxContainers only shrinks here. ItemContainer must have at least that many entries.
        if (MyList.Count < MaxContainers)
        {
            MaxContainers = MyList.Count;
        }

        for (int i = 0; i < MaxContainers; i++)
        {
            ItemContainer[i].transform.position = SpawnPos.transform.position;
            MyList[i].transform.parent = ItemContainer[i].transform;
            MyList[i].transform.localPosition = Vector3.zero;
            MyList[i].transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            // MyListTemp mirrors the wave by container index, which MySpawns and MyCallback rely
            // on.
            MyListTemp.Add(MyList[i]);
        }

        // Started by name, so it can also be stopped by name.
        StartCoroutine("MySpawns");
    }

    //Fungsi untuk mereset Object Container untuk di pakai ulang
    public void ResetContainers()
    {
        // Both branches re-home the items and containers the same way; only the else branch lowers
        // MaxContainers to the items left.
        if (MyList.Count > MaxContainers)
        {
            for (int i = 0; i < MaxContainers; i++)
            {
                MyList[i].transform.localPosition = Vector3.zero;
                MyList[i].transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                ItemContainer[i].transform.position = SpawnPos.transform.position;
                ItemContainer[i].SetActive(true);
            }
        }
        else
        {
            MaxContainers = MyList.Count;
            for (int i = 0; i < MaxContainers; i++)
            {
                MyList[i].transform.localPosition = Vector3.zero;
                MyList[i].transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                ItemContainer[i].transform.position = SpawnPos.transform.position;
                ItemContainer[i].SetActive(true);
            }
        }

        // Clearing the wave before Fill_Containers lets container indices map to MyListTemp again
        // from 0.
        CurrentContainer = 0;
        MyListTemp.Clear();
        Fill_Containers();
    }

    //Fungsi Spawn oleh Coroutine
    IEnumerator MySpawns()
    {
        // Launches one container every two seconds, for example at 0, 2, 4, 6 and 8 s for five
        // containers. Each launched item leaves MyList until MyCallback re-queues it.
        while (CurrentContainer < MaxContainers && GameOvers == false)
        {
            DoTheJob(CurrentContainer);
            yield return new WaitForSeconds(2);
            MyList.Remove(MyListTemp[CurrentContainer]);
            CurrentContainer++;
        }
    }

    #region YourAction 

    public void DoTheJob(int CurrentContainer)
    {
        // DOMove's second argument is a duration, so with Speed_01 = 10 each container takes 10 s
        // at a constant pace. The lambda captures the parameter, so the callback receives this
        // container's index.
        MyTween[CurrentContainer] = ItemContainer[CurrentContainer].transform
            .DOMove(EndPos.transform.position, Speed_01).SetEase(Ease.Linear).OnComplete(() =>
                {
                    MyCallback(CurrentContainer);
                }
            );
    }

    public void CollectAllTweenAndSpeedUp()
    {
        // Sets each of the five tweens to a time scale of 0.2, one fifth of normal speed; an entry
        // that was never created would throw here.
        for (int i = 0; i < 5; i++)
        {
            MyTween[i].timeScale = 0.2f;
        }
    }

    //Fungsi Callback untuk Object
    public void MyCallback(int CurrentContainer)
    {
        // When a container reaches EndPos, its item returns to the pool and is re-queued at the
        // end of MyList if still unsolved. The last container of the wave triggers the next wave.
        if (GameOvers == false)
        {
            MyListTemp[CurrentContainer].transform.parent = PoolObjects.transform;
            if (MyListTemp[CurrentContainer].GetComponentInChildren<NameID>().IsSolved != true)
            {
                MyList.Add(MyListTemp[CurrentContainer]);
            }

            if (CurrentContainer == (MaxContainers - 1))
            {
                ResetContainers();
            }
        }
    }
    #endregion

    private void OnDestroy()
    {
        // Sorting ascending is what lets the reload remove found words from the highest index
        // down.
        Save.foundedObjectsID.Sort();
        Save.availableLives = DuckLives;
        // Lives and found IDs are always updated in Save, but written out only when saving is
        // enabled.
        if (SD.enableSave)
        {
            SaveLoadManager.Instance.Save<SoccerSave>(SD.lessonID + SD.sceneID, Save);
        }
    }
}
