/*
 * Runs a word-search activity. Dragging across LetterList cells selects a straight run computed by
 * GridPattern, and that run is written into the currently selected WordText; on release, a
 * CheckEvent compares it with the word's correct answer. Correct words lock their letters as
 * colored, animate their gems and move the selection to the next enabled word, while wrong ones
 * release their unlocked letters. Found letters are stored per word as sibling indexes in a
 * WordSearchSave, which is loaded in Start and written in OnDestroy when saving is enabled. All
 * input arrives through EventManager listeners registered in OnEnable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Random = UnityEngine.Random;

namespace lib
{
    public class WordSearch : MainManager
    {
        /// <summary>
        /// Set on pointer release to the last letter the drag entered.
        /// </summary>
        public GameObject endLetter { get; set; }
        GridPattern gridPattern = new GridPattern();
        /// <summary>
        /// Pool used to fill blank letter cells at random.
        /// </summary>
        private string alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        [Space(20)] public List<GameObject> LetterList;

        /// <summary>
        /// startLetter anchors the drag and currentLetter is its moving end; startPos and endPos
        /// hold their grid positions from the latest Colorize and are reused by ClearIfOne and
        /// animateGem.
        /// </summary>
        private GameObject currentLetter;
        private GameObject startLetter;
        private Vector2 startPos;
        private Vector2 endPos;
        /// <summary>
        /// Word entry that receives the drag; handlers that can run before any word is chosen check
        /// it for null first.
        /// </summary>
        private GameObject selectedWordText;
        public Color32 normalWordColor = new Color32(255, 255, 255, 190);
        public Color32 selectedWordColor = new Color32(253, 220, 0, 255);

        /// <summary>
        /// One ColoredWord per entry in ActivityObjects, in the same order, holding sibling indexes
        /// of that word's found letters.
        /// </summary>
        private WordSearchSave Save = new WordSearchSave();

        [Space(20)] public TweenType tweenType;
        public SceneData SD;
        /// <summary>
        /// Length of each gem tween, and also the pause between gems in AnimateCorrectGems.
        /// </summary>
        private float tweenDuration = 0.12f;
        public AudioClip clickSound;

        // engine start
        public override void Start()
        {
            // SceneData must exist in the scene. The save is loaded under SD.lessonID + SD.sceneID
            // before the grid is filled, so LoadActivity can see stored words.
            SD = FindObjectOfType(typeof(SceneData)) as SceneData;
            activityData = SD.activityData;
            SaveLoadManager.Instance.Load<WordSearchSave>(SD.lessonID + SD.sceneID, Save);

            base.Start();
            LetterList.ForEach(FillRandom);
            LoadActivity();
            // Runs after loading, so words restored as found are skipped when picking the first
            // word.
            SelectNextAvailableWordText();
        }

        private void LoadActivity()
        {
            // With an empty save nothing is restored; otherwise every word is visited.
            if (Save.coloredWords.Count > 0)
            {
                ActivityObjects.ForEach(LoadCorrect);
            }
        }

        private void LoadCorrect(GameObject wordText)
        {
            foreach (var letter in LetterList)
            {
                // Each word's saved entry is found by the word's position in ActivityObjects, so
                // the save must hold one entry per word. Letters are matched by sibling index, so
                // grid children must keep the order they had when saved: saved indexes 3, 4 and 5
                // re-add the fourth, fifth and sixth children.
                foreach (var listedIndex in Save.coloredWords[ActivityObjects.IndexOf(wordText)].lettersIndexes)
                {
                    if (letter.transform.GetSiblingIndex() == listedIndex)
                    {
                        wordText.GetComponent<WordText>().currentWord.Add(letter);
                        letter.GetComponent<LetterPress>().CorrectColours();
                        letter.GetComponent<LetterPress>().colored = true;
                    }
                }
            }

            // A word with any restored letter counts as found: its WordText is disabled, it turns
            // white and it shows its correct text.
            if (wordText.GetComponent<WordText>().currentWord.Count > 0)
            {
                wordText.GetComponent<WordText>().enabled = false;
                wordText.GetComponent<Image>().color = Color.white;
                wordText
                    .GetComponentInChildren<TextMeshProUGUI>().text =
                    wordText.GetComponent<WordText>().correct;
            }
        }

        /// <summary>
        /// Finds the first word whose WordText is still enabled, meaning not yet found. For
        /// example, with three words of which the first is found, i stops at 1 and the second word
        /// is highlighted, scaled to 1.1 and drawn on top. If all are found, i equals the count and
        /// every letter is disabled, which ends input.
        /// </summary>
        private void SelectNextAvailableWordText()
        {
            int i = 0;
            while (i < ActivityObjects.Count)
            {
                if (!ActivityObjects[i].GetComponent<WordText>().enabled)
                {
                    i++;
                }
                else
                {
                    break;
                }
            }

            if (i < ActivityObjects.Count)
            {
                // ResetWord touches only enabled words, so found words keep their white colour.
                ActivityObjects.ForEach(ResetWord);
                selectedWordText = ActivityObjects[i];
                selectedWordText.GetComponent<Image>().color = selectedWordColor;
                iTween.ScaleTo(selectedWordText, iTween.Hash("scale", Vector3.one * 1.1f, "time", 0.2f));
                selectedWordText.transform.SetAsLastSibling();
            }

            if (i == ActivityObjects.Count)
            {
                ActivityObjects.ForEach(ResetWord);
                LetterList.ForEach(DisableLetters);
            }
        }

        void OnPointerEvent(PointerEvent e)
        {
            // Pointer down starts a fresh drag: endpoints are cleared, the selected word drops its
            // letters and every letter that is not locked returns to normal colours.
            if (e.pointerDown)
            {
                currentLetter = null;
                startLetter = null;
                endLetter = null;
                if (selectedWordText)
                {
                    selectedWordText.GetComponent<WordText>().currentWord.Clear();
                }

                LetterList.ForEach(ClearLetterColours);
            }
            else
            {
                // On release, the last entered letter becomes the end, runs shorter than two cells
                // are discarded, and a check is requested.
                endLetter = currentLetter;
                if (selectedWordText)
                {
                    ClearIfOne();
                }

                if (selectedWordText)
                {
                    // The CheckEvent goes through EventManager and reaches OnCheck on this same
                    // object through its listener.
                    EventManager.Instance.Dispatch(new CheckEvent {targetObject = selectedWordText});
                }
            }
        }

        public void OnCheck(CheckEvent e)
        {
            //save COLOURED WORDS
            Save.coloredWords.Clear();
            ActivityObjects.ForEach(SaveCorrectWords);
            CheckWord(e.targetObject);
            // Leftover highlight is cleared after checking; letters flagged colored keep their
            // look.
            LetterList.ForEach(ClearLetterColours);
        }

        void SaveCorrectWords(GameObject wordText)
        {
            ColoredWord coloredWord = new ColoredWord();
            foreach (var letter in wordText.GetComponent<WordText>().currentWord)
            {
                // The comparison does not depend on the letter, so either all of a word's letters
                // are stored or none. An empty entry is still added, which keeps entries aligned
                // with ActivityObjects.
                if (wordText.GetComponent<WordText>().wordString == wordText.GetComponent<WordText>().correct)
                {
                    coloredWord.lettersIndexes.Add(letter.transform.GetSiblingIndex());
                }
            }

            Save.coloredWords.Add(coloredWord);
        }

        void CheckWord(GameObject wordText)
        {
            // The guess is the concatenated letter text from WordText.wordString, compared exactly
            // with the correct string.
            if (wordText.GetComponent<WordText>().wordString == wordText.GetComponent<WordText>().correct)
            {
                PlayEffects(wordText, onCorrectEffects);
                // A disabled WordText is the found flag that SelectNextAvailableWordText,
                // ResetWord and LoadCorrect rely on.
                wordText.GetComponent<WordText>().enabled = false;
                wordText.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
                EventManager.Instance.Dispatch(new CorrectEvent());
                // Flagging the letters colored makes ClearLetterColours and wrong guesses leave
                // them alone.
                wordText.GetComponent<WordText>().currentWord.ForEach(SetColored);

                // Gems animate one after another while the selection moves to the next word right
                // away.
                StartCoroutine(AnimateCorrectGems(wordText.GetComponent<WordText>().currentWord));
                SelectNextAvailableWordText();
            }
            else
            {
                // Wrong guess: only letters not locked by a found word are released, so letters
                // shared with earlier words stay locked.
                for (int i = 0; i < wordText.GetComponent<WordText>().currentWord.Count; i++)
                {
                    if (!wordText.GetComponent<WordText>().currentWord[i].GetComponent<LetterPress>().colored)
                    {
                        ResetColored(wordText.GetComponent<WordText>().currentWord[i]);
                    }
                }

                wordText.GetComponent<WordText>().currentWord.Clear();
                wordText.GetComponentInChildren<TextMeshProUGUI>().text = "";
            }

            wordText.transform.localScale = Vector3.one;
        }

        public override void OnRestart(RestartEvent e)
        {
            // Restart halts running gem coroutines, wipes the save and score, empties every word,
            // re-enables all words and letters, and then selects the first word.
            StopAllCoroutines();
            Save.coloredWords.Clear();
            activityData.score = 0;
            UpdateScore();
            ActivityObjects.ForEach(ClearGrid);
            LetterList.ForEach(FixColour);
            ActivityObjects.ForEach(EnableWords);
            LetterList.ForEach(EnableLetters);
            SelectNextAvailableWordText();
            // Normal colours are applied a second time after 0.1 seconds.
            StartCoroutine(FixColourCo());
        }

        IEnumerator FixColourCo()
        {
            yield return new WaitForSeconds(0.1f);
            LetterList.ForEach(FixColour);
        }

        // private letter methods

        void EnableWords(GameObject wordText)
        {
            wordText.GetComponent<WordText>().enabled = true;
        }

        void FillRandom(GameObject letterPress)
        {
            letterPress.GetComponent<LetterPress>().NormalColours();
            // Only blank cells get a random letter from A to Z; cells that already have text keep
            // it.
            if (letterPress.transform.GetComponentInChildren<TextMeshProUGUI>().text == "")
            {
                letterPress.transform.GetComponentInChildren<TextMeshProUGUI>().text =
                    alphabet[Random.Range(0, alphabet.Length)].ToString();
            }
        }

        void DisableLetters(GameObject letterPress)
        {
            letterPress.GetComponent<LetterPress>().enabled = false;
        }

        /// <summary>
        /// Found words are left as they are; only words still in play drop back to the normal
        /// colour and scale.
        /// </summary>
        void ResetWord(GameObject wordText)
        {
            if (wordText.GetComponent<WordText>().enabled)
            {
                wordText.GetComponent<Image>().color = normalWordColor;
                wordText.transform.localScale = new Vector3(1, 1, 1);
            }
        }

        void EnableLetters(GameObject letterPress)
        {
            letterPress.GetComponent<LetterPress>().enabled = true;
        }

        void ClearGrid(GameObject wordText)
        {
            wordText.GetComponentInChildren<TextMeshProUGUI>().text = "";
            wordText.GetComponent<WordText>().currentWord.ForEach(ResetColored);
            wordText.GetComponent<WordText>().currentWord.Clear();
        }

        void ClearIfOne()
        {
            // A run that GridPattern resolves to fewer than two cells between startPos and endPos,
            // such as a single tap, is discarded: the word's text is emptied and unlocked letters
            // return to normal.
            if (gridPattern.ReturnObjects(LetterList, startPos, endPos).Count < 2)
            {
                selectedWordText.GetComponent<WordText>().currentWord.Clear();
                selectedWordText.GetComponent<WordText>().currentWord.ForEach(ResetColored);
                selectedWordText.GetComponentInChildren<TextMeshProUGUI>().text = "";
                LetterList.ForEach(ClearLetterColours);
            }
        }

        // Letters Methods

        void FixColour(GameObject letter)
        {
            Debug.Log("FixColour", letter);
            letter.GetComponent<LetterPress>().NormalColours();
        }

        /// <summary>
        /// Called as the pointer enters a letter. The first letter after a pointer down becomes the
        /// anchor, and each later letter becomes the moving end.
        /// </summary>
        void OnSelect(SelectionEvent e)
        {
            currentLetter = e.target;
            if (startLetter == null)
            {
                startLetter = e.target;
            }

            Colorize();
        }

        void ClearLetterColours(GameObject letterPress)
        {
            if (!letterPress.GetComponent<LetterPress>().colored)
            {
                letterPress.GetComponent<LetterPress>().NormalColours();
            }
        }

        private void gemReset(GameObject gem)
        {
            // Puts a gem back on its grey sprite and undoes whichever transform the current tween
            // type changes.
            gem.GetComponent<Image>().sprite = gem.GetComponent<Gem>().greyGem;
            if (tweenType == TweenType.rotate)
            {
                gem.transform.localRotation = Quaternion.identity;
            }

            if (tweenType == TweenType.pop)
            {
                gem.transform.localScale = new Vector3(1, 1, 1);
            }
        }

        private void gemTween(GameObject gem)
        {
            // Rotate turns the gem edge-on, 90 degrees about Y, and pop shrinks it to 0.3. On
            // completion iTween calls back by method name on this object, passing the gem, so
            // renaming OnCompleteGemRotation or OnCompleteGemScale breaks the callback.
            if (tweenType == TweenType.rotate)
            {
                iTween.RotateTo(gem, iTween.Hash("rotation", new Vector3(0, 90, 0),
                    "easetype", "spring", "time", tweenDuration, "onComplete", "OnCompleteGemRotation",
                    "onCompleteTarget", gameObject, "onCompleteParams", gem));
            }

            if (tweenType == TweenType.pop)
            {
                iTween.ScaleTo(gem, iTween.Hash("scale", new Vector3(0.3f, 0.3f, 0.3f), "easetype", "spring", "time",
                    tweenDuration, "onComplete", "OnCompleteGemScale", "onCompleteTarget", gameObject,
                    "onCompleteParams", gem));
            }
        }

        /// <summary>
        /// Runs once the gem is edge-on: it plays the click, swaps the letter to correct colours
        /// through a parent LetterPress, and bounces the gem back to zero rotation.
        /// </summary>
        private void OnCompleteGemRotation(GameObject gem)
        {
            EventManager.Instance.Dispatch(new SoundClipEvent {audioClip = clickSound});
            gem.GetComponentInParent<LetterPress>().CorrectColours();
            iTween.RotateTo(gem,
                iTween.Hash("rotation", new Vector3(0, 0, 0), "easetype", "easeOutBounce", "time", tweenDuration));
        }

        /// <summary>
        /// Plays the click, applies correct colours and bounces the gem back to full scale.
        /// </summary>
        private void OnCompleteGemScale(GameObject gem)
        {
            EventManager.Instance.Dispatch(new SoundClipEvent {audioClip = clickSound});
            gem.GetComponent<LetterPress>().CorrectColours();
            iTween.ScaleTo(gem, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "easetype", "easeOutBounce", "time",
                tweenDuration));
        }

        /// <summary>
        /// Recomputes the run from anchor to current letter each time a letter is entered, and
        /// needs a selected word. A non-empty run clears the word text and unlocked letters,
        /// highlights unlocked cells, rebuilds the text by appending each cell's letter, and
        /// replaces the word's letter list. If GridPattern returns no cells, the previous highlight
        /// and text stay, but currentWord becomes empty.
        /// </summary>
        void Colorize()
        {
            startPos = startLetter.GetComponent<LetterPress>().gridPos;
            endPos = currentLetter.GetComponent<LetterPress>().gridPos;
            List<GameObject> cells = gridPattern.ReturnObjects(LetterList, startPos, endPos);
            if (cells.Count != 0)
            {
                selectedWordText.GetComponentInChildren<TextMeshProUGUI>().text = "";
                LetterList.ForEach(ClearLetterColours);
            }

            for (int i = 0; i < cells.Count; i++)
            {
                if (!cells[i].GetComponent<LetterPress>().colored)
                {
                    ColorLetters(cells[i]);
                }
            }

            cells.ForEach(createString);
            // The list from GridPattern is assigned as it is, so later Clear calls on currentWord
            // empty this same list.
            selectedWordText.GetComponent<WordText>().currentWord = cells;
        }

        IEnumerator animateGem()
        {
            // Steps through the current run 0.05 seconds apart, tweening gems of unlocked letters
            // and restoring each cell's normal sprite.
            foreach (var letterPress in gridPattern.ReturnObjects(LetterList, startPos, endPos))
            {
                yield return new WaitForSeconds(0.05f);
                if (!letterPress.GetComponent<LetterPress>().colored)
                {
                    gemTween(letterPress.transform.GetComponentInChildren<Gem>().gameObject);
                }

                letterPress.GetComponent<Image>().sprite = letterPress.GetComponent<LetterPress>().normal;
            }
        }

        IEnumerator AnimateGemsWait(List<GameObject> letters)
        {
            yield return AnimateCorrectGems(letters);
        }

        IEnumerator AnimateCorrectGems(List<GameObject> letters)
        {
            // Waits tweenDuration before each gem, so a five-letter word at 0.12 seconds starts
            // its last gem at 0.6 seconds.
            foreach (var letter in letters)
            {
                yield return new WaitForSeconds(tweenDuration);
                gemTween(letter);
            }
        }

        void ColorLetters(GameObject letterPress)
        {
            // Highlight for a cell in the current drag; locked letters are not passed here.
            letterPress.GetComponent<Image>().sprite = letterPress.GetComponent<LetterPress>().selected;
            letterPress.GetComponent<LetterPress>().SelectedColours();
        }

        //Method para colorear palabras
        void OnSelectWord(SelectedWordEvent e)
        {
            // Runs before the reassignment, so it acts on the previously selected word.
            ClearIfOne();
            selectedWordText = e.target;
            ActivityObjects.ForEach(DisableWordText);
            selectedWordText.GetComponent<WordText>().selected = true;
            ActivityObjects.ForEach(ResetWord);
            selectedWordText.GetComponent<Image>().color = selectedWordColor;
            selectedWordText.GetComponentInChildren<TextMeshProUGUI>().text = "";
            selectedWordText.GetComponent<WordText>().currentWord.ForEach(ResetColored);
            selectedWordText.GetComponent<WordText>().currentWord.ForEach(ClearLetterColours);
            selectedWordText.GetComponent<WordText>().currentWord.Clear();
            iTween.ScaleTo(selectedWordText, iTween.Hash("scale", Vector3.one * 1.1f, "time", 0.2f));
            selectedWordText.transform.SetAsLastSibling();
            ActivityObjects.ForEach(ColorWordLetters);
        }

        void ColorWordLetters(GameObject wordText)
        {
            wordText.GetComponent<WordText>().currentWord.ForEach(ColorCurrentWordLetters);
        }

        void ColorCurrentWordLetters(GameObject letterPress)
        {
            SetColored(letterPress);
            letterPress.GetComponent<LetterPress>().CorrectColours();
        }

        void DisableWordText(GameObject wordText)
        {
            wordText.GetComponent<WordText>().selected = false;
        }

        void SetColored(GameObject letterPress)
        {
            letterPress.GetComponent<LetterPress>().colored = true;
        }

        void ResetColored(GameObject letterPress)
        {
            letterPress.GetComponent<LetterPress>().colored = false;
        }

        void createString(GameObject letterPress)
        {
            // Appends in run order, so the displayed text reads from the anchor to the current
            // letter.
            selectedWordText.GetComponentInChildren<TextMeshProUGUI>().text +=
                letterPress.GetComponentInChildren<TextMeshProUGUI>().text;
        }

        public override void OnEnable()
        {
            // Listeners are added here and removed in OnDisable in matching pairs, so a disabled
            // manager receives no input events.
            base.OnEnable();
            EventManager.Instance.AddListener<PointerEvent>(OnPointerEvent);
            EventManager.Instance.AddListener<SelectionEvent>(OnSelect);
            EventManager.Instance.AddListener<SelectedWordEvent>(OnSelectWord);
            EventManager.Instance.AddListener<CheckEvent>(OnCheck);
        }

        public override void OnDisable()
        {
            base.OnDisable();
            EventManager.Instance.RemoveListener<PointerEvent>(OnPointerEvent);
            EventManager.Instance.RemoveListener<SelectionEvent>(OnSelect);
            EventManager.Instance.RemoveListener<SelectedWordEvent>(OnSelectWord);
            EventManager.Instance.RemoveListener<CheckEvent>(OnCheck);
        }

        void OnDestroy()
        {
            // Running tweens are stopped first. The save is written only when the scene enables
            // saving, under the same key used in Start.
            if (iTween.Count() > 0)
            {
                iTween.Stop();
            }
            
            if(SD.enableSave)
                SaveLoadManager.Instance.Save<WordSearchSave>(SD.lessonID + SD.sceneID, Save);
        }

        /// <summary>
        /// Chooses how gems animate in gemTween, gemReset and the completion callbacks.
        /// </summary>
        public enum TweenType
        {
            rotate,
            pop
        }
    }
}
