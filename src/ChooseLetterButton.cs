/*
 * Turns a click into a first-letter filter using the first character of this object's name, then
 * closes the holding panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChooseLetterButton : MonoBehaviour
{
    void Start()
    {
        this.GetComponent<Button>().onClick.AddListener(OnChooseLetterClick);
    }

    void OnChooseLetterClick()
    {
        AddWordsWordList.AddWordsWordListVars.ShowWordsStartingFrom(this.name[0]);
        this.transform.parent.gameObject.SetActive(false);
    }
}
