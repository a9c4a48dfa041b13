/*
 * Runs a fill-in-the-blank quiz played by shooting. Each question's answers go to the
 * TargetSpawner, and a correct hit raises the score and advances currentLevel through
 * ClearTargets. Start reads MultipleChoiceData into the questions, answers and images lists,
 * splits each question into words in q, widens every blank to fit its widest answer, loads the
 * save, and then starts CheckGameState. NextQuestion moves from question to question, puts a boss
 * fight in before levels 3 and 6, and ends the game once every question is done. OnDestroy writes
 * the level, fuel, boss state and weapon count back to the save, and the next load reads them
 * again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.SceneManagement;
using lib;

public class PlaneGameManager : MonoBehaviour
{
    [Header ("Game Logic")]
    public List<string> questions;
    /// <summary>
    /// Holds one array per question. Entry 0 is the correct answer, since the spawner marks the
    /// target that carries words[0] as correct and BuildFinalPanel shows entry 0 as the solution.
    /// An answer for several blanks joins its parts with " ... ".
    /// </summary>
    public List<string[]> answers;
    public List<Sprite> images;

    [Header ("Game Prefabs")]
    public TargetSpawner targetSpawner;
    public PlaneController plane;

    [Header("Game Panels")]
    public GameObject questionPanel;
    public GameObject questionImagePanel;
    public GameObject questionText;
    public GameObject questionNumber;
    public GameObject scoreNumber;
    public GameObject continuePanel;
    public GameObject bossPanel;
    public Image bossImage;
    public GameObject boss;
    public GameObject resultsEntry;
    public GameObject resultsImageEntry;
    public GameObject finalPanel;
    public Text finalPanelScore;
    public GameObject playerLostPanel;

    /// <summary>
    /// Game info
    /// </summary>
    int currentLevel;
    /// <summary>
    /// Set once the boss for the current level has been dealt with, so NextQuestion goes on to the
    /// question. ClearTargets clears it after every correct answer, which lets the next boss level
    /// start a fight again.
    /// </summary>
    bool bossEngaged;
    public List<Text> AnswersTextList = new List<Text>();

    /// <summary>
    /// q holds each question's words, split on spaces; CreateSubArrays replaces every blank word
    /// with underscores sized to its answers.
    /// </summary>
    string[][] q;
    string[][] a;
    Text QuestionText;
    Animator questionAnimator;

    /// <summary>
    /// Indices of the questions that have an image, as strings. FillQuestionsFromData compares them
    /// with i.ToString(), so "0,2" marks the first and third questions.
    /// </summary>
    public string [] imagesArray;

    [Header("New Version")]
    [HideInInspector] public ActivityData activityData = new ActivityData();
    [HideInInspector] public SoccerSave Save = new SoccerSave();
    /// <summary>
    /// Lets CheckGameState apply the saved level, fuel, weapons and boss state only on its first
    /// pass. RestartClick runs CheckGameState again without reapplying them.
    /// </summary>
    private bool loadFromSave = true;
    public GameObject startPanel;
    public GameObject[] gamePlayItems;
    private NextActivityEvent nextActivityEvent = new NextActivityEvent();

    [Header("Audio")]
    public bool playBossAlarmSound;
    public bool playEnergyAlarmSound;
    bool gameEnded;

    [HideInInspector]public SceneData SD;
    MultipleChoiceData Data;
    public AudioManager_Plane audioManager;

    void Start()
    {
        // Start needs a MultipleChoiceData and a SceneData in the scene, both found by type. Data
        // must exist before imagesArray and the lists are filled.
        Data = FindObjectOfType<MultipleChoiceData>();

        QuestionText = questionText.GetComponent<Text>();
        bossEngaged = false;
        currentLevel = 0;
        questions = new List<string>();
        answers = new List<string[]>();
        images = new List<Sprite>();

        imagesArray = Data.questionsWithImages.Split(',');
        FillQuestionsFromData();

        // Each AddQAPair adds to questions and answers together, so both arrays have the same
        // length and one loop can cover them.
        a = new string[answers.Count][];
        q = new string[questions.Count][];

        for (int i = 0; i < a.Length; i++)
        {
            // Putting a space before each line break turns the break into a prefix of the next
            // word. For example, "Hi\nthere" splits into "Hi" and "\nthere", and the layout code
            // detects the break by that contained \n.
            questions[i] = questions[i].Replace("\n", " \n");
            a[i] = new string[2]; 
            // Each q row is sized to its word count so that ListsToArrays can fill it in place.
            q[i] = new string[questions[i].Split(' ').Length];
        }

        CreateSubArrays();

        //New Version / SD = SceneData. You can access any data from there.
        SD = (SceneData)FindObjectOfType(typeof(SceneData)); //We are searching for our SceneData Prefab to get our activityData from there.
        activityData = SD.activityData; //We are accessing our activityData from the SceneData
        // Save is loaded under the concatenated lesson and scene IDs, the same key OnDestroy
        // writes to.
        SaveLoadManager.Instance.Load<SoccerSave>(SD.lessonID + SD.sceneID, Save);

        // CheckGameState may call SetQuestion or NextQuestion straight away, so the animator and q
        // must be ready before it starts.
        questionAnimator = questionPanel.GetComponent<Animator>();
        StartCoroutine(CheckGameState());
        BuildFinalPanel();
    }

    /// <summary>
    /// Save.gamePlayState decides between a fresh start and a resumed one. A fresh start shows the
    /// start panel for one second with the gameplay objects hidden, sets the first question, then
    /// brings in the question panel. A resumed run restores the saved progress once, then goes on
    /// with NextQuestion, or goes straight to PlayerLost if no fuel is left. Both paths dispatch
    /// the next-activity event, and it is enabled only when a saved run had already passed the last
    /// question.
    /// </summary>
    IEnumerator CheckGameState()
    {
        //New Version
        //We need to set our scoreNumber at the start of the scene
        scoreNumber.GetComponent<Text>().text = activityData.score + " / " + questions.Count;

        if (!Save.gamePlayState)
        {
            nextActivityEvent.isEnabled = false;
            EventManager.Instance.Dispatch(nextActivityEvent);
            // Marks the run as started, so the next load of the scene takes the resume branch.
            Save.gamePlayState = true;
            startPanel.SetActive(true);
            foreach (GameObject g in gamePlayItems)
            {
                g.SetActive(false);
            }
            // SetQuestion runs during the one-second wait, so the words and blanks are ready
            // before the gameplay objects appear.
            SetQuestion();
            yield return new WaitForSeconds(1);
            startPanel.SetActive(false);
            foreach (GameObject g in gamePlayItems)
            {
                g.SetActive(true);
            }
            QuestionPanelEnter();
            loadFromSave = false;
        }
        else
        {
            nextActivityEvent.isEnabled = false;
            if (loadFromSave)
            {
                loadFromSave = false;
                currentLevel = Save.indexing;
                plane.fuel = Save.availablePower;
                // Starts at one because the plane begins with one weapon; weaponsOwned 3
                // adds two.
                for (int i = 0; i < Save.weaponsOwned - 1; i++)
                {
                    plane.AddWeapon();
                }
                bossEngaged = Save.bossEngaged;

                if (currentLevel >= questions.Count) //if we restarted and already finished the scene before, then it means that we're doing another try.
                {
                    nextActivityEvent.isEnabled = true; //if the scene was already finished before, enable the next Activity Event again
                }
            }
            // If the saved fuel is zero, the resumed run opens on the lost panel instead of a
            // question.
            if (plane.fuel > 0)
            {
                startPanel.SetActive(false);
                foreach (GameObject g in gamePlayItems)
                {
                    g.SetActive(true);
                }
                NextQuestion();
            }
            else
            {
                PlayerLost();
            }
            EventManager.Instance.Dispatch(nextActivityEvent);
        }
    }

    private void Update()
    {
        PlayAlarmSound();
    }

    /// <summary>
    /// Runs every frame from Update. Checking isPlaying restarts the alarm only when it has
    /// finished.
    /// </summary>
    void PlayAlarmSound()
    {
        if(playBossAlarmSound == true || playEnergyAlarmSound == true)
        {
            if (audioManager.Audio_Alarm.isPlaying == false && gameEnded == false)
            {
                audioManager.Alarm_Play();
            }
        }

        // A finished game always stops the alarm.
        if(audioManager != null && (playBossAlarmSound == false && playEnergyAlarmSound == false || gameEnded == true))
        {
            audioManager.Audio_Alarm.Stop();
        }
    }

    /// <summary>
    /// Copies each question's words into its q row. The row lengths came from the same Split in
    /// Start, so ind stays inside the row. The answer arrays then replace the two-slot arrays made
    /// in Start.
    /// </summary>
    void ListsToArrays()
    {
        string[] tmp = questions.ToArray();
        for (int i = 0; i < tmp.Length; i++)
        {
            int ind = 0;
            foreach (string s in tmp[i].Split(' '))
            {
                q[i][ind] = s;
                ind++;
            }
        }            

        a = answers.ToArray();
    }

    /// <summary>
    /// EndGame and PlayerLost both set gameEnded so that PlayAlarmSound stops the alarm, stop
    /// spawning and fuel use, and hide the gameplay objects. They differ only in the panel and the
    /// clip they show and play.
    /// </summary>
    void EndGame()
    {
        playEnergyAlarmSound = false;
        gameEnded = true;
        QuestionPanelExit();
        PauseGame();
        finalPanel.SetActive(true);

        audioManager.Audio_Movement.Stop();
        audioManager.Game_Complete_Play();

        foreach (GameObject g in gamePlayItems)
        {
            g.SetActive(false);
        }
    }

    public void PlayerLost()
    {
        playEnergyAlarmSound = false;
        gameEnded = true;
        QuestionPanelExit();
        PauseGame();
        playerLostPanel.SetActive(true);

        audioManager.Audio_Movement.Stop();
        audioManager.GameOver_Play();

        foreach (GameObject g in gamePlayItems)
        {
            g.SetActive(false);
        }
    }

    /// <summary>
    /// Hides the question panel and shows it again, with the new question, after a one-second
    /// Invoke. On a boss level the first call starts StartBossFight instead, and only a later call,
    /// made once bossEngaged is set, moves on to the question. For example, after the third correct
    /// answer currentLevel is 3, so the boss spawns; after EndBossFight the next call shows
    /// question 4.
    /// </summary>
    public void NextQuestion()
    {
        QuestionPanelExit();

        if (bossPanel.activeSelf)
            bossPanel.SetActive(false);

        SetContinue(false);

        if (currentLevel >= questions.Count)
        {
            EndGame();
        }
        else 
        {
            if (currentLevel == 3 || currentLevel == 6)
            {
                if (bossEngaged == false)
                {
                    StartBossFight();
                    // StartBossFight calls PauseGame, which turns fuel use off. This line has to
                    // come after it so that fuel keeps draining during the boss fight while the
                    // spawner stays off.
                    plane.SetUseFuel(true);
                }
                else
                {
                    // Invoke finds these methods by their name strings, so renaming
                    // QuestionPanelEnter or SetQuestion also means updating these strings.
                    Invoke("QuestionPanelEnter", 1);
                    Invoke("SetQuestion", 1);
                    UnpauseGame();
                }
            }
            else
            {
                Invoke("QuestionPanelEnter", 1);
                Invoke("SetQuestion", 1);
                UnpauseGame();
            }
        }
    }

    public void QuestionPanelEnter()
    {
        questionAnimator.SetBool("enter", true);
        questionAnimator.SetBool("exit", false);
    }

    public void QuestionPanelExit()
    {
        questionAnimator.SetBool("enter", false);
        questionAnimator.SetBool("exit", true);
    }

    /// <summary>
    /// PauseGame disables the target spawner, so no answer targets appear while the boss is out.
    /// </summary>
    public void StartBossFight()
    {
        PauseGame();
        QuestionPanelExit();
        Instantiate(boss, new Vector3(0, 65, -55), boss.transform.rotation);
    }

    public void EndBossFight()
    {
        bossEngaged = true;
        plane.SetUseFuel(false);
        SetContinue(true);
    }

    /// <summary>
    /// The weapon index returned by AddWeapon picks the sprite shown on the boss panel.
    /// NextQuestion hides that panel again.
    /// </summary>
    public void BossDefeated()
    {
        bossEngaged = true;
        int w = plane.AddWeapon();

        bossPanel.SetActive(true);
        bossImage.sprite = plane.GetWeaponSprite(w);

        audioManager.NewWeapon_Play();
    }

    public void PauseGame()
    {
        targetSpawner.gameObject.SetActive(false);
        plane.SetUseFuel(false);
    }

    public void UnpauseGame()
    {
        targetSpawner.gameObject.SetActive(true);
        plane.SetUseFuel(true);
    }

    /// <summary>
    /// Target calls this on a correct hit. Every object tagged Target is destroyed, including the
    /// other target of the pair that is still flying.
    /// </summary>
    public void ClearTargets()
    {
        currentLevel++;
        activityData.score++;
        bossEngaged = false;

        GameObject[] targets = GameObject.FindGameObjectsWithTag("Target");
        foreach (GameObject t in targets)
        {
            Destroy(t);
        }
    }

    /// <summary>
    /// The old blank overlays are destroyed before AdjustQuestion makes new ones, so
    /// AnswersTextList holds only the current question's blanks, in order. A null image hides the
    /// image panel.
    /// </summary>
    void SetQuestion()
    {
        DestroyAllGeneratedAnswers();
        targetSpawner.SetWords(answers[currentLevel]);
        if (images[currentLevel] != null)
        {
            questionImagePanel.SetActive(true);
            questionImagePanel.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = images[currentLevel];
        }
        else
        {
            questionImagePanel.SetActive(false);
        }

        AdjustQuestion();
    }

    /// <summary>
    /// Only after the last question does it mark the activity complete and enable the next-activity
    /// event.
    /// </summary>
    public void CheckForExerciseCompletion()
    {
        if(currentLevel >= questions.Count)
        {
            activityData.isCompleted = true;
            nextActivityEvent.isEnabled = true;
            EventManager.Instance.Dispatch(nextActivityEvent);
        }
    }

    public void SetContinue(bool state)
    {
        scoreNumber.GetComponent<Text>().text = activityData.score + " / " + questions.Count;
        continuePanel.SetActive(state);
    }

    /// <summary>
    /// The images list stays index-aligned with questions and answers. A question without an image
    /// gets a null entry, and SetQuestion treats that as "hide the image panel".
    /// </summary>
    void AddQAPair(string question, params string[] ans)
    {
        questions.Add(question);
        answers.Add(ans);
        images.Add(null);
    }

    void AddQAPair(string question, Sprite img, params string[] ans)
    {
        questions.Add(question);
        answers.Add(ans);
        images.Add(img);
    }

    /// <summary>
    /// Each answer string is split on '#' into one array per question. When the first question
    /// contains '*', every image question is shown as "Question n" instead of its own text, so i =
    /// 2 shows "Question 3".
    /// </summary>
    void FillQuestionsFromData()
    {
        for (int i = 0; i < Data.questions.Length; i++)
        {
            if (System.Array.IndexOf(imagesArray, i.ToString()) < 0)
            {
                AddQAPair(Data.questions[i], Data.answers[i].Split('#'));
            }
            else
            {
                if (Data.questions[0].Contains("*") == false)
                {
                    AddQAPair(Data.questions[i], Data.exerciseImages[i], Data.answers[i].Split('#'));
                }
                else
                {
                    AddQAPair("Question " + (i + 1), Data.exerciseImages[i], Data.answers[i].Split('#'));
                }
            }
        }
    }

    /// <summary>
    /// For each blank, this measures the matching part of every answer with the question Text's
    /// font settings. It then adds underscores until the blank is at least 20 units wider than the
    /// widest part. index counts the blanks in the question, so the k-th blank takes the k-th " ...
    /// " part, and every answer needs a part for each blank.
    /// </summary>
    void CreateSubArrays()
    {
        TextGenerator textGen = new TextGenerator();
        TextGenerationSettings settings = QuestionText.GetGenerationSettings(QuestionText.rectTransform.rect.size);

        ListsToArrays();

        for (int i = 0; i < q.Length; i++)
        {
            int index = 0;
            for (int j = 0; j < q[i].Length; j++)
            {
                if (q[i][j].Contains("_"))
                {
                    float maxwidth = 0;
                    foreach (string str in a[i])
                    {
                        if(textGen.GetPreferredWidth(str.Split(new string[] { " ... " }, System.StringSplitOptions.None)[index], settings ) > maxwidth)
                        {
                            maxwidth = textGen.GetPreferredWidth(str.Split(new string[] { " ... " }, System.StringSplitOptions.None)[index], settings);
                        }
                    }
                    
                    string ret = "___";
                    // A word that follows a line break begins with \n, so the break is kept in
                    // front of the new blank.
                    if(q[i][j][0] == '\n')
                    {
                        ret = "\n___";
                    }
                    string end = "";
                    // A single trailing character that is not an underscore, such as the full stop
                    // in "___.", is kept after the padded blank.
                    if(q[i][j][q[i][j].Length - 1] != '_')
                    {
                        end = "" + q[i][j][q[i][j].Length - 1];
                    }

                    while (textGen.GetPreferredWidth(ret, settings) < maxwidth + 20)
                    {
                        ret += "_";
                    }
                    q[i][j] = ret + end;
                    index++;
                }
            }                
        }
    }

    /// <summary>
    /// Rebuilds the question text word by word and lays an empty Text over each blank. A hidden
    /// copy of QuestionText measures each word, and currPos tracks the x offset within the current
    /// line. currPos resets at a line break, or when the next word would overflow the line width,
    /// which is where the text wraps. Each blank's overlay is placed at that offset and added to
    /// AnswersTextList so that ReplaceAnswer can fill it.
    /// </summary>
    void AdjustQuestion()
    {
        QuestionText.text = "";

        int blankIndex = 0;
        float currPos = 0;
        Text temp_question = Instantiate(QuestionText, QuestionText.transform.parent);
        temp_question.gameObject.SetActive(false);
        float lineWidth = QuestionText.rectTransform.rect.width;

        for (int i = 0; i < q[currentLevel].Length; i++)
        {
            temp_question.text = q[currentLevel][i];
            if(q[currentLevel][i].Contains("\n") || currPos + temp_question.preferredWidth > lineWidth)
            {
                currPos = 0;
            }

            if (!q[currentLevel][i].Contains("_"))
            {
                QuestionText.text += q[currentLevel][i] + " ";
            }
            else
            {
                Text ans_temp_question = Instantiate(QuestionText, QuestionText.transform.parent);
                ans_temp_question.name = "Answer" + (blankIndex + 1);

                ans_temp_question.transform.localPosition = new Vector3(QuestionText.transform.localPosition.x + currPos, QuestionText.transform.localPosition.y);

                ans_temp_question.alignment = TextAnchor.LowerCenter;

                // A trailing punctuation mark is removed here so the overlay's measured width
                // covers only the underscores.
                if (q[currentLevel][i][q[currentLevel][i].Length - 1] != '_')
                {
                    ans_temp_question.text = q[currentLevel][i].Remove(q[currentLevel][i].Length - 1);
                }
                else
                {
                    ans_temp_question.text = q[currentLevel][i];
                }

                QuestionText.text += q[currentLevel][i] + " ";

                ans_temp_question.GetComponent<RectTransform>().sizeDelta = new Vector2(ans_temp_question.preferredWidth, QuestionText.preferredHeight);
                // The underscores were needed only to size the overlay. The text is cleared, so
                // the underscores in QuestionText show until a target is destroyed.
                ans_temp_question.text = "";
                AnswersTextList.Add(ans_temp_question);
                blankIndex++;
            }
            temp_question.text = q[currentLevel][i] + " ";
            currPos += temp_question.preferredWidth;
        }
        Destroy(temp_question.gameObject);

        questionNumber.GetComponent<Text>().text = (currentLevel + 1).ToString() + ".";
    }

    /// <summary>
    /// Splits a destroyed target's label on " ... " and writes part i into blank i. The label needs
    /// a part for every blank. For example, "went ... home" fills two blanks with "went" and
    /// "home".
    /// </summary>
    public void ReplaceAnswer(string ans)
    {
        for (int i = 0; i < AnswersTextList.Count; i++)
        {
            AnswersTextList[i].text = ans.Split(new string[] { " ... " }, System.StringSplitOptions.None)[i];
        }
    }

    void DestroyAllGeneratedAnswers()
    {
        for (int i = 0; i < AnswersTextList.Count; i++)
        {
            Destroy(AnswersTextList[i].gameObject);
        }
        AnswersTextList.Clear();
    }

    /// <summary>
    /// Builds the results list once at Start, showing every question with its correct answer, so
    /// the score text always reads full marks (for example 8 / 8). In sentence mode each entry
    /// repeats AdjustQuestion's wrapping to place an answer Text over each blank, filled from
    /// answer entry 0. In image mode each entry shows the picture and answer entry 0.
    /// </summary>
    public void BuildFinalPanel()
    {
        finalPanelScore.text = q.Length + " / " + q.Length;
        Text tmpAnswer;
        GameObject tmpQuestion = resultsEntry;
        Text tmpQuestionText = resultsEntry.GetComponent<QuestionContainer>().questionText;
        float lineWidth = tmpQuestionText.rectTransform.rect.width;
        List<GameObject> finalList = new List<GameObject>();
        Text temp_question = Instantiate(tmpQuestionText, tmpQuestion.transform.parent);
        temp_question.gameObject.SetActive(false);

        if (Data.questions[0].Contains("*") == false)
        {
            for (int i = 0; i < q.Length; i++)
            {
                float currPos = 0;

                tmpQuestion = Instantiate(resultsEntry, resultsEntry.transform.parent);
                tmpQuestion.transform.SetSiblingIndex(i);
                tmpQuestion.SetActive(true);
                tmpQuestion.name = "Question" + (i + 1);
                tmpQuestion.GetComponent<QuestionContainer>().number.text = (i + 1) + ".";
                finalList.Add(tmpQuestion);

                Text entryQuestionText = tmpQuestion.GetComponent<QuestionContainer>().questionText;

                // k counts the blanks within this question and picks the matching " ... " part of
                // the correct answer.
                for (int j = 0, k = 0; j < q[i].Length; j++)
                {
                    temp_question.text = q[i][j];
                    if (q[i][j].Contains("\n") || currPos + temp_question.preferredWidth > lineWidth)
                    {
                        currPos = 0;
                    }
                    entryQuestionText.text += q[i][j] + " ";

                    if (q[i][j].Contains("_"))
                    {
                        tmpAnswer = Instantiate(tmpQuestionText, entryQuestionText.transform);
                        tmpAnswer.name = "Answer" + (i + 1) + "_" + (k + 1);
                        tmpAnswer.alignment = TextAnchor.LowerCenter;

                        // Anchoring at the top left lets localPosition use currPos as the x offset
                        // from the start of the line.
                        tmpAnswer.rectTransform.anchorMax = new Vector2(0, 1);
                        tmpAnswer.rectTransform.anchorMin = new Vector2(0, 1);
                        if (q[i][j][q[i][j].Length - 1] != '_')
                        {
                            tmpAnswer.text = q[i][j].Remove(q[i][j].Length - 1);
                        }
                        else
                        {
                            tmpAnswer.text = q[i][j];
                        }
                    
                    tmpAnswer.transform.localPosition = new Vector3(currPos, (tmpAnswer.preferredHeight - entryQuestionText.preferredHeight), 0);

                    tmpAnswer.rectTransform.sizeDelta = new Vector2(tmpAnswer.preferredWidth, tmpAnswer.preferredHeight);
                    tmpAnswer.text = answers.ToArray()[i][0].Split(new string[] { " ... " }, System.StringSplitOptions.None)[k];
                        k++;
                    }
                    temp_question.text = q[i][j] + " ";
                    currPos += temp_question.preferredWidth;
                }
                tmpQuestion.GetComponent<QuestionContainer>().correctSign.SetActive(true);
                // The separator is turned on for odd indices, so it shows on the second, fourth
                // and later even-numbered entries.
                tmpQuestion.GetComponent<QuestionContainer>().seperator.SetActive(i % 2 == 1 ? true : false);
            }
            Destroy(temp_question.gameObject);
        }
        else
        {
            for (int i = 0; i < q.Length; i++)
            {
                tmpQuestion = Instantiate(resultsImageEntry, resultsImageEntry.transform.parent);
                tmpQuestion.transform.SetSiblingIndex(i);
                tmpQuestion.SetActive(true);

                tmpQuestion.GetComponent<ImageContainer>().number.text = (i + 1) + ".";
                tmpQuestion.GetComponent<ImageContainer>().image.sprite = Data.exerciseImages[i];
                tmpQuestion.GetComponent<ImageContainer>().answer.text = answers.ToArray()[i][0];
                tmpQuestion.GetComponent<ImageContainer>().correctSign.gameObject.SetActive(true);
                tmpQuestion.GetComponent<ImageContainer>().seperator.SetActive(i % 2 == 1 ? true : false);
                finalList.Add(tmpQuestion);
            }
        }
    }

    /// <summary>
    /// A full score means the final panel was reached. In that case the run resets to the first
    /// question with the starting weapon and gamePlayState false, so CheckGameState starts fresh.
    /// Otherwise the player lost: the plane is reset, but currentLevel and the score stay, so
    /// CheckGameState resumes at the same question. Fuel is refilled in both cases.
    /// </summary>
    public void RestartClick()
    {
        UnpauseGame();

        if (questions.Count == activityData.score)
        {
            activityData.isCompleted = false;
            activityData.score = 0;
            currentLevel = 0;
            gameEnded = false;
            nextActivityEvent.isEnabled = false;
            EventManager.Instance.Dispatch(nextActivityEvent);
            Save.gamePlayState = false;
            finalPanel.SetActive(false);
            plane.ResetWeapon();
        }
        else 
        {
            playerLostPanel.SetActive(false);
            gameEnded = false;
            plane.ResetPlayer();
            plane.gameObject.SetActive(true);
        }

        plane.fuel = plane.maxFuel;

        StartCoroutine(CheckGameState());
    }

    /// <summary>
    /// Copies the progress into Save whenever the manager is destroyed, for example when the scene
    /// unloads. It is written to storage only when SD.enableSave is set.
    /// </summary>
    private void OnDestroy()
    {
        Save.indexing = currentLevel;
        Save.availablePower = plane.fuel;
        Save.bossEngaged = bossEngaged;
        Save.weaponsOwned = plane.weaponsOwned;
        if (SD.enableSave)
        {
            SaveLoadManager.Instance.Save(SD.lessonID + SD.sceneID, Save);
        }
    }
}
