/*
 * Category rules for sorting tiles into CatPanel jars, where one jar can hold many tiles.
 * ComparePairs judges each DragDropEvent: a matching PairId marks the tile Correct, may swap its
 * label for the DragCat changed text and raises CorrectEvent, while a mismatch sends the tile back
 * to its slot. On load, CreatePairs moves saved correct tiles into the jar whose name was stored.
 * On completion, disableDrops closes each jar whose children all pass. On restart, the caps go
 * back and every tile in a jar returns to its start panel.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace lib
{
    public class Category : DragDrop
    {
        /// <summary>
        /// Reused buffer for a jar's children. The tiles are copied here first because reparenting
        /// them while walking the jar's own transform would change the collection being iterated.
        /// </summary>
        private List<Transform> dragsToReset = new List<Transform>();

        public override void ComparePairs(DragDropEvent e)
        {

            // The drop has already made the tile a child of the jar, so GetComponentInParent
            // reaches that jar's Drop.
            if (e.dragItem.GetComponent<Drag>().PairId == e.dragItem.GetComponentInParent<Drop>().PairId)
            {
                if (e.dragItem.GetComponentInParent<CatPanel>().setFirstSibling)
                {
                    e.dragItem.transform.SetAsFirstSibling();
                }

                e.dragItem.GetComponent<Drag>().state = ActivityObjectState.Correct;
                // The label is the text on the tile's first child, and only a non-empty changed
                // string replaces it.
                if (!string.IsNullOrEmpty(e.dragItem.GetComponent<DragCat>().changed))
                {
                    e.dragItem.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = e.dragItem.GetComponent<DragCat>().changed;
                }
                PlayEffects(e.dragItem, onCorrectEffects);

                //win check
                EventManager.Instance.Dispatch(new CorrectEvent());
            }
            else
            {
                // Wrong jar: raycasts come back on, since the drag turned them off. The tile
                // returns to its start panel (a tile that began inside a jar, to the panel it was
                // taken from) at the placeholder's index, and the index is read before the
                // placeholder is destroyed.
                e.dragItem.GetComponent<CanvasGroup>().blocksRaycasts = true;
                e.dragItem.transform.SetParent(e.dragItem.GetComponent<Drag>().startingPanel ? e.dragItem.GetComponent<Drag>().startingPanel : e.dragItem.GetComponent<Drag>().parentPanel);
                e.dragItem.transform.SetSiblingIndex(e.dragItem.GetComponent<DragCat>().emptyObject.transform.GetSiblingIndex());

                Destroy(e.dragItem.GetComponent<DragCat>().emptyObject);
            }
        }

        private void disableDrops(GameObject item)
        {
            Debug.Log(item.transform.childCount);
            Debug.Log(item.GetComponent<CatPanel>().correctItems);
            // A jar closes only when its child count equals correctItems and every child is marked
            // correct. The first child that isn't correct returns early and leaves the jar open.
            if (item.transform.childCount == item.GetComponent<CatPanel>().correctItems)
            {
                foreach (Transform child in item.transform)
                {
                    if (!child.GetComponent<DragCat>().correct) return;
                }
                item.GetComponent<CanvasGroup>().blocksRaycasts = false;
                if (item.GetComponent<CatPanel>().cap)
                {
                    item.GetComponent<CatPanel>().cap.transform.localPosition = item.transform.localPosition;
                }
                if (item.GetComponent<CatPanel>().colorizeChild)
                {
                    item.GetComponent<CatPanel>().GetComponent<Image>().color = new Color32(148, 148, 148, 255);
                }

            }
        }

        protected override void CreatePairs(GameObject drag)
        {


            if (drag.GetComponent<Drag>().state == ActivityObjectState.Correct)
            {
                foreach (GameObject drop in dropsList)
                {
                    // A saved tile goes only into the drop whose PairId matches and whose object
                    // name equals the parent name stored at that tile's index in dragsList. The
                    // list order must therefore match the order used when saving.
                    if (drag.GetComponent<Drag>().PairId == drop.GetComponent<Drop>().PairId && Save.sentences[dragsList.IndexOf(drag)].stringText == drop.name)
                    {
                        drag.transform.SetParent(drop.transform);
                        // Unlike the base version, raycasts are turned off on the tile rather than
                        // on the jar, so the jar stays open for more tiles.
                        drag.GetComponent<CanvasGroup>().blocksRaycasts = false;
                        PlayEffects(drag, onLoadEffects);
                        if (!string.IsNullOrEmpty(drag.GetComponent<DragCat>().changed))
                        {
                            drag.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = drag.GetComponent<DragCat>().changed;
                        }
                    }
                }

            }

            // Canvases are rebuilt at once so the moved tiles take their new layout positions
            // right away.
            Canvas.ForceUpdateCanvases();


        }

        public override void checkPairs(GameObject item) {
            foreach (Transform child in item.transform)
            {
                // Each child of the jar is scored on its own: a match marks it correct and adds
                // one point, and any other child is added to wrongList.
                if (item.transform.childCount != 0 && item.GetComponent<CatPanel>().PairId == (child.GetComponent<DragCat>().PairId))
                {
                    if (!string.IsNullOrEmpty(child.GetComponent<DragCat>().changed))
                    {
                        child.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = child.GetComponent<DragCat>().changed;
                    }
                    child.GetComponent<DragCat>().correct = true;
                    activityData.score++;
                }
                else
                {
                    wrongList.Add(child.gameObject);
                }

            }
        }

        public override void onCompleteEffect(GameObject item)
        {
            base.onCompleteEffect(item);
            // The base call sends the item back to its start panel first. Then every jar is
            // checked for closing, and the item gets its DragCat default colour back.
            dropsList.ForEach(disableDrops);
            item.GetComponent<Image>().color = item.GetComponent<DragCat>().defaultColor;

        }
        public override void OnRestart(RestartEvent e)
        {
            base.OnRestart(e);
            dropsList.ForEach(unCapJars);
        }

        private void unCapJars(GameObject jar)
        {
            if (jar.GetComponent<CatPanel>().cap)
            {
                jar.GetComponent<CatPanel>().cap.transform.localPosition = jar.GetComponent<CatPanel>().capStartPos;
            }
        }

        /// <summary>
        /// Unlike the base version, which moves only the first child, this sends every tile in the
        /// jar back to its start panel. It also restores each tile's original label and white
        /// colour.
        /// </summary>
        public override void ResetDrag(GameObject item)
        {
            item.GetComponent<CanvasGroup>().blocksRaycasts = true;
            dragsToReset.Clear();
            foreach (Transform child in item.transform)
            {
                dragsToReset.Add(child);
            }
            foreach (Transform child in dragsToReset)
            {
                child.GetComponent<CanvasGroup>().blocksRaycasts = true;
                child.SetParent(child.GetComponent<DragCat>().startingPanel);
                child.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = child.GetComponent<DragCat>().startText;
                child.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            }
        }
    }
}
