/*
 * Extends the multiple choice activity for the rope scene. It builds question set 0 on start and
 * on restart, and it reshuffles the answers of the selected panel. Once a pressed answer is true,
 * it deactivates the rope cutter.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using lib;

public class MChoiceFrog : MChoice
{
    private GameObject ropeCutter;


    void Awake()
    {

        // Expects a RopeCutter to be in the scene at Awake.
        ropeCutter = FindObjectOfType<RopeCutter>().gameObject;
    }

    public override void Start()
    {
        base.Start();
        GameManager_Rope.MyVars.ConstructQnA(0);
    }

    public override void Shuffle()
    {
        foreach (var obj in ActivityObjects)
        {
            if (obj.GetComponent<McPanel>().state == ActivityObjectState.Selected)
            {
                var checkList = new List<int>();
                var tempList = new List<Answer>();
                foreach (Transform child in obj.transform)
                {
                    if (child.GetComponent<Answer>())
                        tempList.Add(child.GetComponent<Answer>());
                }

                // The answer objects stay in place. Their texts and IsTrue flags are swapped
                // together, so each flag follows its text.
                for (int k = 0; k < tempList.Count; k++)
                    checkList.Add(k);
                checkList.Shuffle();
                // Walking down from the last index, each position trades content with the shuffled
                // index stored there, and that entry is then removed.
                for (int ind = checkList.Count - 1; ind >= 0; ind--)
                {
                    var tampStr = tempList[ind].GetComponentInChildren<TextMeshProUGUI>().text;
                    var tampBool = tempList[ind].IsTrue;

                    tempList[ind].GetComponentInChildren<TextMeshProUGUI>().text =
                    tempList[checkList[ind]].GetComponentInChildren<TextMeshProUGUI>().text;
                    tempList[ind].IsTrue = tempList[checkList[ind]].IsTrue;

                    tempList[checkList[ind]].GetComponentInChildren<TextMeshProUGUI>().text = tampStr;
                    tempList[checkList[ind]].IsTrue = tampBool;

                    checkList.RemoveAt(ind);
                }
            }
        }
    }

    public override void CheckIfCorrect(GameObject mc)
    {

        // A panel already answered correctly is not checked again.
        if (mc.GetComponent<McPanel>().state == ActivityObjectState.Correct) return;
        base.CheckIfCorrect(mc);

        foreach (Transform child in mc.transform)
        {
            if (child.GetComponent<Answer>() && child.GetComponent<Answer>().IsPressed)
            {
                if (child.GetComponent<Answer>().IsTrue)
                {
                    // A deactivated cutter no longer runs its Update, so no more links can be cut.
                    ropeCutter.SetActive(false);

                }
            }

        }




    }

    public override void OnRestart(RestartEvent e)
    {
        base.OnRestart(e);
        GameManager_Rope.MyVars.ConstructQnA(0);


    }







    public override void OnDisable()
    {
        base.OnDisable();
        Cursor.visible = true;
    }



}
