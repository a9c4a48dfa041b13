/*
 * Each time the panel is enabled it adds one button per letter, A–Z or capital Greek depending on
 * the list's EnglishToGreek flag. Each button is named and labelled with its letter. On disable it
 * destroys only the children that carry a ChooseLetterButton component, so the next enable starts
 * fresh.
 */
using UnityEngine;

public class ChooseLetterPanel : MonoBehaviour
{

    public GameObject ChooseLetterButton;

    void OnEnable()
    {
        if (AddWordsWordList.AddWordsWordListVars.EnglishToGreek)
        {
            for (char c = 'A'; c <= 'Z'; c++)
            {
                GameObject letter = Instantiate(ChooseLetterButton, transform);
                letter.GetComponentInChildren<TMPro.TextMeshProUGUI>().text = c.ToString();
                letter.name = c.ToString();
            }
        }
        else
        {
            // The range α..ω holds 25 code points, including final sigma ς. Skipping ς leaves 24
            // Greek buttons.
            for (char c = 'α'; c <= 'ω'; c++)
            {
                if (c != 'ς')
                {
                    GameObject letter = Instantiate(ChooseLetterButton, transform);
                    letter.GetComponentInChildren<TMPro.TextMeshProUGUI>().text = char.ToUpper(c).ToString();
                    letter.name = c.ToString().ToUpper();
                }
            }

        }
    }

    void OnDisable()
    {
        foreach (Transform t in transform)
        {
            if (t.GetComponent<ChooseLetterButton>())
            {
                Destroy(t.gameObject);
            }
        }
    }
}
