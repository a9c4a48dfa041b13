/*
 * Colours this object's child Image green when its child Text equals element 0 of
 * GameManager_Pyramid.MyVars.splitAnswersArray, which is taken as the correct answer, and red
 * otherwise, recording the outcome in CorrectAnswer.
 */
using UnityEngine;
using UnityEngine.UI;

public class Check_Answer : MonoBehaviour
{
    public static Check_Answer MyVars;

    public bool CorrectAnswer;

    private Color GreenColor = new Color32(21, 122, 0, 255);
    private Color RedColor = new Color32(192, 0, 0, 255);
    private Color NormalColor = new Color32(0, 0, 0, 255);

    public void CheckAnswer_()
    {
        if (gameObject.GetComponentInChildren<Text>().text == GameManager_Pyramid.MyVars.splitAnswersArray[0].ToString())
        {
            CorrectAnswer = true;
            DoCorrect();   
        }
        else
        {
            CorrectAnswer = false;
            DoWrong();
        }
    }

    private void DoCorrect()
    {
        gameObject.GetComponentInChildren<Image>().color = GreenColor;
    }

    private void DoWrong()
    {
        gameObject.GetComponentInChildren<Image>().color = RedColor;
    }

    private void Awake()
    {
        // With several instances, the static reference points at whichever woke last.
        MyVars = this;
    }
}
