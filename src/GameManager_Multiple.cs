/*
 * Runs a five-question fill-in-the-blank quiz. Each question string marks blanks with underscores.
 * Each answer string holds options separated by '#', with the first option correct and the fills
 * for several blanks joined by " ... ". On each step, ConstructQnA clears the previous overlays,
 * splits the options, widens the blanks (CreateSubArrays) and lays Text overlays over them
 * (AdjustQuestion). It then deals the shuffled options onto the buttons. CheckAnswer fills the
 * overlays on a right answer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;
using DG.Tweening;
using DG;


public class GameManager_Multiple : MonoBehaviour
{
    public static GameManager_Multiple MyVars;

    /// <summary>
    /// ConstructQnA increments this before indexing QuestionArray and AnswersArray, so its starting
    /// value must be one less than the first question to show.
    /// </summary>
    public int QIndex;

    public GameObject MyScore;
    public int numOfAns;

    public int TotalQuestion = 5;

    public Text QuestionText;
    public Text QNumber;
    public Text[] Answers_txt;

    private Text placeAnswer;

    /// <summary>
    /// Overlay Text objects for the current question's blanks, in reading order. Entry i receives
    /// the i-th " ... " part of the correct option.
    /// </summary>
    public List<Text> AnswersTextList = new List<Text>();

    public float maxLineWidth;

    public GameObject[] Slot_Answers;
    public GameObject[] Answer_btns;

    public string[] QuestionArray = new string[5];
    public string[] AnswersArray = new string[5];

    public string[] wordArray = new string[5];

    /// <summary>
    /// Element 0 is the option CheckAnswer treats as correct. The order on the buttons comes from
    /// the shuffle in ConstructQnA.
    /// </summary>
    public string[] splitAnswersArray;

    public GameObject Continue_btn;
    public GameObject CompleteContainer;
    public GameObject Check_img;
    public Sprite Correct_img;
    public Sprite Wrong_img;

    private Color GreenColor = new Color32(21, 122, 0, 255);
    private Color RedColor = new Color32(192, 0, 0, 255);
    private Color NormalColor = new Color32(255, 255, 255, 255);
    // Start is called before the first frame update
    void Start()
    {
       
        ConstructQnA();
    }

    /// <summary>
    /// Turns each blank word into underscores wide enough for the widest fill any option gives that
    /// blank, plus 20 units. For the n-th blank, every option is split on " ... " and its n-th part
    /// is measured, so each option needs at least as many parts as the question has blanks.
    /// </summary>
    private void CreateSubArrays()
    {
        TextGenerator textGen = new TextGenerator();
        TextGenerationSettings generationSettings = QuestionText.GetGenerationSettings(QuestionText.rectTransform.rect.size);
        wordArray = QuestionArray[QIndex].Split(' ');
        print("wordArray" + wordArray.Length);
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
                // A last character that is not an underscore, such as a comma after the blank, is
                // kept and re-appended after the widened run.
                if (wordArray[i][wordArray[i].Length - 1] != '_')
                {
                    characterAdd = wordArray[i][wordArray[i].Length - 1].ToString();

                }
                // Grows from three underscores one at a time. For example, if the widest fill
                // measures 80, underscores are added until the run measures at least 100.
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
    /// Rebuilds QuestionText from wordArray and places an overlay over each blank. It estimates
    /// each blank's position by tracking the running x offset and line count while measuring each
    /// word on a hidden clone.
    /// </summary>
    private void AdjustQuestion()
    {
        QuestionText.text = "";
        int index = 0;
        float lineWidth = 0;
        int lineCount = 0;

        // The inactive clone shares QuestionText's font settings. It is used only to measure
        // widths and line height.
        Text calcText = Instantiate(QuestionText, QuestionText.transform.parent);

        calcText.gameObject.SetActive(false);
        for (int i = 0; i < wordArray.Length; i++)
        {
            calcText.text = wordArray[i];
            if (wordArray[i].Contains("\n") || lineWidth + calcText.preferredWidth > maxLineWidth)
            {
                lineWidth = 0;
                // A word containing k line breaks advances k lines, and an overflow advances one.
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
                // For example, with lineCount 2 and a line height of 30, the overlay sits 60 units
                // below QuestionText at the current x offset.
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

                // The overlay is sized to the underscores, without any trailing character, and
                // then emptied so that only the fill shows later.
                placeAnswer.GetComponent<RectTransform>().sizeDelta = new Vector2(placeAnswer.preferredWidth, placeAnswer.preferredHeight);
                placeAnswer.text = "";
                placeAnswer.color = new Color32(255, 100, 00, 255);
                AnswersTextList.Add(placeAnswer);
                index++;
            }
            // Only the text after the word's last line break adds to the current line's width.
            calcText.text = wordArray[i].Substring(wordArray[i].LastIndexOf('\n') + 1) + " ";
            lineWidth += calcText.preferredWidth;

        }

        Destroy(calcText.gameObject);

    }

    #region ConstructQandA
    public void ConstructQnA()
    {
        QIndex++;
        Check_img.SetActive(false);

        for (int i = 0; i < 5; i++)
        {
            Answer_btns[i].GetComponentInChildren<Image>(true).color = NormalColor;
            Answer_btns[i].GetComponent<Button>().interactable = true;
            Continue_btn.GetComponent<Button>().interactable = false;
        }
        Check_img.SetActive(false);

        // Overlays from the previous question are destroyed before new ones are built.
        for (int i = 0; i < AnswersTextList.Count; i++)
        {
            Destroy(AnswersTextList[i].gameObject);
        }
        AnswersTextList.Clear();


        // Once QIndex reaches TotalQuestion, no question is built and the completion panel is
        // shown instead.
        if (QIndex < TotalQuestion)
        {
            QNumber.text = (QIndex + 1).ToString() + ".";

            for (int i = 0; i < 5; i++)
            {
                Answer_btns[i].SetActive(false);
            }

            splitAnswersArray = AnswersArray[QIndex].Split('#');
            numOfAns = splitAnswersArray.Length;
            CreateSubArrays();
            AdjustQuestion();


            // Draws indices without replacement to get a random order of the options. For example,
            // with three options the draws 2, 0, 1 put the correct option on the second button.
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

            // Only the first numOfAns buttons are shown; the rest stay hidden.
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
    /// Compares button k's text with option 0. A match fills every overlay, turns the button green,
    /// locks the buttons, updates the score and enables Continue. A mismatch turns it red and locks
    /// the buttons for 1.5 seconds.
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
            Answers_txt[k].GetComponentInParent<Image>().color = GreenColor;
            for (int i = 0; i < numOfAns; i++)
            {
                Answer_btns[i].GetComponent<Button>().interactable = false;
            }

            // The score denominator is fixed at 5; for example, QIndex 2 shows "3/5".
            MyScore.GetComponent<Text>().text = (QIndex + 1) + "/5";
            Continue_btn.GetComponent<Button>().interactable = true;
        }

        if (Answers_txt[k].text != splitAnswersArray[0])
        {
            print("wrong");
            Answers_txt[k].GetComponentInParent<Image>().color = RedColor;
            for (int i = 0; i < numOfAns; i++)
            {
                Answer_btns[i].GetComponent<Button>().interactable = false;
            }
            StartCoroutine(Enable_Btns());
        }
    }

    /// <summary>
    /// Re-enables the shown buttons after the wrong-answer pause.
    /// </summary>
    IEnumerator Enable_Btns()
    {

        yield return new WaitForSeconds(1.5f);
        for (int i = 0; i < numOfAns; i++)
        {
            Answer_btns[i].GetComponent<Button>().interactable = true;

        }
    }
    #endregion

    #region ContinueButton
    /// <summary>
    /// Called from ConstructQnA once QIndex has passed the last question.
    /// </summary>
    public void CheckGameCompleted()
    {
        // True on the Continue after the last question.
        if (QIndex >= TotalQuestion)
        {
            CompleteContainer.SetActive(true);
        }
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

        // Read in Awake, before Start calls ConstructQnA, so AdjustQuestion has a wrap width on
        // the first question.
        maxLineWidth = QuestionText.rectTransform.rect.width;

    }
}
