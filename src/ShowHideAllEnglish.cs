/*
 * Toggles the English text of all rows in AddWords' active list as a group. If any row's English
 * is visible, all are hidden; otherwise all are shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowHideAllEnglish : MonoBehaviour
{
    public GameObject WordsContainer;
    float alpha = 255f;

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(ShowHideAllEnglishClick);
    }

    void ShowHideAllEnglishClick()
    {
        // The first pass picks the target: alpha stays 255 only when no row has visible English.
        // Rows without a WordContainer are skipped in both passes.
        alpha = 255f;

        foreach (var obj in AddWords.AddWordsVars.CurrentActiveList)
        {
            if (obj.GetComponent<WordContainer>() != null && obj.GetComponent<WordContainer>().wordEnglish.GetComponent<Text>().color.a > 0.0f)
            {
                alpha = 0.0f;
                break;
            }
        }

        foreach (var obj in AddWords.AddWordsVars.CurrentActiveList)
        {
            if (obj.GetComponent<WordContainer>() != null)
            {
                Color tempColor = obj.GetComponent<WordContainer>().wordEnglish.GetComponent<Text>().color;
                tempColor.a = alpha;
                obj.GetComponent<WordContainer>().wordEnglish.GetComponent<Text>().color = tempColor;
            }
        }
    }
}
