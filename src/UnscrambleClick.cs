/*
 * Runs an unscramble activity. On Start it loads the saved progress for this lesson and scene and
 * builds one sentence card per configured sentence, then restores the saved card states or records
 * fresh ones. Save.sentences is kept in the same order as ActivityObjects. It is rewritten after
 * each correct answer, on restart and on destroy, and it is written to storage only when the scene
 * enables saving.
 */
using System.Collections.Generic;
using UnityEngine;
using lib;

[RequireComponent(typeof(UnscrambleData))]
public class UnscrambleClick : MainManager
{
    public UnscrambleData Data;
    public SceneData SD;

    [Header("Unscramble Objects")]
    [SerializeField] private GameObject sentencesContainer;
    [SerializeField] private GameObject sentencePrefab;

    [Space(12)]
    public UnscrambleSave Save = new UnscrambleSave();

    public override void Start()
    {
        SD = (SceneData)FindObjectOfType(typeof(SceneData));
        activityData = SD.activityData;
        

        Data = GetComponent<UnscrambleData>();

        // The load must come before the branch below, which decides between restoring and
        // recording fresh states by whether Save.sentences is empty.
        SaveLoadManager.Instance.Load<UnscrambleSave>(SD.lessonID + SD.sceneID, Save);

        base.Start();

        GenerateSentences();

        if (Save.sentences.Count != 0) 
        {
            LoadAllSentences();
        }
        else if (Save.sentences.Count == 0) 
        {
            SaveAllSentences();
        }
        
        FindObjectOfType<SwitchPanelUnscramble> ().Init (ActivityObjects);
    }

    void GenerateSentences() 
    {
        for (int i = 0; i < Data.listOfSentences.Count; i++)
        {
            GameObject card = Instantiate(sentencePrefab, sentencesContainer.transform);
            SentenceClick sentenceCtrl = card.GetComponent<SentenceClick>();

            // Sentences are split on '#', so "The#cat#sat" gives three words; dontLowercaseFirst
            // lists the sentence indexes whose first word keeps its case.
            List<string> sentence = new List<string> ( Data.listOfSentences[i].Split(new string[] { "#" },System.StringSplitOptions.None) );
            sentenceCtrl.CreateSentenceWords(sentence);
            sentenceCtrl.CreateClickWords(sentence, !Data.dontLowercaseFirst.Contains(i));
            sentenceCtrl.ShuffleClickWords();

            ActivityObjects.Add(card);
        }
    }

    void LoadAllSentences() 
    {
        // Expects the saved list to have at least one entry per generated card; cards saved as
        // correct are shown solved again.
        for (int i = 0; i < ActivityObjects.Count; i++) {
            SentenceClick sentenceCtrl = ActivityObjects[i].GetComponent<SentenceClick>();
            sentenceCtrl.state = Save.sentences[i].state;

            if (sentenceCtrl.state == ActivityObjectState.Correct) 
            {
                sentenceCtrl.SolveSentence();
            }
        }
    }

    void SaveAllSentences() 
    {
        Save.sentences.Clear();
        
        for (int i = 0; i < ActivityObjects.Count; i++) {
            SentenceSave sentenceSave = new SentenceSave{ 
                stringText = ""
                , state = ActivityObjects[i].GetComponent<SentenceClick>().state
            };
            Save.sentences.Add(sentenceSave);
        }
    }

    protected override void OnCorrect(CorrectEvent e)
    {
        base.OnCorrect(e);

        for (int i = 0; i < ActivityObjects.Count; i++) {
            // Only active cards get the correct-answer effects.
            if (ActivityObjects[i].activeSelf) 
            {
                PlayEffects(ActivityObjects[i], onCorrectEffects);
            }
        }

        SaveAllSentences();
    }

    public override void OnRestart(RestartEvent e)
    {
        Save.sentences.Clear();

        for (int i = 0; i < ActivityObjects.Count; i++) {
            ActivityObjects[i].GetComponent<SentenceClick>().ResetSentence();
        }

        SaveAllSentences();
        EventManager.Instance.Dispatch(new ResetKnobEvent());
    }

    private void OnDestroy()
    {
        SaveAllSentences();

        // The in-memory Save is refreshed every time, but it is stored only when the scene enables
        // saving.
        if (SD.enableSave)
        {
            SaveLoadManager.Instance.Save<UnscrambleSave>(SD.lessonID + SD.sceneID, Save);
        }
    }
}

public class CorrectEvent : CustomEvent
{

}
