/*
 * Base manager for drag-and-drop activities. It collects every Drag and Drop in the scene,
 * restores or records per-tile state through a DragDropSave keyed by lesson and scene ID, and
 * judges drops. Drop targets dispatch a DragDropEvent, and ComparePairs answers by marking the
 * tile Correct and raising CorrectEvent, or by sending it back; each CorrectEvent then rewrites
 * the save. Save entries are matched to tiles by their index in dragsList, so the sorted tile
 * order must be the same at save and load time. Restart resets the drops, re-enables the tiles,
 * clears placeholders, optionally reshuffles and saves afresh.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using TMPro;

namespace lib
{
    public class DragDrop : MainManager
    {
        /// <summary>
        /// Filled by checkPairs and findWrong with tiles that are not correct. No list is created
        /// here, so one must be assigned before those methods run.
        /// </summary>
        public List<GameObject> wrongList { get; set; }

        [Space(16)]
        public List<GameObject> dragsList;
        public List<GameObject> dropsList;

        [Space(16)] 
        public SceneData SD;
        [Space(20)]
        public bool ShuffleOnStart = true;
        public bool ShuffleOnRestart = true;

        [SerializeField] 
        protected DragDropSave Save = new();

        public override void Start()
        {
            SD = (SceneData)FindObjectOfType(typeof(SceneData));

            activityData = SD.activityData;

            // The key is lessonID and sceneID joined together, the same key OnDestroy saves under,
            // and Load is given the Save object itself.
            SaveLoadManager.Instance.Load(SD.lessonID + SD.sceneID, Save);

            // base.Start reports the score and completion state before any tile is found or
            // restored.
            base.Start();

            FindAllDragsAndDrops();

            // A save with entries restores tile states. An empty one means a first visit, so the
            // current layout is recorded as the baseline.
            if (Save.sentences.Count != 0)
            {
                LoadAllSentences();
            }
            else if(Save.sentences.Count == 0)
            {
                SaveAllSentences();
            }


            if (ShuffleOnStart)
            {
                ShuffleDrags();
            }


        }

        //--------------self-handling--------------
        private void FindAllDragsAndDrops()
        {
            dragsList.Clear();

            if (FindObjectsOfType<Drag>().Length != 0)
            {
                for(int i = 0; i < FindObjectsOfType<Drag>().Length; i++)
                {
                    dragsList.Add(FindObjectsOfType<Drag>()[i].gameObject);
                }
                // The object search has no set order, so the tiles are put in hierarchy order,
                // which is the same in every session.
                dragsList.Sort((a, b) => string.CompareOrdinal(HierarchyOrder(a.transform), HierarchyOrder(b.transform)));
                
            }
            else
            {
                Debug.LogWarning("No Drag components found.");
            }

            dropsList.Clear();

            if (FindObjectsOfType<Drop>().Length != 0)
            {
                // Drops keep the search order, since only dragsList has to line up with the save
                // by index.
                for (int i = 0; i < FindObjectsOfType<Drop>().Length; i++)
                {
                    dropsList.Add(FindObjectsOfType<Drop>()[i].gameObject);
                }

            }
            else
            {
                Debug.LogWarning("No Drop components found.");
            }
        }

        // Sibling indices from the root down, so that keys compare in hierarchy order.
        private static string HierarchyOrder(Transform t)
        {
            // Each level adds a five-digit zero-padded sibling index, so an ordinal compare
            // follows tree order. For example, path 0,3 gives "0000000003", which sorts before
            // path 0,12 as "0000000012"; unpadded, "03" would sort after "012".
            return (t.parent ? HierarchyOrder(t.parent) : "") + t.GetSiblingIndex().ToString("D5");
        }

        private void LoadAllSentences()
        {
            for (int i = 0; i < dragsList.Count; i++)
            {
                Drag dragger = dragsList[i].GetComponent<Drag>();
                // Entry i belongs to the i-th tile in sorted order, so the save needs at least as
                // many entries as there are tiles.
                dragger.state = Save.sentences[i].state;

                //if saved state is correct, create pairs
                if (dragger.state == ActivityObjectState.Correct)
                {
                    CreatePairs(dragger.gameObject);
                }
            }
        }

        private void SaveAllSentences()
        {
            // Rebuilt from scratch each time, so the entry order matches dragsList. Each tile's
            // current parent name is what CreatePairs later compares with drop names.
            Save.sentences.Clear();

            for (int i = 0; i < dragsList.Count; i++)
            {
                SentenceSave sentenceSave = new()
                {
                    stringText = dragsList[i].transform.parent.name,
                    state = dragsList[i].GetComponent<Drag>().state
                };
                Save.sentences.Add(sentenceSave);
            }
        }

        protected virtual void CreatePairs(GameObject drag)
        {
            if (drag.GetComponent<Drag>().state == ActivityObjectState.Correct)
            {
                foreach (GameObject drop in dropsList)
                {
                    // The tile must match by PairId, and the drop's name must equal the parent
                    // name saved for that tile. This tells apart two drops that share a PairId.
                    if (drag.GetComponent<Drag>().PairId == drop.GetComponent<Drop>().PairId && Save.sentences[dragsList.IndexOf(drag)].stringText == drop.name)
                    {
                        if (drop.GetComponent<Drop>().capitalize)
                        {
                            drag.transform.GetComponentInChildren<TextMeshProUGUI>().text = drag.transform.GetComponentInChildren<TextMeshProUGUI>().text.UppercaseFirst();
                        }
                        drag.transform.SetParent(drop.transform);
                        // Here the drop itself stops taking raycasts, which closes it to further
                        // tiles.
                        drop.GetComponent<Drop>().GetComponent<CanvasGroup>().blocksRaycasts = false;
                        PlayEffects(drag, onLoadEffects);
                    }
                }
            }


        }


        protected override void OnCorrect(CorrectEvent e)
        {
            // The base call adds the point first; the save then records the tile's new Correct
            // state and its parent.
            base.OnCorrect(e);
            SaveAllSentences();
        }

        public override void OnRestart(RestartEvent e)
        {
            // Drops are emptied before the tiles are re-enabled and their placeholders cleared.
            // Only then does the shuffle reorder the tiles inside their panels.
            dropsList.ForEach(ResetDrag);
            dragsList.ForEach(EnableDrag);
            dragsList.ForEach(ClearEmpty);

            if (ShuffleOnRestart)
            {
                ShuffleDrags();
            }
            Save.sentences.Clear();
            SaveAllSentences();

        }

        private void ClearEmpty(GameObject item)
        {
            // Walks the siblings of each tile and destroys any child that has neither a Drag nor a
            // TextMeshProUGUI. This removes the placeholders that OnBeginDrag leaves behind.
            foreach (Transform child in item.transform.parent)
            {
                if (!child.GetComponent<Drag>() && !child.GetComponent<TextMeshProUGUI>())
                {
                    Destroy(child.gameObject);
                }
            }
        }

        public virtual void ResetDrag(GameObject item)
        {
            // Lowercasing undoes the capitalisation added when the tile was judged correct. It
            // runs only on a drop that holds a tile.
            if (item.GetComponent<Drop>().capitalize && item.transform.childCount != 0)
            {
                item.transform.GetComponentInChildren<TextMeshProUGUI>().text = item.transform.GetComponentInChildren<TextMeshProUGUI>().text.LowercaseFirst();
            }
            item.GetComponent<CanvasGroup>().blocksRaycasts = true;
            if (item.transform.childCount != 0)
            {
                // Only the first child is moved, back to its own start panel, after the drop has
                // been reopened.
                item.transform.GetChild(0).SetParent(item.transform.GetComponentInChildren<Drag>().startingPanel);
            }
        }

        private void EnableDrag(GameObject item)
        {

            item.GetComponent<Drag>().canvasGroup.blocksRaycasts = true;
            item.GetComponent<Drag>().state = ActivityObjectState.Normal;
            PlayEffects(item, onRestartEffects);
        }

        /// <summary>
        /// iTween calls this when a tween from wrongEffect ends. It sends the item to its start
        /// panel and gives raycasts back to every tile not marked correct.
        /// </summary>
        public virtual void onCompleteEffect(GameObject item)
        {
            item.transform.SetParent(item.GetComponent<Drag>().startingPanel);

            foreach (GameObject drag in dragsList)
            {
                if (!drag.GetComponent<Drag>().correct)
                {
                    drag.GetComponent<Drag>().canvasGroup.blocksRaycasts = true;
                }
            }
        }

        public virtual void ShuffleDrags()
        {
            // Builds a pool of sibling indices; each tile then takes a random index from the pool,
            // and that index is removed. With an empty Group and three tiles, the pool 0,1,2 might
            // give 1, leaving 0,2, and so on, so each index is used once. When the first tile has
            // a Group, the pool holds random indices within that tile's parent, and these can
            // repeat.
            List<int> shuffle = new List<int>();

            for (int i = 0; i < dragsList.Count; i++)
            {
                if (string.IsNullOrEmpty(dragsList[0].GetComponent<Drag>().Group))
                {
                    shuffle.Add(i);
                }
                else
                {
                    shuffle.Add(UnityEngine.Random.Range(0, dragsList[0].transform.parent.childCount));
                }

            }

            foreach (GameObject item in dragsList)
            {

                int randInt = UnityEngine.Random.Range(0, shuffle.Count);
                item.transform.SetSiblingIndex(shuffle[randInt]);
                shuffle.RemoveAt(randInt);
                item.transform.localScale = Vector3.one;
                // Scale is reset to one first, so the tween always grows the tile from 0.8 to
                // exactly one.
                iTween.ScaleFrom(item, iTween.Hash("scale", new Vector3(0.8f, 0.8f, 0.8f), "time", 0.5f));
            }
        }

        public virtual void ComparePairs(DragDropEvent e)
        {

            // The drop has already made the tile its child, so GetComponentInParent reaches that
            // drop.
            if (e.dragItem.GetComponent<Drag>().PairId == e.dragItem.GetComponentInParent<Drop>().PairId)
            {
                e.dragItem.GetComponent<Drag>().state = ActivityObjectState.Correct;
                // Turning off raycasts on the drop's CanvasGroup also covers the tile inside it,
                // so neither takes further pointer events.
                e.dragItem.transform.parent.GetComponent<CanvasGroup>().blocksRaycasts = false;

                if (e.dragItem.GetComponentInParent<Drop>().capitalize)
                {
                    e.dragItem.transform.GetComponentInChildren<TextMeshProUGUI>().text = e.dragItem.transform.GetComponentInChildren<TextMeshProUGUI>().text.UppercaseFirst();
                }
                PlayEffects(e.dragItem, onCorrectEffects);

                //win check
                EventManager.Instance.Dispatch(new CorrectEvent());
            }
            else
            {
                // Wrong pair: the tile returns to its start panel at the placeholder's index (a tile
                // that began inside a Drop, to the panel it was taken from). The index is read
                // before the placeholder is destroyed.
                e.dragItem.transform.SetParent(e.dragItem.GetComponent<Drag>().startingPanel ? e.dragItem.GetComponent<Drag>().startingPanel : e.dragItem.GetComponent<Drag>().parentPanel);
                e.dragItem.transform.SetSiblingIndex(e.dragItem.GetComponent<Drag>().emptyObject.transform.GetSiblingIndex());

                Destroy(e.dragItem.GetComponent<Drag>().emptyObject);
            }



        }
        public override void OnEnable()
        {
            base.OnEnable();

            // Registered while enabled and removed on disable, so a disabled manager ignores
            // drops.
            EventManager.Instance.AddListener<DragDropEvent>(ComparePairs);

        }

        public override void OnDisable()
        {
            base.OnDisable();

            EventManager.Instance.RemoveListener<DragDropEvent>(ComparePairs);

        }



        public void disableDrags(GameObject item)
        {
            item.GetComponent<Drag>().canvasGroup.blocksRaycasts = false;
        }

        public virtual void wrongEffect(GameObject item)
        {
            float time = 0.5f;

            // A tile away from its start panel shakes, while one already home pulses in scale.
            // Either way, iTween calls onCompleteEffect on this object with the tile when done.
            if (item.transform.parent != item.GetComponent<Drag>().startingPanel)
            {
                iTween.ShakePosition(item, iTween.Hash("x", 8.3f, "time", time, "onComplete", "onCompleteEffect", "onCompleteTarget", gameObject, "onCompleteParams", item));
            }
            else
            {
                iTween.ScaleFrom(item, iTween.Hash("scale", Vector3.one * 0.8f, "time", time, "onComplete", "onCompleteEffect", "onCompleteTarget", gameObject, "onCompleteParams", item));
            }

        }

        public virtual void checkPairs(GameObject item)
        {
            // Scores a drop whose first child has the same PairId: the tile is marked correct, the
            // drop is closed and one point is added. The capitalised text sits on that tile's
            // first child.
            if (item.transform.childCount != 0 && item.GetComponent<Drop>().PairId == item.GetComponent<Drop>().transform.GetChild(0).GetComponent<Drag>().PairId)
            {
                if (item.GetComponent<Drop>().capitalize)
                {
                    item.GetComponent<Drop>().transform.GetChild(0).GetChild(0).GetComponent<TextMeshProUGUI>().text = item.GetComponent<Drop>().transform.GetChild(0).GetChild(0).GetComponent<TextMeshProUGUI>().text.UppercaseFirst();
                }

                item.GetComponent<Drop>().transform.GetChild(0).GetComponent<Drag>().correct = true;
                item.GetComponent<CanvasGroup>().blocksRaycasts = false;
                activityData.score++;

            }
        }

        /// <summary>
        /// Appends an entry instead of rebuilding the list, recording the correct flag and the
        /// parent name.
        /// </summary>
        protected void SavePairs(GameObject drag)
        {
            SentenceSave sentenceSave = new SentenceSave();
            sentenceSave.isCorrect = drag.GetComponent<Drag>().correct;
            sentenceSave.stringText = drag.transform.parent.name;
            Save.sentences.Add(sentenceSave);
        }


        public void findWrong(GameObject item)
        {
            if (!item.GetComponent<Drag>().correct)
            {
                wrongList.Add(item);
            }
        }

        protected virtual void LoadSentencesSave(GameObject drag)
        {
            // Score starts from zero because checkPairs adds one point per matching drop. Each
            // call runs CreatePairs and checkPairs over all tiles and drops.
            activityData.score = 0;

            drag.GetComponent<Drag>().correct = Save.sentences[dragsList.IndexOf(drag)].isCorrect;

            dragsList.ForEach(CreatePairs);
            dropsList.ForEach(checkPairs);
        }

        private void OnDestroy()
        {
            // Only scenes with enableSave write the save back when the manager is destroyed.
            if (SD.enableSave)
            {
                SaveLoadManager.Instance.Save(SD.lessonID + SD.sceneID, Save);
            }
        }
    }
}
