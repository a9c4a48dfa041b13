/*
 * Acts as a drop slot for Drag_Witch items. A drop of matching type scores and locks every item
 * during the feedback; CorrectDelay then fades the item out and back in under the holder for its
 * type, and asks the game manager whether all items are placed. A drop of the wrong type tints the
 * item red and blocks further drops on this slot; WrongDelay returns the item to FirstParent and
 * FirstPosition after a second. Both paths re-enable the items through GameManager_Witch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;



public class Drop_Witch : MonoBehaviour, IDropHandler
{
    public static Drop_Witch MyVars;


    public GameObject theseis_0;
    public GameObject theseis_1;
    public GameObject Check_img;
    public ParticleSystem Correct_Slot;
    public ParticleSystem Correct_Clouds;
    public Drag_Witch.Name typeOfItem;







    public void OnDrop(PointerEventData eventData)
    {

        Drag_Witch dragged = eventData.pointerDrag.GetComponent<Drag_Witch>();

        // Objects without a Drag_Witch get only the log line.
        if (dragged != null)
        {
            if (typeOfItem == dragged.typeOfItem)
            {
                // OnDrop runs before the item's OnEndDrag, which reparents the item to
                // StartParent, so in both branches the item lands under this slot.
                dragged.StartParent = transform;
                // draggedItem is the object set in OnBeginDrag. With IsCorrect set, its next drag
                // start removes its drag script.
                Drag_Witch.draggedItem.GetComponent<Drag_Witch>().IsCorrect = true;
                GameManager_Witch.MyVars.ScoreCount();
                Drag_Witch.draggedItem.GetComponent<Button>().interactable = false;
                GameManager_Witch.MyVars.Items_Interactable_False();

                Correct_Slot.gameObject.SetActive(true);
                Check_img.SetActive(true);
                Check_img.GetComponent<Image>().sprite = GameManager_Witch.MyVars.Correct;




                StartCoroutine(CorrectDelay(dragged));



            }

            else if (typeOfItem != dragged.typeOfItem)
            {
                dragged.StartParent = transform;



                Check_img.SetActive(true);
                Check_img.GetComponent<Image>().sprite = GameManager_Witch.MyVars.Wrong;
                Drag_Witch.draggedItem.GetComponent<Button>().interactable = false;
                Drag_Witch.draggedItem.GetComponent<Image>().color = Color.red;
                GameManager_Witch.MyVars.Items_Interactable_False();
                // The slot ignores raycasts until WrongDelay restores them, so no second drop
                // lands during the wrong feedback.
                GetComponent<CanvasGroup>().blocksRaycasts = false;


                StartCoroutine(WrongDelay(dragged));


            }
        }
        Debug.Log("Irthe to:" + eventData.pointerDrag.name);

    }

    IEnumerator CorrectDelay(Drag_Witch dragged)
    {

        yield return new WaitForSeconds(1f);



        Correct_Clouds.gameObject.SetActive(true);
        Correct_Slot.gameObject.SetActive(false);

        Check_img.SetActive(false);




        GameManager_Witch.MyVars.Items_Interactable_True();



        dragged.GetComponent<CanvasGroup>().DOFade(0, 0.75f);
        yield return new WaitForSeconds(0.5f);
        // The fade out is stopped, so it cannot end after the fade in below.
        dragged.GetComponent<CanvasGroup>().DOKill();

        // The slot's own type picks the holder. The item's Image stays disabled while its
        // CanvasGroup fades back to 1.
        if (typeOfItem == Drag_Witch.Name._0)
        {
            dragged.transform.SetParent(theseis_0.transform);
            dragged.GetComponent<Image>().enabled = false;
            dragged.GetComponent<CanvasGroup>().DOFade(1, 0.25f);

        }
        else if (typeOfItem == Drag_Witch.Name._1)
        {
            dragged.transform.SetParent(theseis_1.transform);
            dragged.GetComponent<Image>().enabled = false;
            dragged.GetComponent<CanvasGroup>().DOFade(1, 0.25f);
        }


        Correct_Clouds.gameObject.SetActive(false);






        GameManager_Witch.MyVars.CheckGameCompleted();





    }

    IEnumerator WrongDelay(Drag_Witch dragged)
    {

        yield return new WaitForSeconds(1f);

        Check_img.SetActive(false);
        // Assigning parent keeps the world position, so the tween below starts from where the item
        // sits now.
        dragged.transform.parent = dragged.FirstParent;

        dragged.GetComponent<RectTransform>().DOAnchorPos(dragged.FirstPosition, 0.5f);




        Drag_Witch.draggedItem.GetComponent<Image>().color = Color.white;
        Drag_Witch.draggedItem.GetComponent<Button>().interactable = true;

        GameManager_Witch.MyVars.Items_Interactable_True();
        GetComponent<CanvasGroup>().blocksRaycasts = true;




    }



    void Awake()
    {
        MyVars = this;



    }


}
