/*
 * Turns a ball hitting one of two answer boxes into an answer choice for the rope game. When an
 * object tagged Ball enters the trigger, it disables the rope cutter and picks answer 0 or 1 from
 * the parent box's name. It then clears earlier answer marks through the event manager, marks the
 * chosen answer as pressed and dispatches it, and passes the result to GameManager_Rope. Sprites
 * under the ball's parent fade out in both cases, but only a wrong answer turns the cutter back on
 * after a delay.
 */
using System.Collections;
using DG.Tweening;
using lib;
using UnityEngine;
using UnityEngine.UI;


public class CheckAnswer : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; GameManager_Rope reaches RopeCutter through this reference.
    /// </summary>
    public static CheckAnswer MyVars;
    public Button Continue;
    private SpriteRenderer[] Links;
    public GameObject RopeCutter;

    ClearAnswerEvent clearAnswerEvent = new ClearAnswerEvent();

    Color GreenColor = new Color32(0x15, 0x7A, 0x00, 0xFF);
    Color RedColor = new Color32(0xC0, 0x00, 0x00, 0xFF);
    Color NormalColor = new Color32(0xFF, 0xFF, 0xFF, 0xFF);

    private int selectedAnswerID;
    Answer givenAnswer;

    private void Awake()
    {
        MyVars = this;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Ball")
        {
            RopeCutter.SetActive(false);
            // Only the parent's name chooses the answer; any other name leaves givenAnswer and
            // selectedAnswerID as they were.
            if (transform.parent.name == "Box_0")
            {
                givenAnswer = GetComponentInParent<MChoiceFrog>().ActivityObjects[GameManager_Rope.MyVars.QIndex]
                    .GetComponent<McPanelFrog>().answersTextList[0];
                selectedAnswerID = 0;
            }
            else if (transform.parent.name == "Box_1")
            {
                givenAnswer = GetComponentInParent<MChoiceFrog>().ActivityObjects[GameManager_Rope.MyVars.QIndex]
                    .GetComponent<McPanelFrog>().answersTextList[1];
                selectedAnswerID = 1;
            }

            // The clear event is dispatched before the new answer is marked and dispatched, so
            // earlier marks are reset first.
            EventManager.Instance.Dispatch(clearAnswerEvent);

            givenAnswer.IsPressed = true;
            
            EventManager.Instance.Dispatch(new AnswerClickEvent {item = givenAnswer.gameObject});

            if (givenAnswer.IsTrue)
            {
                GameManager_Rope.MyVars.Correct_Actions(selectedAnswerID);
               
                print("Correct");
               
                // Fades every SpriteRenderer under the ball's parent, the ball's own included,
                // over 0.5 s after a 0.15 s delay; the wrong branch uses a slower 1 s fade after
                // 0.5 s.
                Links = other.transform.parent.gameObject.GetComponentsInChildren<SpriteRenderer>();
                for (int i = 0; i < Links.Length; i++)
                {
                    Links[i].DOFade(0, 0.5f).SetDelay(0.15f);
                }
            }
            else
            {
                GameManager_Rope.MyVars.Wrong_Actions(selectedAnswerID);
                print("Wrong");
                Links = other.transform.parent.gameObject.GetComponentsInChildren<SpriteRenderer>();
                for (int i = 0; i < Links.Length; i++)
                {
                    Links[i].DOFade(0, 1).SetDelay(0.5f);
                }

                StartCoroutine(CutterDelay());
            }
        }
        // Re-enables cutting 1.25 s after a wrong answer, while the 1 s fade that began at 0.5 s
        // is still running until 1.5 s.
        IEnumerator CutterDelay()
        {
            yield return new WaitForSeconds(1.25f);
            RopeCutter.SetActive(true);
        }
    }
}
