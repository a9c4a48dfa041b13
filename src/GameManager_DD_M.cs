/*
 * Runs a five-question fill-in-the-blank quiz with shuffled answer buttons, sliding panels and a
 * scrolling ground between questions. Each ConstructQnA call advances QIndex and starts
 * Initialize, which waits three seconds, resets the buttons and drops last question's overlays. It
 * then splits the '#'-separated answers (the first is always the correct one), calls
 * CreateSubArrays to widen each underscored blank to fit the widest answer, and calls
 * AdjustQuestion to lay the words out and place an overlay Text over each blank. CheckAnswer
 * compares a chosen button's text with that first answer. Once QIndex reaches TotalQuestion,
 * Initialize hands over to CheckGameCompleted.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

/* GameManager_DD_M */
/*********************************/
public class GameManager_DD_M : MonoBehaviour
{
    public static GameManager_DD_M MyVars;
    public GameObject MyScore;
    public GameObject Answer_Container;
    /// <summary>
    /// Count of answers for the current question and the loop bound for the slot and button arrays,
    /// so a question with more answers than slots would index past them.
    /// </summary>
    public int numOfAns;
    public GameObject Q_Container;
    public GameObject DropContainer;
    public GameObject Answers_Container;
    public GameObject ForGround;
    public Vector2 ForGround_Pos;
    public GameObject[] Ground_Part;
    public Text QuestionText;
    public Text QNumber;
    public Text[] Answers_txt;
    private Text placeAnswer;
    public float maxLineWidth;
    public GameObject[] Slot_Answers;
    public GameObject[] Answer_btns;
    /// <summary>
    /// Element 0 is the correct answer; an answer that fills several blanks separates its pieces
    /// with " ... ".
    /// </summary>
    public string[] splitAnswersArray;
    public GameObject DropZone;
    public GameObject Continue_btn;
    public GameObject CompleteContainer;
    public GameObject Check_img;
    public Sprite Correct_img;
    public Sprite Wrong_img;
    public GameObject Bubble;
    public GameObject Bubble_thanks;
    public GameObject Snail;
    public GameObject TreeWood_Top;

    public int TotalQuestion = 5;
    /// <summary>
    /// Starts at -1 so the first ConstructQnA call, made from Start, lands on question 0.
    /// </summary>
    public int QIndex = -1;
    /// <summary>
    /// Overlay Texts made by AdjustQuestion; Initialize destroys them before the next question
    /// builds its own.
    /// </summary>
    public List<Text> AnswersTextList = new List<Text>();
    public string[] QuestionArray = new string[5];
    public string[] AnswersArray = new string[5];
    public string[] wordArray = new string[5];

    private Color GreenColor = new Color32(21, 122, 0, 255);
    private Color RedColor = new Color32(192, 0, 0, 255);
    private Color NormalColor = new Color32(255, 255, 255, 255);

    //////// **** START ==================
    void Start()
    {
        ConstructQnA();
    }

