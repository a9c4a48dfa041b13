/*
 * Runs the same blank-filling quiz as the multiple-choice manager, with every question also
 * written into its own TextMeshPro panel. Each right answer tweens Door up and FloorLightMask down
 * by one step. Counter_End, seeded from the saved score in SceneData, decides when the fifth right
 * answer triggers the ending. The ending opens the Kagkela_L and Kagkela_R objects, hides the
 * buttons and panels, moves the camera and slides TreasureScene in, then shows CompleteContainer.
 * Start restores a saved score by placing the objects directly, and Restart_Pyramid returns them
 * to their base positions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;
using DG.Tweening;
using DG;

public class GameManager_Pyramid : MonoBehaviour
{
    public static GameManager_Pyramid MyVars;

    /// <summary>
    /// Counts right answers, including the saved score. DoorMovement post-increments it, and the
    /// ending starts on the answer that finds it at 4.
    /// </summary>
    public int Counter_End;
    /// <summary>
    /// ConstructQnA increments this before use, so its starting value must be one below the first
    /// question to show.
    /// </summary>
    public int QIndex;

    public GameObject MyScore;
    public int numOfAns;

    public int TotalQuestion = 5;

    public Text QuestionText;
    public Text QNumber;
    public Text[] Answers_txt;

    private Text placeAnswer;

    public List<Text> AnswersTextList = new List<Text>();

    public float maxLineWidth;

    public GameObject[] Slot_Answers;
    public GameObject[] Answer_btns;
    /// <summary>
    /// One field per question, filled in Start from QuestionArray. It needs at least TotalQuestion
    /// entries.
    /// </summary>
    public TextMeshProUGUI[] QuestionText_Final;

    [TextArea(3, 3)]
    public string[] QuestionArray = new string[5];
    public string[] AnswersArray = new string[5];

    public string[] wordArray = new string[5];

    public string[] splitAnswersArray;

    public GameObject Continue_btn;
    public GameObject CompleteContainer;
    public GameObject Check_img;
    public Sprite Correct_img;
    public Sprite Wrong_img;

    public GameObject Congatulations;
    public GameObject Restart_btn;

    public GameObject Door;
    /// <summary>
    /// Two objects per side, slid to x -7 and 7 at the ending and back to 0 on restart.
    /// </summary>
    public GameObject[] Kagkela_L;
    public GameObject[] Kagkela_R;

    public GameObject TreasureScene;

    public GameObject MainCamera;
    private Color GreenColor = new Color32(21, 122, 0, 255);
    private Color RedColor = new Color32(192, 0, 0, 255);
    private Color NormalColor = new Color32(255, 255, 255, 255);

    public GameObject FloorLightMask;

    /// <summary>
    /// One panel per question, hidden at the ending and shown again by Restart_Pyramid.
    /// </summary>
    public GameObject[] QuestionPanel;

    public GameObject SwitchPanel;

    public SceneData SD;

    // Start is called before the first frame update
    void Start()
    {
        // The door and floor light start offset by the saved score, one step per right answer, so
        // a reloaded scene resumes where it left off: the door up from 0, the light down from -5.
        SD = (SceneData)FindObjectOfType(typeof(SceneData));
        Counter_End = SD.activityData.score;
        // For example, a saved score of 3 starts the door at y 3.738 and the light at y -6.75.
        Door.GetComponent<Transform>().localPosition = new Vector3(-0.46f, 1.246f * SD.activityData.score, 0f);
        FloorLightMask.GetComponent<Transform>().localPosition = new Vector3(-0.4f, -5f - 0.5833333f * SD.activityData.score, 0f);

        print(Counter_End);

        // Writes all question strings at once, independent of QIndex.
        for(int z=0;z< TotalQuestion;z++)
        {
            QuestionText_Final[z].text =  QuestionArray[z].ToString() ;
        }
        ConstructQnA();


        // With a saved score of five or more, this jumps straight to the finished layout using
        // zero-duration tweens. These match the end positions Ui_Move animates to. Only the
        // treasure still slides in, after its 1.75 second delay.
        if (Counter_End > 4)
        {
            CompleteContainer.SetActive(true);
            MainCamera.GetComponent<Transform>().DOLocalMoveX(-0.39f,0);
            MainCamera.GetComponent<Transform>().DOLocalMoveY(-0.69f,0);
            MainCamera.GetComponent<Transform>().DOLocalMoveZ(8.07f,0);
            for (int z = 0; z < 2; z++)
            {
                Kagkela_L[z].GetComponent<Transform>().DOLocalMoveX(-7f,0);
                Kagkela_R[z].GetComponent<Transform>().DOLocalMoveX(7f,0);               
            }
            // Hides TotalQuestion * 2 buttons, so Answer_btns needs at least 10 entries when
            // TotalQuestion is 5.
            for (int z = 0; z < TotalQuestion * 2; z++)
            {
                Answer_btns[z].SetActive(false);
            }
            for (int z = 0; z < TotalQuestion; z++)
            {                
                QuestionPanel[z].SetActive(false);
            }
            TreasureScene.GetComponent<Transform>().DOLocalMoveZ(3f, 3f).SetDelay(1.75f);
        }
    }

    /// <summary>
    /// Widens each blank word to the widest fill across all options plus 20 units. Every option is
    /// split on " ... " and indexed by blank number, and a trailing non-underscore character is
    /// kept after the underscores.
    /// </summary>
    private void CreateSubArrays()
    {
        TextGenerator textGen = new TextGenerator();
        TextGenerationSettings generationSettings = QuestionText.GetGenerationSettings(QuestionText.rectTransform.rect.size);

        wordArray = QuestionArray[QIndex].Split(' ');
        print("wordArray"+ wordArray.Length);
        int index = 0;
        for (int i = 0; i < wordArray.Length; i++)
        {
            if (wordArray[i].Contains("_"))
            {
                float largestAnswerWidth = 0;
                foreach (string item in splitAnswersArray)
                {
                    if (textGen.GetPreferredWidth(item.Split(new string[] { " ... " }, System.StringSplitOptions.None)[index], generationSettings) > largestAnswerWidth)
                    {
                        largestAnswerWidth = textGen.GetPreferredWidth(item.Split(new string[] { " ... " }, System.StringSplitOptions.None)[index], generationSettings);
                    }
                }

                string subAnswer = "___";
                string characterAdd = "";
                if (wordArray[i][wordArray[i].Length -1]!= '_')
                {
                    characterAdd =  wordArray[i][wordArray[i].Length - 1].ToString();

                }
                // For example, if the widest fill is 60, underscores are added until the run
                // measures at least 80.
                while (textGen.GetPreferredWidth(subAnswer, generationSettings) < largestAnswerWidth + 20)
                {
                    subAnswer += "_";
                }
                wordArray[i] = subAnswer + characterAdd;
                
                index++;
            }
        }
    }

    

    /// <summary>
    /// Rebuilds QuestionText word by word and places an empty overlay over each blank. Positions
    /// come from the running x offset and line count measured on a hidden clone, which is destroyed
    /// at the end.
    /// </summary>
    private void AdjustQuestion()
    {
        QuestionText.text = "";
        int index = 0;
        float lineWidth = 0;
        int lineCount = 0;

        Text calcText = Instantiate(QuestionText, QuestionText.transform.parent);

        calcText.gameObject.SetActive(false);
        for (int i = 0; i < wordArray.Length; i++)
        {
            calcText.text = wordArray[i];
            // A line break or overflow restarts the running x offset and moves the placeholders
            // of later blanks down one line per line started.
            if (wordArray[i].Contains("\n") || lineWidth + calcText.preferredWidth > maxLineWidth)
            {          
                lineWidth = 0;
                lineCount += wordArray[i].Contains("\n") ? wordArray[i].Split('\n').Length - 1 : 1;
            }
            if (!wordArray[i].Contains("_"))
            {
                QuestionText.text += wordArray[i] + " ";
            }
            else
            {
                placeAnswer = Instantiate(QuestionText, QuestionText.transform.parent);
                placeAnswer.name = "Answer" + (index + 1);
                // For example, on the third line (lineCount 2) with a line height of 30, the
                // overlay sits 60 units below QuestionText.
                placeAnswer.transform.localPosition = new Vector3(QuestionText.transform.localPosition.x + lineWidth, QuestionText.transform.localPosition.y - lineCount * calcText.preferredHeight, 0);
                placeAnswer.alignment = TextAnchor.MiddleLeft;

                if (wordArray[i][wordArray[i].Length - 1] != '_')
                {
                    placeAnswer.text = wordArray[i].Remove(wordArray[i].Length - 1);
                }
                else
                {
                    placeAnswer.text = wordArray[i];
                }

                QuestionText.text += wordArray[i] + " ";

                // Sized from the underscores without the trailing character, then emptied until a
                // right answer fills it.
                placeAnswer.GetComponent<RectTransform>().sizeDelta = new Vector2(placeAnswer.preferredWidth, placeAnswer.preferredHeight);
                placeAnswer.text = "";
                placeAnswer.color = new Color32(255, 100, 00, 255);
                AnswersTextList.Add(placeAnswer);
                index++;
            }
            // Only the text after the last line break counts toward the current line's width.
            calcText.text = wordArray[i].Substring(wordArray[i].LastIndexOf('\n') + 1) + " ";
            lineWidth += calcText.preferredWidth;

        }

        Destroy(calcText.gameObject);
    }

    #region ConstructQandA
    /// <summary>
    /// Advances to the next question and resets the first five buttons to normal colour, grey
    /// background and raycast-enabled. It then rebuilds the blanks and overlays and deals the
    /// shuffled options. Past the last question it hands over to CheckGameCompleted.
    /// </summary>
    public void ConstructQnA()
    {
        QIndex++;
        Check_img.SetActive(false);

        for (int i = 0; i < 5; i++)
        {
            Answers_txt[i].GetComponent<Text>().color = NormalColor;
            Answer_btns[i].GetComponent<Button>().interactable = true;
            Answer_btns[i].GetComponent<CanvasGroup>().blocksRaycasts = true;
            Answer_btns[i].GetComponent<Image>().color = new Color32(200,195,195,255);         
            Continue_btn.GetComponent<Button>().interactable = false;
        }


        for (int i = 0; i < AnswersTextList.Count; i++)
        {
            // Destroys the overlays made for the last question, objects and all.
            Destroy(AnswersTextList[i].gameObject);
        }
        AnswersTextList.Clear();


        if (QIndex < TotalQuestion)
        {
            QNumber.text = (QIndex+1).ToString() ;
            // This raw text is replaced when AdjustQuestion clears and rebuilds QuestionText
            // below.
            QuestionText.text = QuestionArray[QIndex].ToString();

            for (int i = 0; i < 5; i++)
            {
                Answer_btns[i].SetActive(false);
            }

            splitAnswersArray = AnswersArray[QIndex].Split('#');
            numOfAns = splitAnswersArray.Length;
            CreateSubArrays();
            AdjustQuestion();


            // Draws indices without replacement to shuffle the options. For example, draws 1, 2, 0
            // put the correct option on the third button.
            List<int> available = new List<int>();
            List<int> result = new List<int>();
            for (int i = 0; i < numOfAns; i++)
            {
                available.Add(i);
            }
            for (int i = 0; i < numOfAns; i++)
            {
                var value = available[UnityEngine.Random.Range(0, available.Count)];
                result.Add(value);
                available.Remove(value);
            }

            for (int i = 0; i < numOfAns; i++)
            {
                Answer_btns[i].SetActive(true);
                Answers_txt[i].text = splitAnswersArray[result[i]];
            }

        }
        else
        {
            CheckGameCompleted();
        }
    }

    /// <summary>
    /// Compares button k's text with option 0. On a match it fills the overlays, marks the button
    /// green, shows the correct image, moves the door and enables Continue after 1.7 seconds. On a
    /// mismatch it marks the button red and shows the wrong image, and Enable_Btns undoes this
    /// after 1.5 seconds. Both branches stop all buttons taking raycasts.
    /// </summary>
    public void CheckAnswer(int k)
    {
        if (Answers_txt[k].text == splitAnswersArray[0])
        {
            for (int i = 0; i < AnswersTextList.Count; i++)
            {
                AnswersTextList[i].text = splitAnswersArray[0].Split(new string[] { " ... " }, System.StringSplitOptions.None)[i];
            }            

            print("correct");
            Answers_txt[k].GetComponent<Text>().color = GreenColor;
            Answer_btns[k].GetComponent<Button>().interactable = false;
            Answer_btns[k].GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            Check_img.SetActive(true);
            Check_img.GetComponent<Image>().sprite = Correct_img;
            for (int i = 0; i < numOfAns; i++)
            {
                Answer_btns[i].GetComponent<CanvasGroup>().blocksRaycasts = false;
            }

            DoorMovement();
            MyScore.GetComponent<Text>().text = (QIndex + 1) + "/5";

            // The 1.7 second wait equals the door tween's 0.5 second delay plus its 1.2 second
            // duration.
            StartCoroutine(Enable_ContinueBtn());
        }

        if (Answers_txt[k].text != splitAnswersArray[0])
        {
            print("wrong");
            Answers_txt[k].GetComponent<Text>().color = RedColor;
            Answer_btns[k].GetComponent<Button>().interactable = false;
            Check_img.SetActive(true);
            Check_img.GetComponent<Image>().sprite = Wrong_img;
            for (int i = 0; i < numOfAns; i++)
            {
                Answer_btns[i].GetComponent<CanvasGroup>().blocksRaycasts = false;
            }
            StartCoroutine(Enable_Btns(k));
        }
    }

    /// <summary>
    /// Starts 1.2 second tweens, after a 0.5 second delay, that move the door up 1.246 and the
    /// floor light down 0.5833333 from their current y. These are the same step sizes Start
    /// multiplies by the saved score.
    /// </summary>
    public void DoorMovement()
    {
        float movement = 1.246f;
        float lightMovement = 0.5833333f;
        float getLightPos = FloorLightMask.GetComponent<Transform>().position.y;
        float getPos = Door.GetComponent<Transform>().position.y;

        Door.GetComponent<Transform>().DOLocalMoveY(getPos + movement, 1.200f).SetDelay(.50f);
        FloorLightMask.GetComponent<Transform>().DOLocalMoveY(getLightPos - lightMovement, 1.200f).SetDelay(.50f);

        print(Counter_End);
        // Counter_End starts at the saved score and counts each right answer; the fifth opens
        // the treasure.
        if (Counter_End++ == 4)
        {
            StartCoroutine(ReenablePanel());
        }
    }

    IEnumerator Enable_ContinueBtn()
    {
        yield return new WaitForSeconds(1.7f);
        Continue_btn.GetComponent<Button>().interactable = true;
    }
    /// <summary>
    /// Restores raycasts on all shown buttons and resets only button k's colour and
    /// interactability, since k is the only one the wrong answer changed.
    /// </summary>
    IEnumerator Enable_Btns(int k)
    {
        yield return new WaitForSeconds(1.5f);
        for (int i = 0; i < numOfAns; i++)
        {
            Answer_btns[i].GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
        Answers_txt[k].GetComponent<Text>().color = NormalColor;
        Answer_btns[k].GetComponent<Button>().interactable = true;
        Check_img.SetActive(false);
    }

  
    #endregion

    #region ContinueButton
    /// <summary>
    /// Plays the ending. After 1.25 seconds it slides the side objects out and moves the camera to
    /// the position Start uses for a finished game. It hides the buttons and panels at once, and
    /// the treasure moves to z 3 over 3 seconds after a 1.75 second delay.
    /// </summary>
    public void Ui_Move()
    {
        for (int z = 0; z < 2; z++)
        {
            Kagkela_L[z].GetComponent<Transform>().DOLocalMoveX(-7f, 0.75f).SetDelay(1.25f);
            Kagkela_R[z].GetComponent<Transform>().DOLocalMoveX(7f, 0.75f).SetDelay(1.25f);
        }
        // Hides TotalQuestion * 2 buttons, so Answer_btns needs at least that many entries.
        for (int z = 0; z < TotalQuestion * 2; z++)
        {
            Answer_btns[z].SetActive(false);
        }
        for (int z = 0; z < TotalQuestion; z++)
        {
            QuestionPanel[z].SetActive(false);
        }
        TreasureScene.GetComponent<Transform>().DOLocalMoveZ(3f, 3f).SetDelay(1.75f);
        MainCamera.GetComponent<Transform>().DOLocalMoveX(-0.39f, 2.5f).SetDelay(1.25f);
        MainCamera.GetComponent<Transform>().DOLocalMoveY(-0.69f, 2.5f).SetDelay(1.25f);
        MainCamera.GetComponent<Transform>().DOLocalMoveZ(8.07f, 2.5f).SetDelay(1.25f);
    }

    /// <summary>
    /// Hides Restart_btn, then waits 2.5 seconds for the last door tween before the ending. The
    /// further 3.75 seconds equals the camera's 1.25 second delay plus its 2.5 second move, after
    /// which the completion panel and restart button appear.
    /// </summary>
    IEnumerator ReenablePanel()
    {
        Restart_btn.SetActive(false);

        yield return new WaitForSeconds(2.5f);
        Ui_Move();
        SwitchPanel.SetActive(false);
        yield return new WaitForSeconds(3.75f);
        CompleteContainer.SetActive(true);
        Restart_btn.SetActive(true);


    }

    /// <summary>
    /// Reached when the questions run out. It plays the ending and shows the congratulations 4
    /// seconds later.
    /// </summary>
    public void CheckGameCompleted()
    {
        Ui_Move();
        StartCoroutine(Displaycongrat());
    }

    IEnumerator Displaycongrat()
    {
        yield return new WaitForSeconds(4f);
        CompleteContainer.SetActive(true);
        Congatulations.SetActive(true);
    }

    /// <summary>
    /// Puts the scene objects back at their score-zero positions with zero-duration tweens and
    /// clears Counter_End. QIndex is left as it is.
    /// </summary>
    public void Restart_Pyramid()
    {
        Counter_End = 0;
        SwitchPanel.SetActive(true);
        for (int i = 0; i < 2; i++)
        {
            Kagkela_L[i].GetComponent<Transform>().DOLocalMoveX(0,0);
            Kagkela_R[i].GetComponent<Transform>().DOLocalMoveX(0,0);
        }

        // Reactivates 10 buttons, the same count the ending hides when TotalQuestion is 5.
        for (int i = 0; i < 10; i++)
        {
            Answer_btns[i].SetActive(true);
        }

        for (int i = 0; i < TotalQuestion; i++)
        {
            QuestionPanel[i].SetActive(true);
            
        }
        CompleteContainer.SetActive(false);
        Door.GetComponent<Transform>().DOLocalMoveY(0, 0);
        // These are the base positions Start uses for a saved score of 0.
        FloorLightMask.GetComponent<Transform>().DOLocalMoveY(-5f, 0);

        MainCamera.GetComponent<Transform>().DOLocalMoveX(0, 0);
        MainCamera.GetComponent<Transform>().DOLocalMoveY(0, 0);
        MainCamera.GetComponent<Transform>().DOLocalMoveZ(0, 0);
    }
    #endregion

    public void RestartOle()
    {
        // Reloads the scene at build index 0 asynchronously.
        SceneManager.LoadSceneAsync(0);
    }

    void Awake()
    {
        MyVars = this;
    }
}
