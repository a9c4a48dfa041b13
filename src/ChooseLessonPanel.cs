using TMPro;
using UnityEngine;

public class ChooseLessonPanel : MonoBehaviour
{
    public GameObject ChooseLessonButton; //Create a new Lesson Button
    /// <summary>
    /// The button count is fixed here and does not follow how many lessons the vocabulary file
    /// holds.
    /// </summary>
    private int lessonsAmount = 36;

    //Create as many buttons as they are the lessons - we have 36 lessons
    void Start()
    {
        for (int i = 0; i < lessonsAmount; i++)
        {
            GameObject lessonButton = Instantiate(ChooseLessonButton, transform);
            lessonButton.GetComponentInChildren<TextMeshProUGUI>().text = (i+1)+"";
            // The "L" prefix makes the button name equal the lesson key that ChooseLesson passes
            // on.
            lessonButton.name = "L" + (i+1);
        }
    }
}