    IEnumerator Initialize()
    {
        // The same three seconds as the panel delay set in Awake.
        yield return new WaitForSeconds(3f);
        for (int i = 0; i < 5; i++)
        {
            // Returns each button to its own slot and re-enables it, undoing any move made during
            // the previous question.
            Answer_btns[i].transform.SetParent(Slot_Answers[i].transform);
            Answer_btns[i].GetComponentInChildren<Image>(true).color = NormalColor;
            Answer_btns[i].GetComponent<Button>().interactable = true;
            Answer_btns[i].GetComponent<CanvasGroup>().interactable = true;
            Continue_btn.GetComponent<Button>().interactable = false;
        }
        DropZone.GetComponent<CanvasGroup>().blocksRaycasts = true;

        Check_img.SetActive(false);

        // Without this, the previous question's overlays would stay on screen over the new text.
        for (int j = 0; j < AnswersTextList.Count; j++) 
        {
            Destroy(AnswersTextList[j].gameObject);
        }
        AnswersTextList.Clear();

        for (int y = 0; y < 5; y++)
        {
            Answer_btns[y].GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
    
        // After the fifth question QIndex equals TotalQuestion, so no question is loaded and
        // completion is checked instead.
        if (QIndex < TotalQuestion)
        {
            QNumber.text = (QIndex + 1).ToString() + ".";
            QuestionText.text = QuestionArray[QIndex].ToString();

            for (int k = 0; k < 5; k++) 
            {
                // Every slot is hidden first and only the first numOfAns are shown again below, so
                // a question with three answers shows three buttons.
                Slot_Answers[k].SetActive(false);
            }
            // For example "red#blue#green" gives three answers, with "red" the correct one.
            splitAnswersArray = AnswersArray[QIndex].Split('#');

            numOfAns = splitAnswersArray.Length;

            // Order matters: CreateSubArrays needs splitAnswersArray and rewrites wordArray, which
            // AdjustQuestion then lays out.
            CreateSubArrays();

            AdjustQuestion();

            // Draws indices without replacement to shuffle them; with three answers, numbers
            // {0,1,2} might yield 2, then 0 from {0,1}, then 1, giving newnumbers {2,0,1}.
            List<int> numbers = new List<int>();
            List<int> newnumbers = new List<int>();

            for (int i = 0; i < numOfAns; i++)
            {
                numbers.Add(i);
            }

            for (int i = 0; i < numOfAns; i++)
            {
                int index = numbers[Random.Range(0, numbers.Count)];
                newnumbers.Add(index);
                numbers.Remove(index);
            }

            for (int i = 0; i < numOfAns; i++)
            {
                Slot_Answers[i].SetActive(true);

                Answers_txt[i].text = splitAnswersArray[newnumbers[i]];

                // The correct button is found by comparing text, so a distractor identical to the
                // first answer would also be marked correct.
                if (Answers_txt[i].text == splitAnswersArray[0])
                {
                    Answers_txt[i].gameObject.GetComponentInParent<Draggable_ans>().IsCorrect = true;
                }
            }
        }
        else 
        {
            CheckGameCompleted();
        }
    }

    /// <summary>
    /// Rewrites each underscored word of the question as a blank long enough for the widest answer
    /// that goes there. The n-th underscored word is matched with the n-th " ... " piece of every
    /// answer, so each answer needs at least as many pieces as there are blanks, or the piece
    /// lookup fails.
    /// </summary>
    void CreateSubArrays()
    {
        TextGenerator textGen = new TextGenerator();
        TextGenerationSettings generationSettings = QuestionText.GetGenerationSettings(QuestionText.rectTransform.rect.size);

        wordArray = QuestionArray[QIndex].Split(' ');
        print("wordArray" + wordArray.Length.ToString());

        int iAnswerIndex = 0;
        for (int i = 0; i < wordArray.Length; i++)
        {
            // Loop through the whole array, check if there are any matching words for splitting
            if (wordArray[i].Contains("_"))
            {
                float largestAnswerWidth = 0;
                foreach (string myAnswer in splitAnswersArray)
                {
                    // Widths are measured with the question Text's own generation settings, so
                    // they match how the text will render.
                    if (textGen.GetPreferredWidth(myAnswer.Split(new string[] { " ... " }, System.StringSplitOptions.None)[iAnswerIndex], generationSettings) > largestAnswerWidth)
                    {
                        largestAnswerWidth = textGen.GetPreferredWidth(myAnswer.Split(new string[] { " ... " }, System.StringSplitOptions.None)[iAnswerIndex], generationSettings);
                    }
                }

                string blankAnswer = "___";
                string spaceAdd = "";
                // Keeps one trailing non-underscore character, such as a comma or a newline, so
                // "___," becomes a widened blank followed by ",".
                if(wordArray[i][wordArray[i].Length-1] != '_')
                {
                    spaceAdd = wordArray[i][wordArray[i].Length - 1].ToString();
                }

                //Add Blank Answer on split till the width is bigger than the biggest answer width
                while (textGen.GetPreferredWidth(blankAnswer, generationSettings) < largestAnswerWidth + 20)
                {
                    blankAnswer = blankAnswer + "_";
                }

                wordArray[i] = blankAnswer + spaceAdd;
               
                iAnswerIndex++;
            }
        }
    }


    /// <summary>
    /// Rebuilds QuestionText word by word while tracking the horizontal offset on the current line
    /// and the number of lines started. Each blank gets an overlay clone of QuestionText, named
    /// Answer1, Answer2 and so on, sized to the blank and then emptied and coloured orange.
    /// </summary>
    void AdjustQuestion()
    {
        QuestionText.text = "";
        int answerIndex = 0;
        float LineProgress = 0;
        int LineCount = 0;
        // A hidden clone with the same font settings measures each word without being drawn; it is
        // destroyed at the end.
        Text Dummy = Instantiate(QuestionText, QuestionText.transform.parent);
        Dummy.gameObject.SetActive(false);

        for (int i = 0; i < wordArray.Length; i++)
        {
            Dummy.text = wordArray[i];

            // Estimates line wrapping: a newline or running past maxLineWidth restarts the offset
            // at zero and counts the lines started, which set the y of a blank on a later line.
            if (wordArray[i].Contains("\n") || LineProgress + Dummy.preferredWidth > maxLineWidth)
            {
                LineProgress = 0;
                // A word such as "a\nb\nc" splits into three parts and so adds two lines.
                LineCount += wordArray[i].Contains("\n") ? wordArray[i].Split('\n').Length - 1 : 1;
            }

            if (!wordArray[i].Contains("_"))
            {
                QuestionText.text = QuestionText.text + wordArray[i] + " ";
            }
            else
            {
                placeAnswer = Instantiate(QuestionText, QuestionText.transform.parent);
                placeAnswer.name = "Answer" + (answerIndex + 1).ToString();
                // The x offset is taken from the line start and y from the line count, so the
                // overlay sits where this blank begins.
                placeAnswer.transform.localPosition = new Vector3(QuestionText.transform.localPosition.x + LineProgress, QuestionText.transform.localPosition.y - LineCount * Dummy.preferredHeight, 0);

                placeAnswer.alignment = TextAnchor.LowerRight;

                if (wordArray[i][wordArray[i].Length-1] != '_')
                {
                    // Drops the trailing punctuation kept by CreateSubArrays so the overlay is
                    // sized to the underscores only.
                    placeAnswer.text = wordArray[i].Remove(wordArray[i].Length - 1);
                }
                else
                {
                    placeAnswer.text = wordArray[i];
                }

                QuestionText.text = QuestionText.text + wordArray[i] + " ";

                // Sizing must happen while the underscores are still in the text; after the text
                // is cleared the preferred size would be zero.
                placeAnswer.GetComponent<RectTransform>().sizeDelta = new Vector2(placeAnswer.preferredWidth, placeAnswer.preferredHeight);
                placeAnswer.text = "";
                placeAnswer.color = new Color32(255,100,0,255);

                AnswersTextList.Add(placeAnswer);

                answerIndex++;
            }
            // Only the part after the last newline counts toward the line offset; a word without a
            // newline gives LastIndexOf -1, so the whole word plus a space is measured.
            Dummy.text = wordArray[i].Substring(wordArray[i].LastIndexOf('\n') + 1) + " ";
            LineProgress = LineProgress + Dummy.preferredWidth;
        }

        Destroy(Dummy.gameObject);
    }
    
    ////==========
    public void ConstructQnA()
    {
        // Each call moves on to the next question; Initialize does the actual loading after its
        // delay.
        QIndex++;
        Check_img.SetActive(false);
        StartCoroutine(Initialize());
    }

    /// <summary>
    /// Both outcomes move the chosen button to the same anchor over 0.25 s, disable every button
    /// and colour it after 0.3 s, so the colour appears once the move is done. Only a correct
    /// answer enables Continue; after a wrong one the buttons stay disabled until Enable_Btns is
    /// called.
    /// </summary>
    public void CheckAnswer(int btn)
    {
        if (Answers_txt[btn].text == splitAnswersArray[0])
        {
            print("correct");
            Answer_btns[btn].GetComponent<RectTransform>().DOAnchorPos(new Vector2 (-33f, 17f), 0.25f);
           
            //if True disable other buttons
            for (int i = 0; i < numOfAns; i++)
            {
                Answer_btns[i].GetComponent<Button>().interactable = false;
            }
            StartCoroutine(HighlightCorrect(btn));
            // Shows the question number rather than a tally: a correct answer on the third
            // question shows "3/5".
            MyScore.GetComponent<Text>().text = (QIndex + 1).ToString() + "/5";
            Continue_btn.GetComponent<Button>().interactable = true;
        }
        else if (Answers_txt[btn].text != splitAnswersArray[0])
        {
            print("wrong");
            Answer_btns[btn].GetComponent<RectTransform>().DOAnchorPos(new Vector2(-33f, 17f), 0.25f);
            //if False disable other buttons
            for (int i = 0; i < numOfAns; i++)
            {
                Answer_btns[i].GetComponent<Button>().interactable = false;
            }
            StartCoroutine(HighlightWrong(btn));
        }
    }

    IEnumerator HighlightCorrect(int c)
    {
        yield return new WaitForSeconds(0.3f);
        Answers_txt[c].GetComponentInParent<Image>().color = GreenColor;
    }

    IEnumerator HighlightWrong(int c)
    {
        yield return new WaitForSeconds(0.3f);
        Answers_txt[c].GetComponentInParent<Image>().color = RedColor;
    }

    //=================
    //Completion Checking
    public void CheckGameCompleted()
    {
        // Completion fires only when QIndex is exactly TotalQuestion; the final panel is shown
        // seven seconds later.
        if (QIndex == TotalQuestion)
        {
            StartCoroutine(ExitScene());
        }
    }
    //======
    public void RestartOle()
    {
        // Loads the scene at build index 0 without blocking.
        SceneManager.LoadSceneAsync(0);
    }
    //====================
    //Animations
    public void TweenPanelsOnTrasition()
    {
        // Picks the ground slide by question. For QIndex 0 to 3 the ground moves 1920 units left
        // and then snaps back for the next question. At 4 it plays the final entry instead of
        // snapping back. Beyond 4 it slides to -3664 and ends the scene. The 5.5 s linear slide
        // matches the one in Parallax_Move.
        if (QIndex < 4)
        {
            Snail.GetComponent<Animator>().SetBool("IsMoving", true);
            Q_Container.GetComponent<RectTransform>().DOAnchorPos(new Vector2(-20.15f, 197.9f), 0.75f);
            Answers_Container.GetComponent<RectTransform>().DOAnchorPos(new Vector2(0f, -184.9f), 0.75f).SetDelay(0.15f);
            Continue_btn.GetComponent<RectTransform>().DOAnchorPos(new Vector2(1150f, -459f), 0.75f).SetDelay(0.15f);

            ForGround.GetComponent<RectTransform>().DOAnchorPos(new Vector2(-1920f, 0f), 5.5f).SetEase(Ease.Linear).OnComplete(Reset_Ground_and_UI);
        }
        else if (QIndex == 4)
        {
            Snail.GetComponent<Animator>().SetBool("IsMoving", true);
            Q_Container.GetComponent<RectTransform>().DOAnchorPos(new Vector2(-20.15f, 197.9f), 0.75f);
            Answers_Container.GetComponent<RectTransform>().DOAnchorPos(new Vector2(0f, -184.9f), 0.75f).SetDelay(0.15f);
            Continue_btn.GetComponent<RectTransform>().DOAnchorPos(new Vector2(1150f, -459f), 0.75f).SetDelay(0.15f);

            ForGround.GetComponent<RectTransform>().DOAnchorPos(new Vector2(-1920f, 0f), 5.5f).SetEase(Ease.Linear).OnComplete(Reset_Ground_and_UI_Final);
        }
        else if (QIndex > 4)
        {
            Snail.GetComponent<Animator>().SetBool("IsMoving", true);
            Q_Container.GetComponent<RectTransform>().DOAnchorPos(new Vector2(-20.15f, 197.9f), 0.75f);
            Answers_Container.GetComponent<RectTransform>().DOAnchorPos(new Vector2(0f, -184.9f), 0.75f).SetDelay(0.15f);
            Continue_btn.GetComponent<RectTransform>().DOAnchorPos(new Vector2(1150f, -459f), 0.75f).SetDelay(0.15f);


            ForGround.GetComponent<RectTransform>().DOAnchorPos(new Vector2(-3664f, 0f), 5.5f).SetEase(Ease.Linear).OnComplete(End_Scene);
        }
    }

    void Reset_Ground_and_UI()
    {
        Snail.GetComponent<Animator>().SetBool("IsMoving", false);
        // A zero-length tween jumps the ground straight back to the start, so the scroll can
        // repeat.
        ForGround.GetComponent<RectTransform>().DOAnchorPos(new Vector2(0f, 0f), 0f);
        DropContainer.GetComponent<Animator>().Play("Enter_");
        Q_Container.GetComponent<RectTransform>().DOAnchorPos(new Vector2(-20.15f, -45f), 0.75f);
        Answers_Container.GetComponent<RectTransform>().DOAnchorPos(new Vector2(0f, 0f), 0.75f);
    }

    void Reset_Ground_and_UI_Final()
    {
        Snail.GetComponent<Animator>().SetBool("IsMoving", false);
        DropContainer.GetComponent<Animator>().Play("Enter_Final");
        Q_Container.GetComponent<RectTransform>().DOAnchorPos(new Vector2(-20.15f, -45f), 0.75f);
        Answers_Container.GetComponent<RectTransform>().DOAnchorPos(new Vector2(0f, 0f), 0.75f);

    }

    void End_Scene()
    {
        Snail.GetComponent<RectTransform>().DOAnchorPos(new Vector2(40f, -150f), 3.0f);
        StartCoroutine(DoneBubble());
    }

    public void Enable_Btns()
    {
        // Only the first numOfAns buttons are touched, matching the slots shown for the current
        // question.
        for (int i = 0; i < numOfAns; i++)
        {
            Answer_btns[i].GetComponent<Button>().interactable = true;
        }
    }

    public void Disable_Btns()
    {
        for (int i = 0; i < numOfAns; i++)
        {
            Answer_btns[i].GetComponent<Button>().interactable = false;
        }
    }

    //======
    IEnumerator DoneBubble()
    {
        yield return new WaitForSeconds(1f);
        Bubble_thanks.SetActive(true);
    }
    IEnumerator ExitScene()
    {
        yield return new WaitForSeconds(7f);
        Snail.GetComponent<Canvas>().enabled = false;
        TreeWood_Top.GetComponent<Canvas>().enabled = false;
        CompleteContainer.SetActive(true);
    }

    void Enter_DropContainer()
    {
        DropContainer.GetComponent<Animator>().SetBool("Enter", true);
    }
    private void Awake()
    {
        MyVars = this;

        maxLineWidth = QuestionText.rectTransform.rect.width;
        // After three seconds the question panel slides in over one second and then triggers the
        // drop container's "Enter" animation.
        Q_Container.GetComponent<RectTransform>().DOAnchorPos(new Vector2(-20.15f, -45f), 1f).SetDelay(3f).OnComplete(Enter_DropContainer);
        Answers_Container.GetComponent<RectTransform>().DOAnchorPos(new Vector2(0f, 0f), 0.75f).SetDelay(3f);
    }
}
