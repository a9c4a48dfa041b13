/*
 * Sets up four tab buttons for a lesson and switches which pair is visible. Start waits until the
 * AddWords static instance exists, then counts the current lesson's "phrase" nodes. With none, tab
 * 3 is made non-interactive; with exactly one, tabs 1 and 3 get a singular "Oral Phrase" label.
 * ActivateWords shows tabs 0 and 3 and hides 1 and 2, and ActivatePhrases does the reverse.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ArrangeTabs : MonoBehaviour
{
    [SerializeField] GameObject[] tabButtons;

    IEnumerator Start()
    {
        // Polls once per frame, so the lesson is never read before AddWords has set its instance.
        while (!AddWords.AddWordsVars)
        {
            yield return null;
        }


        if (AddWords.AddWordsVars.CurrentLesson.SelectNodes("phrase").Count == 0)
        {
            tabButtons[3].GetComponent<Button>().interactable = false;
        }
        else
        {
            if (AddWords.AddWordsVars.CurrentLesson.SelectNodes("phrase").Count == 1)
            {
                tabButtons[1].GetComponentInChildren<TextMeshProUGUI>(true).text = "Oral\nPhrase";
                tabButtons[3].GetComponentInChildren<TextMeshProUGUI>().text = "Oral\nPhrase";
            }
        }
    }

    public void ActivateWords()
    {
        tabButtons[1].SetActive(false);
        tabButtons[2].SetActive(false);

        tabButtons[0].SetActive(true);
        tabButtons[3].SetActive(true);
    }

    public void ActivatePhrases()
    {
        tabButtons[0].SetActive(false);
        tabButtons[3].SetActive(false);

        tabButtons[1].SetActive(true);
        tabButtons[2].SetActive(true);
    }
}
