/*
 * Acts as a drop target for the drag-and-drop game by comparing the dropped Draggable_Item's type
 * with its own. A match claims the item, scores it through GameManager_DD, shows the correct
 * sprite and removes this component, so the slot takes no further drops. A mismatch shows the
 * wrong sprite, tints the item red and blocks input on every item and on this slot for one second.
 * After that second it returns the item to its first parent and position and restores input.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class Drop : MonoBehaviour, IDropHandler
{
    public static Drop MyVars;
    public GameObject Perigrama;
    public GameObject Check_img;
    public Draggable_Item.Name typeOfItem;

    public void OnDrop(PointerEventData eventData)
    {
        // Objects without a Draggable_Item skip both branches and only reach the log at the end.
        var dragged = eventData.pointerDrag.GetComponent<Draggable_Item>();

        if (dragged != null)
        {
            if (typeOfItem == dragged.typeOfItem)
            {
                dragged.StartParent = transform;
                // The flag, button and colour changes go through the static
                // Draggable_Item.draggedItem rather than through dragged.
                Draggable_Item.draggedItem.GetComponent<Draggable_Item>().IsCorrect = true;
                // ScoreCount must run before GameCompleted, because completion tests the counter
                // that ScoreCount increments.
                GameManager_DD.MyVars.ScoreCount();
                GameManager_DD.MyVars.GameCompleted();
                Draggable_Item.draggedItem.GetComponent<Button>().interactable = false;
                Perigrama.SetActive(false);
                
                Check_img.SetActive(true);
                Check_img.GetComponent<Image>().sprite = GameManager_DD.MyVars.Correct;
                StartCoroutine(CorrectDelay());
                // Removing this component rather than its GameObject stops further drops on the
                // slot; CorrectDelay only waits and changes nothing.
                Destroy(this);
            }
            else if (typeOfItem != dragged.typeOfItem)
            {
                dragged.StartParent = transform;
                Check_img.SetActive(true);
                Check_img.GetComponent<Image>().sprite = GameManager_DD.MyVars.Wrong;
                Draggable_Item.draggedItem.GetComponent<Button>().interactable = false;
                Draggable_Item.draggedItem.GetComponent<Image>().color = Color.red;
                // Input is shut off on all items and on this slot's CanvasGroup while the wrong
                // mark shows; SortDelay turns both back on.
                GameManager_DD.MyVars.Items_Interactable_False();
                GetComponent<CanvasGroup>().blocksRaycasts = false;
                StartCoroutine(SortDelay());
                
                IEnumerator SortDelay()
                {
                    yield return new WaitForSeconds(1f);
                    Check_img.SetActive(false);
                    // The item is reparented first and then tweened back to its own FirstPosition.
                    dragged.transform.parent = dragged.FirstParent;
                    dragged.GetComponent<RectTransform>().DOAnchorPos(dragged.FirstPosition, 0.5f);
                    // Colour, button and raycasts are restored only after the return tween has
                    // started, so the item cannot be grabbed before it is sent home.
                    Draggable_Item.draggedItem.GetComponent<Image>().color = Color.white;
                    Draggable_Item.draggedItem.GetComponent<Button>().interactable = true;
                    GameManager_DD.MyVars.Items_Interactable_True();
                    GetComponent<CanvasGroup>().blocksRaycasts = true;
                }
            }
        }

        // Runs after both branches; names the dropped object, which need not be a Draggable_Item.
        Debug.Log("Irthe to:" + eventData.pointerDrag.name);
    }

    IEnumerator CorrectDelay()
    {
        yield return new WaitForSeconds(1);
    }

    private void Awake()
    {
        MyVars = this;
    }
}
