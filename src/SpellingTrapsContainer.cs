/*
 * Holds the UI of one spelling-trap exercise: answer fields, play, check and try-again buttons,
 * the word texts and the result marks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpellingTrapsContainer : MonoBehaviour
{
    public List<Text> answersList = new List<Text>();
    public Button playBtn;
    public Text Word;
    public Text WordGreek;
    public Image correct;
    public Image wrong;
    public Button checkBtn;
    public Button tryAgainBtn;

    public void ActivateFirstBlankInputField()
    {
        StartCoroutine(Activate());
    }

    /// <summary>
    /// Waits for the end of the frame, then selects the first answer whose InputField is empty. If
    /// every answer is filled, nothing is selected and a debug line is logged; an empty list does
    /// neither.
    /// </summary>
    IEnumerator Activate()
    {
        yield return new WaitForEndOfFrame();
        int i;
        for (i = 0; i < answersList.Count; i++)
        {
            if (answersList[i].GetComponent<InputField>().text == "")
            {
                answersList[i].GetComponent<InputField>().Select();
                break;
            }

        }
        if (i == answersList.Count && i != 0)
        {
            Debug.Log("kanena");
        }
    }
}
