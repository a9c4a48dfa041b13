/*
 * Marks one answer button right or wrong by comparing its child Text with element 0 of
 * GameManager_Multiple's split answers. It records the result in CorrectAnswer and tints the
 * button's child Image green or red.
 */
using UnityEngine;
using UnityEngine.UI;

public class Answer_Multiple : MonoBehaviour
{
    public static Answer_Multiple MyVars;

    public bool CorrectAnswer;

    private Color GreenColor = new Color32(21, 122, 0, 255);
    private Color RedColor = new Color32(192, 0, 0, 255);
    private Color NormalColor = new Color32(0, 0, 0, 255);
    public void CheckAnswer_()
    {
        if (gameObject.GetComponentInChildren<Text>().text == GameManager_Multiple.MyVars.splitAnswersArray[0].ToString())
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

    void Awake()
    {
        // MyVars points at whichever instance woke last.
        MyVars = this;
    }

}
