/*
 * Receives a dropped draggable and checks its label text against the first entry of the game
 * manager's split answer array. On a match it marks the item green, updates the score, fills the
 * answer texts and locks all answer buttons and this drop zone. A delayed coroutine then animates
 * the drop container and brings in the continue button. On a mismatch it marks the item red and
 * locks input, and after one second a second coroutine sends the item back to its first parent and
 * unlocks everything.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class Drop_ans : MonoBehaviour,IDropHandler
{
    public static Drop_ans MyVars;

    public GameObject Check_img;

    public Draggable_ans.Name typeOfItem;
    private Color GreenColor = new Color32(21, 122, 0, 255);
    private Color RedColor = new Color32(192, 0, 0, 255);
    private Color NormalColor = new Color32(255, 255, 255, 255);

    public void OnDrop(PointerEventData eventData)
    {
        Draggable_ans dragged = eventData.pointerDrag.GetComponent<Draggable_ans>();
        
        if (dragged != null)
        {
            print(GameManager_DD_M.MyVars.splitAnswersArray[0]);
            // The comparison uses the static draggedItem, which the dragged object's OnBeginDrag
            // set to itself, not the local dragged reference.
            if (Draggable_ans.draggedItem.GetComponentInChildren<Text>().text == GameManager_DD_M.MyVars.splitAnswersArray[0])
            {
                // Unity's event system delivers OnDrop before OnEndDrag, so changing StartParent
                // here makes the item's OnEndDrag reparent it into this drop zone.
                dragged.StartParent = this.transform;
                GameManager_DD_M.MyVars.MyScore.GetComponent<Text>().text = (GameManager_DD_M.MyVars.QIndex + 1) + "/5";
                GameManager_DD_M.MyVars.CheckGameCompleted();

                Draggable_ans.draggedItem.GetComponent<CanvasGroup>().blocksRaycasts = false;

                for (int i = 0; i < GameManager_DD_M.MyVars.AnswersTextList.Count; i++)
                {
                    // The answer is split on " ... " and part i goes to text i; for example "a ...
                    // b" fills two texts with "a" and "b", so the list must not be longer than the
                    // number of parts.
                    GameManager_DD_M.MyVars.AnswersTextList[i].text = GameManager_DD_M.MyVars.splitAnswersArray[0].Split(new string[] { " ... " }, System.StringSplitOptions.None)[i];
                }
                Draggable_ans.draggedItem.GetComponent<Image>().color = GreenColor;
                GameManager_DD_M.MyVars.Check_img.SetActive(true);
                GameManager_DD_M.MyVars.Check_img.GetComponent<Image>().sprite = GameManager_DD_M.MyVars.Correct_img;
                Draggable_ans.draggedItem.GetComponent<Draggable_ans>().IsCorrect = true;

                // Exactly five answer buttons are locked, so Answer_btns needs at least five
                // entries.
                for (int i = 0; i < 5; i++)
                {
                    GameManager_DD_M.MyVars.Answer_btns[i].GetComponent<CanvasGroup>().blocksRaycasts = false;
                }
                GetComponent<CanvasGroup>().blocksRaycasts = false;


                StartCoroutine(CorrectDelay());
            }
            else if (Draggable_ans.draggedItem.GetComponentInChildren<Text>().text != GameManager_DD_M.MyVars.splitAnswersArray[0])
            {
                // A wrong item is also parked in this slot by OnEndDrag, and WrongDelay moves it
                // back after the pause.
                dragged.StartParent = this.transform;
                Check_img.SetActive(true);
                Draggable_ans.draggedItem.GetComponent<Button>().interactable = false;
                Draggable_ans.draggedItem.GetComponent<Image>().color = RedColor;
                GameManager_DD_M.MyVars.Check_img.SetActive(true);
                GameManager_DD_M.MyVars.Check_img.GetComponent<Image>().sprite = GameManager_DD_M.MyVars.Wrong_img;
                GameManager_DD_M.MyVars.Disable_Btns();
                GetComponent<CanvasGroup>().blocksRaycasts = false;
                for (int i = 0; i < 5; i++)
                {
                    GameManager_DD_M.MyVars.Answer_btns[i].GetComponent<CanvasGroup>().blocksRaycasts = false;
                }
                StartCoroutine(WrongDelay(dragged));


            }

        }

    }
    IEnumerator CorrectDelay()
    {
        // For question indexes 0 to 3 the container plays "move_bot", for index 4 it plays
        // "move_bot_Final", and for any other value no animation plays before the continue button
        // appears.
        if (GameManager_DD_M.MyVars.QIndex < 4)
        {
            yield return new WaitForSeconds(0.25f);
            GameManager_DD_M.MyVars.DropContainer.GetComponent<Animator>().Play("move_bot");
        }
        else if(GameManager_DD_M.MyVars.QIndex == 4)
        {
            yield return new WaitForSeconds(0.25f);
            GameManager_DD_M.MyVars.DropContainer.GetComponent<Animator>().Play("move_bot_Final");
        }
        // The continue button becomes clickable about one second after a correct drop, then slides
        // in over 0.75 s after a 0.15 s delay.
        yield return new WaitForSeconds(0.75f);
        GameManager_DD_M.MyVars.Continue_btn.GetComponent<Button>().interactable = true;
        GameManager_DD_M.MyVars.Continue_btn.GetComponent<RectTransform>().DOAnchorPos(new Vector2(694, -459), 0.75f, false).SetDelay(0.15f);

    }
    IEnumerator WrongDelay(Draggable_ans dragged)
    {
       
        yield return new WaitForSeconds(1f);
        // FirstParent and FirstPosition are read here, and OnBeginDrag does not change them.
        dragged.transform.SetParent(dragged.FirstParent);
        // The Vector3 FirstPosition is converted to Vector2 for the anchored position, which drops
        // its z value.
        dragged.GetComponent<RectTransform>().DOAnchorPos(dragged.FirstPosition, 0.5f, false);
        Draggable_ans.draggedItem.GetComponent<Image>().color = NormalColor;
        GameManager_DD_M.MyVars.Check_img.SetActive(false);
        Draggable_ans.draggedItem.GetComponent<Button>().interactable = true;
        GameManager_DD_M.MyVars.Enable_Btns();
        GetComponent<CanvasGroup>().blocksRaycasts = true;
        for (int i = 0; i < 5; i++)
        {
            GameManager_DD_M.MyVars.Answer_btns[i].GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
    }
    private void Awake()
    {
        MyVars = this;
    }

}
