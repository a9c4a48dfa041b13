/*
 * Toggles the Greek text of all rows in AddWords' active list together. If any Greek text is
 * visible, all are hidden, and if none is, all are shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowHideAllGreek : MonoBehaviour
{
    float alpha = 255f;

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(ShowHideAllGreekClick);
    }

    void ShowHideAllGreekClick()
    {
        // Defaults to showing, and switches to hiding at the first row whose Greek alpha is above
        // zero.
        alpha = 255f;

        foreach (var obj in AddWords.AddWordsVars.CurrentActiveList)
        {
            if (obj.GetComponent<WordContainer>() != null && obj.GetComponent<WordContainer>().wordGreek.GetComponent<Text>().color.a > 0.0f)
            {
                alpha = 0.0f;
                break;
            }
        }

        foreach (var obj in AddWords.AddWordsVars.CurrentActiveList)
        {
            if (obj.GetComponent<WordContainer>() != null)
            {
                Color tempColor = obj.GetComponent<WordContainer>().wordGreek.GetComponent<Text>().color;
                tempColor.a = alpha;
                obj.GetComponent<WordContainer>().wordGreek.GetComponent<Text>().color = tempColor;
            }
        }
    }
}
