/*
 * Handles edits to one answer field of a spelling-trap exercise. The field's position in
 * answersList selects an entry of the current word's spellingTrapIndexes. That entry names the
 * letter to check against. The input is lowered when that letter is lower case, and the check
 * button is enabled only while no answer is empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OnValueChange : MonoBehaviour
{
    SpellingTrapsContainer currentSpellingTrapContainer;
    int currentTextIndex;
    int indexToExaminate;

    /// <summary>
    /// Starts enabled and disables on any empty answer, so an empty answersList leaves it enabled.
    /// </summary>
    void SetCheckBtnState()
    {
        currentSpellingTrapContainer.checkBtn.interactable = true;
        foreach (Text answerText in currentSpellingTrapContainer.answersList)
        {
            if (answerText.GetComponent<InputField>().text == "")
            {
                currentSpellingTrapContainer.checkBtn.interactable = false;
            }
        }
    }

    public void ValueChange()
    {
        currentSpellingTrapContainer = transform.parent.parent.GetComponent<SpellingTrapsContainer>();
        currentTextIndex = currentSpellingTrapContainer.answersList.IndexOf(GetComponent<Text>());

        WordContainer currentWord = AddWords.AddWordsVars.SpellingTraps[SpellingTrapsScript.Instance.currentShowingSpellingTrapWordNumber].GetComponent<WordContainer>();
        // Entries are 1-based letter positions: "3" examines character index 2 of wordEnglish.
        indexToExaminate = int.Parse(currentWord.spellingTrapIndexes[currentTextIndex]) - 1;

        // A letter whose upper-case form differs from itself counts as lower case. Upper-case
        // letters and non-letters leave the input as typed.
        if (currentWord.wordEnglish.text[indexToExaminate].ToString().ToUpper() != currentWord.wordEnglish.text[indexToExaminate].ToString())
        {
            GetComponent<InputField>().text = GetComponent<InputField>().text.ToLower();
        }

        SetCheckBtnState();
    }

    /// <summary>
    /// After the frame ends, moves the caret of the first focused answer to its end without
    /// selecting text.
    /// </summary>
    IEnumerator DeselectText()
    {
        yield return new WaitForEndOfFrame();

        for (int i = 0; i < currentSpellingTrapContainer.answersList.Count; i++)
        {
            if (currentSpellingTrapContainer.answersList[i].GetComponent<InputField>().isFocused)
            {
                currentSpellingTrapContainer.answersList[i].GetComponent<InputField>().MoveTextEnd(false);
                break;
            }
        }
    }
}
