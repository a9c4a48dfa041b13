/*
 * Turns a click into a lesson filter on the word list, keyed by this object's name, then closes
 * the holding panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChooseLesson : MonoBehaviour
{
    void Start()
    {
        this.GetComponent<Button>().onClick.AddListener(OnChooseLessonClick);
    }

    void OnChooseLessonClick()
    {
        AddWordsWordList.AddWordsWordListVars.ShowCurrentLessonWords(this.name);
        this.transform.parent.gameObject.SetActive(false);
    }
}
