/*
 * Runs a sentence-unscramble activity. Each sentence string from UnscrambleData is split on '#'
 * into word tiles plus one fixed trailing piece. The tiles are shuffled, and on Check the text of
 * each sentence's pieces, joined without separators, is compared with its source. Start's order
 * matters: the save is loaded, the base setup runs, sentences are built, saved correctness is
 * applied and solved sentences are frozen, SwitchPanel gets the objects, and only then is the
 * shuffle done. Save holds one entry per sentence, indexed like ActivityObjects.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace lib
{
    public class UnscrambleOld : MainManager
    {
        public GameObject sentencePrefab;
        public GameObject wordPrefab;
        public GameObject mainContainer;
        public UnscrambleData Data;
        
        public SceneData SD;

        public UnscrambleSave Save = new UnscrambleSave(); 

        [HideInInspector]
        public int wordSpaceH;
        
        public override void Start()
        {
            // A SceneData and an UnscrambleData must exist in the scene, since both are used
            // straight away.
            SD = FindObjectOfType(typeof(SceneData)) as SceneData;
            activityData = SD.activityData;

            Data = FindObjectOfType(typeof(UnscrambleData)) as UnscrambleData;

            SaveLoadManager.Instance.Load<UnscrambleSave>(SD.lessonID + SD.sceneID, Save);
          
            // Keeps the prefab's original right padding so ResetSentences can give word tiles back
            // their spacing after DisableObjects sets it to 7.
            wordSpaceH = wordPrefab.GetComponent<HorizontalLayoutGroup>().padding.right;

            base.Start();
            CreateSentences();
            // LoadActivity must follow CreateSentences, because a saved entry is matched to the
            // sentence at the same index of ActivityObjects.
            LoadActivity();
            (FindObjectOfType(typeof(SwitchPanel)) as SwitchPanel).Init(ActivityObjects);

            // Shuffling comes after loading, so sentences restored as correct keep their built
            // order; Shuffle skips them.
            Shuffle();

            if (activityData.isChecked)
                EventManager.Instance.Dispatch(new ColorKnobEvent());
        }

        public virtual void CreateSentences()
        {
            foreach (var line in Data.listOfSentences)
            {
                var sent = Instantiate(sentencePrefab);
                // Example: "The#cat#sat#." gives the tiles "The", "cat" and "sat", with "." as the
                // fixed piece.
                var words = new List<string>(line.Split('#'));

                for (int i = 0; i < words.Count; i++)
                {
                    var word = words[i];

                    // The last '#' segment is not a word tile; it goes into the sentence's own
                    // fixed child. This goes by position, so an earlier word equal to the last
                    // segment still gets its tile.
                    if (i != words.Count - 1)
                    {
                        var wordObject = Instantiate(wordPrefab);
                        wordObject.transform.GetChild(0).GetComponent<Text>().text = word;

                        // The tile holding the first segment is lowercased unless this sentence's
                        // index is in dontLowercaseFirst. The test compares text, so a later word
                        // equal to the first is lowercased too, and IndexOf gives duplicate
                        // sentences the index of the first copy.
                        if(!(Data.dontLowercaseFirst.Contains(Data.listOfSentences.IndexOf(line))) && word == words[0])
                            wordObject.transform.GetChild(0).GetComponent<Text>().text = wordObject.transform.GetChild(0).GetComponent<Text>().text.LowercaseFirst();
                        
                        wordObject.transform.SetParent(sent.transform,false);
                    }  
                    else
                    {
                        // Here the sentence's first child is still the prefab's fixed piece,
                        // because word tiles are appended after it.
                        sent.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = word;
                    }
                }
                
                
                foreach (var word in words)
                {
                    // stringText is every segment joined in source order, with no separator and
                    // the first word unchanged, e.g. "Thecatsat.".
                    sent.GetComponent<SentenceOld>().stringText += word;
                }
                
                sent.transform.SetParent(mainContainer.transform,false);
                ActivityObjects.Add(sent);
            }
            
            foreach (var sentence in ActivityObjects)
            {
                foreach (Transform t in sentence.transform) {
                    if (!t.GetComponent<Word>())
                    {
                        // Moves the fixed piece behind the tiles. From here on, GetChild(0) of a
                        // sentence is a word tile, which DisableObjects and ResetSentences rely
                        // on.
                        t.SetSiblingIndex(sentence.transform.childCount - 1);
                    }
                }
                LayoutRebuilder.ForceRebuildLayoutImmediate(sentence.GetComponent<RectTransform>());
            }
        }

        public void LoadActivity()
        {
            // An empty save restores nothing. Otherwise Save.sentences needs at least as many
            // entries as there are sentences.
            if(Save.sentences.Count != 0)
                ActivityObjects.ForEach(LoadSentencesSave);
                    
            ActivityObjects.ForEach(DisableObjects);
        }

        public virtual void LoadSentencesSave(GameObject obj)
        {
            obj.GetComponent<SentenceOld>().isCorrect = Save.sentences[ActivityObjects.IndexOf(obj)].isCorrect;
            
            if (obj.GetComponent<SentenceOld>().isCorrect)
                obj.AddComponent<CorrectKnob>();
        }

        public virtual void SaveSentences(GameObject obj)
        {
            // Appends, so callers clear Save.sentences first to keep entry i paired with sentence
            // i.
            var sentenceSave = new SentenceSave();
            
            sentenceSave.stringText = obj.GetComponent<SentenceOld>().stringText;
            sentenceSave.isCorrect = obj.GetComponent<SentenceOld>().isCorrect;
            
            Save.sentences.Add(sentenceSave);
        }


        public virtual void DisableObjects(GameObject obj)
        {
            if(obj.GetComponent<SentenceOld>().isCorrect)
            {
                // A solved sentence is collapsed: no spacing, padding 7 on every child, and the
                // fixed piece's left padding set to -5 so it sits close to the last word.
                obj.GetComponent<HorizontalLayoutGroup>().spacing = 0;

                foreach (Transform t in obj.transform)
                {
                    if (t.gameObject.GetComponent<Word>()){
                        t.gameObject.GetComponent<Word>().enabled = false;
                        t.gameObject.SetAlpha(0);
                    }

                    t.gameObject.GetComponent<HorizontalLayoutGroup>().padding.right = 7;
                    t.gameObject.GetComponent<HorizontalLayoutGroup>().padding.left = 7;
                
                    if (t.transform.GetSiblingIndex() == obj.transform.childCount - 1)
                        t.gameObject.GetComponent<HorizontalLayoutGroup>().padding.left = -5;
                }
                
                // Since CreateSentences moved the fixed piece to the end, this is the first word
                // tile's text, which gets UppercaseFirst once the sentence is solved.
                obj.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = obj.transform.GetChild(0).GetChild(0).GetComponent<Text>().text.UppercaseFirst();
            }
            
            LayoutRebuilder.ForceRebuildLayoutImmediate(obj.GetComponent<RectTransform>());
        }

        public virtual void CheckIfCorrect(GameObject obj)
        {
            // Joins the child texts in their current order, fixed piece included, and tests the
            // growing string after each child. The string is compared as built and after
            // UppercaseFirst, because the first tile was lowercased at creation. Example: "the",
            // "cat", "sat", "." builds "thecatsat.".
            var str = "";
                    
            foreach (Transform t in obj.transform)
            {
                str += t.GetChild(0).GetComponent<Text>().text;

                if (obj.GetComponent<SentenceOld>().stringText == str || obj.GetComponent<SentenceOld>().stringText == str.UppercaseFirst())
                {
                    obj.GetComponent<SentenceOld>().isCorrect = true;
                    obj.AddComponent<CorrectKnob>();
                    activityData.score++;
                } 
            }
        }

        /// <summary>
        /// The Check button: unsolved sentences in the right order score and freeze, the save is
        /// rebuilt and the knobs are coloured, solved sentences as correct.
        /// </summary>
        protected override void SetCheck(CheckEvent e)
        {
            // Only unsolved sentences are checked, so solved ones do not score again.
            ActivityObjects.Where(o => !o.GetComponentInChildren<SentenceOld>(true).isCorrect).ToList().ForEach(CheckIfCorrect);
            // Sentences solved before keep their correct colour: ColorKnobs removes the marker it uses.
            ActivityObjects.Where(o => o.GetComponentInChildren<SentenceOld>(true).isCorrect && !o.GetComponent<CorrectKnob>()).ToList().ForEach(o => o.AddComponent<CorrectKnob>());
            // The save is rebuilt from scratch in ActivityObjects order, and then newly solved
            // sentences are frozen.
            Save.sentences.Clear();
            ActivityObjects.ForEach(SaveSentences);
            ActivityObjects.ForEach(DisableObjects);
            base.SetCheck(e);
            EventManager.Instance.Dispatch(new ColorKnobEvent());
        }

        public override void OnRestart(RestartEvent e)
        {
            // Every sentence is reset, solved or not, before Shuffle, so all are reshuffled; the
            // save is then rebuilt with every sentence unsolved.
            ActivityObjects.ForEach(ResetSentences);
            Shuffle();
            
            Save.sentences.Clear();
            ActivityObjects.ForEach(SaveSentences);
            EventManager.Instance.Dispatch(new ResetKnobEvent());
        }

        public virtual void ResetSentences(GameObject obj)
        {
            var words = new List<string>(Data.listOfSentences[ActivityObjects.IndexOf(obj)].Split('#'));
            
            // Runs before the shuffle, so in a solved sentence the first child is its first word,
            // capitalised by DisableObjects; it is lowercased again unless the index is in
            // dontLowercaseFirst.
            if(!(Data.dontLowercaseFirst.Contains(ActivityObjects.IndexOf(obj))) && obj.transform.GetChild(0).GetChild(0).GetComponent<Text>().text == words[0])
                obj.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = obj.transform.GetChild(0).GetChild(0).GetComponent<Text>().text.LowercaseFirst();
                    
            obj.GetComponent<HorizontalLayoutGroup>().spacing = 7;
            obj.GetComponent<SentenceOld>().isCorrect = false;
            

            foreach (Transform t in obj.transform)
            {
                if (t.gameObject.GetComponent<Word>())
                {
                    t.gameObject.GetComponent<Word>().enabled = true;
                    t.gameObject.SetAlpha(255);
                            
                    // Word tiles get back the prefab padding and the fixed piece gets 15, undoing
                    // DisableObjects.
                    t.gameObject.GetComponent<HorizontalLayoutGroup>().padding.right = wordSpaceH;
                    t.gameObject.GetComponent<HorizontalLayoutGroup>().padding.left = wordSpaceH;
                }
                else
                {
                    t.gameObject.GetComponent<HorizontalLayoutGroup>().padding.right = 15;
                    t.gameObject.GetComponent<HorizontalLayoutGroup>().padding.left = 15;
                }
            }
            
            LayoutRebuilder.ForceRebuildLayoutImmediate(obj.GetComponent<RectTransform>());
        }

        public virtual void Shuffle()
        {
            foreach (var sentence in ActivityObjects) 
            {
                if(!sentence.GetComponent<SentenceOld>().isCorrect)
                {
                    swapWords(sentence);
                }
            }
        }

        private void swapWords(GameObject sentence)
        {
            foreach (Transform t in sentence.transform) 
            {
                // Each child moves to a random index from 0 to childCount - 1, and the fixed piece
                // is then put back at the end.
                t.SetSiblingIndex(UnityEngine.Random.Range(0, sentence.transform.childCount));
            }
            
            string str = string.Empty;
            
            foreach (Transform t in sentence.transform) 
            {
                if(!t.GetComponent<Word>())
                    t.SetSiblingIndex(sentence.transform.childCount - 1);
            }
           
            foreach (Transform t in sentence.transform) 
                str += t.GetChild(0).GetComponent<Text>().text; //Create the string representation
            
            // If the shuffle rebuilt the correct sentence, it shuffles again by recursion, unless
            // the tiles have only one possible order (one word, or only identical words).
            if(sentence.GetComponent<SentenceOld>().stringText == str.UppercaseFirst() && sentence.GetComponentsInChildren<Word>(true).Select(w => w.transform.GetChild(0).GetComponent<Text>().text).Distinct().Count() > 1)
            {
                swapWords(sentence);
            }
        }
        
        private void OnDestroy()
        {
            // Writes the save back under the key it was loaded from, but only when SceneData
            // allows saving.
            if(SD.enableSave)
                SaveLoadManager.Instance.Save<UnscrambleSave>(SD.lessonID + SD.sceneID, Save);
        }
    }
}
