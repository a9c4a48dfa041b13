/*
 * Runs the rope-cutting multiple-choice round, in which a ball falls into one of two answer boxes
 * and a frog reacts. ConstructQnA replaces the two ropes for question QIndex and skips a rope
 * whose answer is true when saved data already marks that sentence correct. It also switches the
 * cutter through CheckAnswer.MyVars according to the activity object's state. CheckAnswer calls
 * Correct_Actions or Wrong_Actions with the chosen box index, and these play the frog animations
 * while toggling frog colliders around them. A scissor hint controls when RopeCutter becomes
 * enabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using BezierSolution;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using Vector2 = UnityEngine.Vector2;

public class GameManager_Rope : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; CheckAnswer calls this manager through it.
    /// </summary>
    public static GameManager_Rope MyVars;

    Color GreenColor = new Color32(0x15, 0x7A, 0x00, 0xFF);
    Color RedColor = new Color32(0xC0, 0x00, 0x00, 0xFF);
    Color NormalColor = new Color32(0xFF, 0xFF, 0xFF, 0xFF);

    public GameObject[] RopesPrefab;
    public GameObject[] BoxPrefab;
    public GameObject Pos0;
    public GameObject Pos1;
    public Transform[] Position;
    public GameObject MyScore;
    
    private GameObject Rope_0; 
    private GameObject Rope_1;
    
    public GameObject switchPanel;

    public int numOfAns;
    public int TotalQuestion = 5;
    /// <summary>
    /// Starts at -1 and is set by ConstructQnA; CheckAnswer reads it to pick the answer list of the
    /// current activity object.
    /// </summary>
    public int QIndex = -1;
    public Text QNumber;
    public Text[] Answers_txt;
    public List<Text> AnswersTextList = new List<Text>();
    private Text placeAnswer;

    public float maxLineWidth;

    public GameObject[] Answer_btns;

    public string[] splitAnswersArray;

    public string[] QuestionArray = new string[5];
    public string[] AnswersArray = new string[5];
    public string[] wordArray = new string[5];

    public GameObject[] Frog;
    public GameObject CompleteContainer;


    public GameObject Check_img;

    public Sprite Correct_img;
    public Sprite Wrong_img;
 


    public GameObject Congatulations;
    public GameObject Restart_btn;


    public GameObject RopeCut;
    public GameObject[] Scissor;
    public GameObject Mask;
    public GameObject ParticleCrash;

    IEnumerator StopScissorCoroutine()
    {
        // The cursor is hidden while the scissor hint plays for 2 seconds per image, and cutting
        // is enabled only when it ends.
        Cursor.visible = false;
        yield return new WaitForSeconds(2);
        Scissor[0].SetActive(false);
        Scissor[1].SetActive(true);
        yield return new WaitForSeconds(2);
        Scissor[1].SetActive(false);
        RopeCut.GetComponent<RopeCutter>().enabled = true;
        Cursor.visible = true;
        Mask.SetActive(false);
    }

    public void StopScissors()
    {
        StartCoroutine(StopScissorCoroutine());
    }

    /// <summary>
    /// Skips the hint: hides the mask and both scissor images and enables cutting at once, leaving
    /// cursor visibility unchanged.
    /// </summary>
    public void CloseAllTipInfos()
    {
        Mask.SetActive(false);
        Scissor[0].SetActive(false);
        Scissor[1].SetActive(false);
        RopeCut.GetComponent<RopeCutter>().enabled = true;
    }

    private void Awake()
    {
        MyVars = this;
    }

    public void Start()
    {
        ConstructQnA(0);
    }

    public void ConstructQnA(int index)
    {
        // Old ropes are destroyed before new ones are made, so each position holds at most one
        // rope from this manager.
        if(Rope_0 != null) Destroy(Rope_0);
        if(Rope_1 != null) Destroy(Rope_1);
        
        QIndex = index;
        Positioning_the_ropes();
    }

    void Positioning_the_ropes()
    {
        // A rope spawns unless saved sentences exist, its answer is true and the saved sentence is
        // marked correct. For example, with a saved correct sentence whose answer 0 is true, only
        // rope 1 is spawned.
        if(GetComponentInParent<MChoiceFrog>().Save.sentences.Count == 0 || 
           !GetComponentInParent<MChoiceFrog>().ActivityObjects[QIndex].GetComponentInChildren<McPanelFrog>().answersTextList[0].IsTrue || 
           !GetComponentInParent<MChoiceFrog>().Save.sentences[QIndex].isCorrect)
            Rope_0 = Instantiate(RopesPrefab[0], Position[0]);
        
        if(GetComponentInParent<MChoiceFrog>().Save.sentences.Count == 0 || 
           !GetComponentInParent<MChoiceFrog>().ActivityObjects[QIndex].GetComponentInChildren<McPanelFrog>().answersTextList[1].IsTrue ||
           !GetComponentInParent<MChoiceFrog>().Save.sentences[QIndex].isCorrect)
            Rope_1 = Instantiate(RopesPrefab[1], Position[1]);
        
        // The cutter stays off only when the activity object's McPanel state is Correct; in any
        // other state it is switched on.
        if (GetComponentInParent<MChoiceFrog>().ActivityObjects[QIndex].GetComponent<McPanel>().state == ActivityObjectState.Correct)
        {
            CheckAnswer.MyVars.RopeCutter.SetActive(false);
        }
        else CheckAnswer.MyVars.RopeCutter.SetActive(true);
    }

    public void Correct_Actions(int selectedAnswerID)
    {
        for (int i = 0; i < AnswersTextList.Count; i++)
        {
            // Each answer text gets the matching piece of splitAnswersArray[0] split on " ... ".
            // For example, "a ... b" puts a in AnswersTextList[0] and b in AnswersTextList[1].
            AnswersTextList[i].text = splitAnswersArray[0].Split(new[] {" ... "}, StringSplitOptions.None)[i];
        }
        
        // The frog's circle collider is off while it feeds and comes back 1.75 s later, which is
        // 0.25 s plus 1.5 s.
        Frog[selectedAnswerID].GetComponentInChildren<CircleCollider2D>().enabled = false;
        Frog[selectedAnswerID].GetComponent<Animator>().SetBool("feeding", true);
        StartCoroutine(ANIM_Delay());
        
        IEnumerator ANIM_Delay()
        {
            yield return new WaitForSeconds(0.25f);
            // Unlike the wrong path, this mark is left visible; CheckGameCompleted hides it at the
            // end.
            Check_img.SetActive(true);
            Check_img.GetComponent<Image>().sprite = Correct_img;
            yield return new WaitForSeconds(1.5f);
            Frog[selectedAnswerID].GetComponent<Animator>().SetBool("feeding", false);
            Frog[selectedAnswerID].GetComponentInChildren<CircleCollider2D>().enabled = true;
        }
    }

    public void Wrong_Actions(int selectedAnswerID)
    {
        Check_img.SetActive(true);
        Check_img.GetComponent<Image>().sprite = Wrong_img;
        // A wrong answer disables the polygon collider instead and shows the frog's first
        // grandchild. The headcrash flag is cleared after 0.5 s, and everything else is restored
        // after 1.5 s.
        Frog[selectedAnswerID].GetComponentInChildren<PolygonCollider2D>().enabled = false;
        Frog[selectedAnswerID].GetComponent<Animator>().SetBool("headcrash", true);
        Frog[selectedAnswerID].transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
        StartCoroutine(ANIM_Delay());

        IEnumerator ANIM_Delay()
        {
            yield return new WaitForSeconds(0.5f);
            Frog[selectedAnswerID].GetComponent<Animator>().SetBool("headcrash", false);
            yield return new WaitForSeconds(1f);
            Check_img.SetActive(false);
            Frog[selectedAnswerID].transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
            Frog[selectedAnswerID].GetComponentInChildren<PolygonCollider2D>().enabled = true;
        }
    }

    public void CheckGameCompleted()
    {
        // QIndex must have moved past the last question; with TotalQuestion at 5, the panel opens
        // once QIndex reaches 5.
        if (QIndex >= TotalQuestion)
        {
            Check_img.SetActive(false);
            CompleteContainer.GetComponent<CanvasGroup>().DOFade(1, 1);
            CompleteContainer.GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
    }

    public void Destroy_Ropes()
    {
        // Expects Pos0 and Pos1 each to have a child at index 0.
        GameObject destroy_rope_0 = Pos0.transform.GetChild(0).gameObject;
        GameObject destroy_rope_1 = Pos1.transform.GetChild(0).gameObject;

        Destroy(destroy_rope_0);
        Destroy(destroy_rope_1);
    }

    public void RestartOle()
    {
        SceneManager.LoadSceneAsync(0);
    }
}
