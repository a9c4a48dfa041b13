/*
 * Runs a matching activity in which single tiles are joined two at a time into pair objects. Start
 * loads the saved correct pair IDs, shuffles the tiles' start positions with tweens, then rebuilds
 * the saved pairs without animation. During play, MakePairEvent feeds MakePair: the first tile
 * opens currentPair, a valid second tile completes it, and readyPair scales the pair in and
 * dispatches AddToEvent. OnCorrect checks every pair's IDs and rewrites the saved ID list, which
 * OnDestroy persists when saving is enabled. DestroyPairEvent from a cancelled Pair removes it
 * from listOfPairs and replaces currentPair if that was the one cancelled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace lib
{
    public class Match : MainManager
    {
        /// <summary>
        /// Completed pairs, added by readyPair or readyLoadedPair and removed through
        /// CreateNewPair.
        /// </summary>
        public List<GameObject> listOfPairs = new List<GameObject>();
        public GameObject prefabPair;
        /// <summary>
        /// The pair object being filled; it holds at most two tiles as children.
        /// </summary>
        public GameObject currentPair { get; set; }
        public Button restartButton { get; set; }
        /// <summary>
        /// Scratch list: it collects mismatched pairs in checkPairs, and every pair to cancel
        /// during restart.
        /// </summary>
        public List<GameObject> tempList { get; set; } = new List<GameObject>();
        public Color32 correctColor;

        /// <summary>
        /// Pool of start positions, filled one per tile by SetAll and emptied again by shuffle.
        /// </summary>
        public List<Vector3> positionList = new List<Vector3>();

        public GameObject pairContainer;

        private MatchSave Save = new MatchSave();

        public SceneData SD;

        public override void Start() {
            SD = (SceneData)FindObjectOfType(typeof(SceneData));
            activityData = SD.activityData;
            // Save must be loaded before SetAll, because InitPositions skips tiles whose pair ID
            // is already saved.
            SaveLoadManager.Instance.Load(SD.lessonID + SD.sceneID, Save);
            base.Start();

            SetAll();
            LoadActivity();
        }

        void LoadActivity() {
            // Rebuilds each saved pair by sending its tiles through MakeLoadedPair, with no tweens
            // and no AddToEvent.
            Save.correctPairID.ForEach(createPairs);
        }

        /// <summary>
        /// Sends every tile with this pairId, in ActivityObjects order, to MakeLoadedPair; the two
        /// tiles of an ID fill one pair.
        /// </summary>
        void createPairs(int pairID) {
            foreach( GameObject single in ActivityObjects ) {
                if( pairID == single.GetComponent<Single>().pairId ) {
                    MakeLoadedPair(single);
                }
            }
        }

        /// <summary>
        /// Like MakePair without the mismatch check or animation. E.g. for saved ID 3, the first
        /// tile enters currentPair, the second makes two children and readyLoadedPair finishes the
        /// pair. The next ID's first tile then sees two children and starts a new pair object.
        /// </summary>
        public virtual void MakeLoadedPair(GameObject single) {
            if( currentPair.transform.childCount < 2 ) {
                if( single.transform.IsChildOf(currentPair.transform) ) {
                    // Takes the tile back out to the pair's parent and returns each enabled face
                    // effect to its shown state.
                    single.transform.SetParent(single.transform.parent.parent);
                    single.GetComponent<Single>().selected = false;
                    if( single.GetComponent<Single>().fillEffect ) {
                        single.transform.GetChild(1).GetComponent<Image>().fillAmount = 1;
                    }
                    if( single.GetComponent<Single>().alphaEffect ) {
                        single.transform.GetChild(1).GetComponent<CanvasGroup>().alpha = 1;
                    }
                    if( single.GetComponent<Single>().rotateEffect ) {
                        single.transform.GetChild(1).transform.eulerAngles = Vector3.zero;
                    }
                }
                else {
                    SetSingleIn(single);
                    if( currentPair.transform.childCount == 2 ) {
                        readyLoadedPair(currentPair);
                    }
                }
            }
            else {
                currentPair = Instantiate(prefabPair);
                SetSingleIn(single);
            }
        }

        public virtual void readyLoadedPair(GameObject currentPair) {
            foreach( Transform child in currentPair.transform ) {
                child.GetComponent<Single>().enabled = false;
            }
            Color32 oldColor = currentPair.GetComponent<Image>().color;
            currentPair.GetComponent<Image>().color = new Color32(oldColor.r, oldColor.g, oldColor.b, oldColor.a);
            listOfPairs.Add(currentPair);
            // The scale comes from a PairContainer component two levels above pairContainer.
            float scale = pairContainer.transform.parent.parent.GetComponent<PairContainer>().pairScale;
            currentPair.transform.localScale = new Vector3(scale, scale, scale);
            currentPair.GetComponent<Pair>().IsCorrect=true;
            currentPair.GetComponent<Pair>().enabled = false;
            currentPair.GetComponent<Image>().color = correctColor;
            // Only pairs under pairContainer are scanned by SavePairs.
            currentPair.transform.SetParent(pairContainer.transform);
        }

        /// <summary>
        /// Puts each tile back at initPosition, collects those positions, shuffles them among the
        /// tiles and tweens the tiles there, then makes sure a currentPair exists.
        /// </summary>
        void SetAll() {
            foreach( GameObject single in ActivityObjects ) {
                single.transform.localPosition = single.GetComponent<Single>().initPosition;
                positionList.Add(single.transform.localPosition);
            }
            shuffle();
            InitPositions();

            // Moves the first tile of a leftover pair up to that pair's parent; the pair is
            // cancelled below only if this left it empty.
            if( currentPair && currentPair.transform.childCount > 0 ) {
                currentPair.transform.GetChild(0).SetParent(currentPair.transform.parent);
            }
            if( currentPair && currentPair.transform.childCount == 0 ) {
                currentPair.GetComponent<Pair>().CancelPair();
            }
            // Covers the first run, when no pair object exists yet.
            if( !currentPair ) {
                currentPair = Instantiate(prefabPair);
            }
        }

        /// <summary>
        /// Every completed pair is checked, then Save's ID list is rebuilt from scratch out of
        /// pairContainer.
        /// </summary>
        protected override void OnCorrect(CorrectEvent e) {
            base.OnCorrect(e);
            listOfPairs.ForEach(checkPairs);
            Save.correctPairID.Clear();
            SavePairs();
        }

        /// <summary>
        /// Stores the first child's pairId for each correct pair; correct pairs have the same
        /// pairId on both children.
        /// </summary>
        void SavePairs() {
            foreach( Transform pair in pairContainer.transform ) {
                if( pair.GetComponent<Pair>().IsCorrect ) {
                    Save.correctPairID.Add(pair.transform.GetChild(0).GetComponent<Single>().pairId);
                }
            }
        }

        public void clearPair(GameObject pair) {
            pair.GetComponent<Pair>().CancelPair();
        }

        /// <summary>
        /// Expects two tiles in the pair. Matching IDs lock the pair, tint it and play the correct
        /// effects, while a mismatch is queued in tempList.
        /// </summary>
        public virtual void checkPairs(GameObject pair) {
            if( pair.transform.GetChild(0).GetComponent<Single>().pairId == pair.transform.GetChild(1).GetComponent<Single>().pairId ) {
                pair.GetComponent<Pair>().IsCorrect = true;
                pair.GetComponent<Pair>().enabled = false;
                pair.GetComponent<Image>().color = correctColor;
                PlayEffects(pair, onCorrectEffects);
            }
            else {
                tempList.Add(pair);
            }
        }

        /// <summary>
        /// Ignored while any iTween runs, so a restart can't overlap a shuffle or pair tween. Pairs
        /// are copied into tempList before they are cancelled, because CreateNewPair removes
        /// cancelled pairs from listOfPairs.
        /// </summary>
        public override void OnRestart(RestartEvent e) {
            if( iTween.Count() == 0 ) {
                Save.correctPairID.Clear();
                tempList = new List<GameObject>();
                ActivityObjects.ForEach(resetSingle);
                listOfPairs.ForEach(addForClear);
                tempList.ForEach(clearPair);
                SetAll();
            }
        }

        private void resetSingle(GameObject single) {
            single.GetComponent<Single>().ResetEffect();
        }

        public void addForClear(GameObject pair) {
            tempList.Add(pair);
        }

        /// <summary>
        /// Clicking a tile already in currentPair takes it back out. With one tile waiting, the
        /// second must share its pairId and have the opposite primary flag: a waiting primary tile
        /// with ID 4 accepts a non-primary tile with ID 4, while a non-primary tile with ID 5 or a
        /// primary tile with ID 4 only shakes. A full currentPair is replaced by a new pair object
        /// that starts with this tile.
        /// </summary>
        public virtual void MakePair(MakePairEvent e) {
            if( currentPair.transform.childCount < 2 ) {
                if( e.target.transform.IsChildOf(currentPair.transform) ) {
                    e.target.transform.SetParent(e.target.transform.parent.parent);
                    e.target.GetComponent<Single>().selected = false;
                    if( e.target.GetComponent<Single>().fillEffect ) {
                        e.target.transform.GetChild(1).GetComponent<Image>().fillAmount = 1;
                    }
                    if( e.target.GetComponent<Single>().alphaEffect ) {
                        e.target.transform.GetChild(1).GetComponent<CanvasGroup>().alpha = 1;
                    }
                    if( e.target.GetComponent<Single>().rotateEffect ) {
                        e.target.transform.GetChild(1).transform.eulerAngles = Vector3.zero;
                    }
                }
                else if( currentPair.transform.childCount == 1 && e.target.GetComponent<Single>().pairId != currentPair.transform.GetChild(0).GetComponent<Single>().pairId ||
                         currentPair.transform.childCount == 1 && e.target.GetComponent<Single>().primary && currentPair.transform.GetChild(0).GetComponent<Single>().primary ||
                         currentPair.transform.childCount == 1 && !e.target.GetComponent<Single>().primary && !currentPair.transform.GetChild(0).GetComponent<Single>().primary ) {
                    // Only shakes; the tile stays out and currentPair keeps its first tile.
                    iTween.ShakePosition(e.target, iTween.Hash("x", 8.3f, "time", 0.5f));
                }
                else {
                    SetSingleIn(e.target);
                    if( currentPair.transform.childCount == 2 ) {
                        readyPair(currentPair);
                    }
                }
            }
            else {
                currentPair = Instantiate(prefabPair);
                SetSingleIn(e.target);
            }
        }

        /// <summary>
        /// Puts currentPair where the tile sits in the same parent, then nests the tile inside it.
        /// Because a primary tile is moved to first sibling, child 0 is the primary one in a
        /// completed pair. The tile's face child (index 1) is hidden through whichever fill, alpha
        /// or rotation effect is enabled.
        /// </summary>
        void SetSingleIn(GameObject target) {
            currentPair.transform.SetParent(target.transform.parent);
            currentPair.transform.localPosition = target.transform.localPosition;
            currentPair.transform.localScale = new Vector3(1, 1, 1);
            target.transform.SetParent(currentPair.transform);
            if( target.GetComponent<Single>().primary ) {
                target.transform.SetAsFirstSibling();
            }
            // Draws the pair above its sibling tiles.
            currentPair.transform.SetAsLastSibling();

            target.GetComponent<Single>().selected = true;
            if( target.GetComponent<Single>().fillEffect ) {
                target.transform.GetChild(1).GetComponent<Image>().fillAmount = 0;
            }
            if( target.GetComponent<Single>().alphaEffect ) {
                target.transform.GetChild(1).GetComponent<CanvasGroup>().alpha = 0;
            }
            if( target.GetComponent<Single>().rotateEffect ) {
                target.transform.GetChild(1).transform.eulerAngles = new Vector3(target.transform.GetChild(1).rotation.x, 90, target.transform.GetChild(1).rotation.z);
            }
        }

        /// <summary>
        /// Starts fill and alpha effects from 0 on each tile and disables its Single component. It
        /// then centres the pair, records it and scales it in from zero over 0.5 s; OnUpdateScale
        /// keeps it on top each frame and OnCompleteScale dispatches AddToEvent.
        /// </summary>
        public virtual void readyPair(GameObject currentPair) {
            foreach( Transform child in currentPair.transform ) {
                if( child.GetComponent<Single>().fillEffect ) {
                    child.GetComponent<Single>().FillAmountEffect(0);
                }
                if( child.GetComponent<Single>().alphaEffect ) {
                    child.GetComponent<Single>().AlphaOverEffect(0);
                }
                child.GetComponent<Single>().enabled = false;
            }
            currentPair.transform.localPosition = new Vector3(0, 0, 0);
            Color32 oldColor = currentPair.GetComponent<Image>().color;
            currentPair.GetComponent<Image>().color = new Color32(oldColor.r, oldColor.g, oldColor.b, oldColor.a);
            listOfPairs.Add(currentPair);
            iTween.ScaleFrom(currentPair, iTween.Hash("scale", new Vector3(0, 0, 0), "time", 0.5f, "onComplete", "OnCompleteScale", "onCompleteTarget", gameObject, "onCompleteParams", currentPair, "onUpdate", "OnUpdateScale", "onUpdateTarget", gameObject, "onUpdateParams", currentPair));
        }

        public virtual void OnCompleteScale(GameObject currentPair) {
            addToEvent.target = currentPair;
            EventManager.Instance.Dispatch(addToEvent);
        }
        public virtual void OnUpdateScale(GameObject currentPair) {
            currentPair.transform.SetAsLastSibling();
        }

        /// <summary>
        /// One instance is reused for every dispatch, so its target is overwritten each time.
        /// </summary>
        private AddToEvent addToEvent = new AddToEvent();

        /// <summary>
        /// Pair.CancelPair deactivates itself before dispatching, so an inactive currentPair here
        /// means the open pair was cancelled and needs replacing.
        /// </summary>
        private void CreateNewPair(DestroyPairEvent e) {
            listOfPairs.Remove(e.target);
            if( !currentPair.activeSelf ) {
                currentPair = Instantiate(prefabPair);
                currentPair.SetActive(true);
            }

        }

        public override void OnEnable() {
            base.OnEnable();
            EventManager.Instance.AddListener<MakePairEvent>(MakePair);
            EventManager.Instance.AddListener<DestroyPairEvent>(CreateNewPair);
        }
        public override void OnDisable() {
            base.OnDisable();
            EventManager.Instance.RemoveListener<MakePairEvent>(MakePair);
            EventManager.Instance.RemoveListener<DestroyPairEvent>(CreateNewPair);
        }

        /// <summary>
        /// Gives each tile a random remaining position and removes it, so each position is used
        /// once; with 4 tiles the first draws from 4 and the last takes the single leftover. Single
        /// stays disabled until the move tween finishes.
        /// </summary>
        void shuffle() {
            foreach( GameObject single in ActivityObjects ) {
                int index = Random.Range(0, positionList.Count);
                single.GetComponent<Single>().startPosition = positionList[index];
                single.GetComponent<Single>().enabled = false;
                positionList.RemoveAt(index);
            }
        }

        /// <summary>
        /// Tiles of saved pairs stay put; the others snap to local zero and tween over 1 s to their
        /// shuffled startPosition, and OnCompleteSuffle re-enables them.
        /// </summary>
        void InitPositions() {
            foreach( GameObject single in ActivityObjects ) {
                if( !Save.correctPairID.Contains(single.GetComponent<Single>().pairId) ) {
                    single.transform.localPosition = new Vector3(0, 0, 0);
                    iTween.MoveTo(single, iTween.Hash("position", single.GetComponent<Single>().startPosition, "islocal", true, "time", 1, "onComplete", "OnCompleteSuffle", "onCompleteTarget", gameObject, "onCompleteParams", single));
                }
            }
        }

        void OnCompleteSuffle(GameObject single) {
            single.GetComponent<Single>().enabled = true;
        }

        /// <summary>
        /// Saves under the same lessonID + sceneID key that Start loads from.
        /// </summary>
        void OnDestroy() {
            if( SD.enableSave )
                SaveLoadManager.Instance.Save(SD.lessonID + SD.sceneID, Save);
        }
    }
}
