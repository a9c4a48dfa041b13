/*
 * Builds the vocabulary screen for one lesson from an XML word list. Start loads saved progress
 * and favourites, finds the child element whose name equals LessonNumber, and creates one
 * WordContainer prefab per word, general word and phrase under this transform. Words and Phrases
 * are the tabs the user switches between. AllWords keeps every container in load order and is the
 * index space shared by the example popup and hasPlayedList. Play-all is a queue in PlayAllList:
 * FindNextWordToPlay clicks its head entry, RemoveCurrentPlayedSoundFromList drops it, and the
 * queue rolls on from words into phrases. Played flags and favourites are written back in
 * OnDestroy.
 */
using System;
using System.Collections.Generic;
using lib;
using UnityEngine;
using UnityEngine.UI;
using System.Xml;
using DG.Tweening;

public class AddWords : MonoBehaviour
{
    public float maxAvailableWidthForEnglish = 500;
    /// <summary>
    /// Overwritten by SetWordPositions on every call, as 1050 minus the English column width minus
    /// space, so a value set in the inspector does not last.
    /// </summary>
    public float maxAvailableWidthForGreek = 500;
    /// <summary>
    /// Extra width added to the English column, and also subtracted from the Greek column budget in
    /// SetWordPositions.
    /// </summary>
    public float space = 50;
    public string wordlistXMLLoadPath;
    /// <summary>
    /// Static handle to this instance, assigned in Start and not in Awake, so other scripts can use
    /// it only after this Start has run.
    /// </summary>
    public static AddWords AddWordsVars;
    /// <summary>
    /// Filled by LoadWords with both word and general-word containers, so this tab shows the two
    /// sections together.
    /// </summary>
    List<GameObject> Words = new List<GameObject>();
    List<GameObject> GeneralWords = new List<GameObject>();
    List<GameObject> Phrases = new List<GameObject>();
    public string LessonNumber;
    /// <summary>
    /// The XML element of the lesson being shown; the Load and Show methods query its word,
    /// generalWord and phrase children.
    /// </summary>
    public XmlNode CurrentLesson;
    /// <summary>
    /// Always points at one of Words, GeneralWords or Phrases. Other methods compare it by
    /// reference to tell which view is showing.
    /// </summary>
    public List<GameObject> CurrentActiveList;
    /// <summary>
    /// Every container in creation order: words, then general words, then phrases. ShowPopUp's
    /// section thresholds and the hasPlayedList indexes depend on this order.
    /// </summary>
    List<GameObject> AllWords = new List<GameObject>();
    public List<GameObject> SpellingTraps = new List<GameObject>();
    public List<GameObject> PlayAllList = new List<GameObject>();
    /// <summary>
    /// One flag per AllWords entry, at the same index, set when that entry's audio has played.
    /// </summary>
    public List<bool> hasPlayedList = new List<bool>();
    private GameObject title;
    public Button wordsBtn;
    public Button generalWordsBtn;
    public Button phrasesBtn;
    [SerializeField] private ArrangeTabs topBar;
    private Button currentButtonClicked;
    public GameObject wordContainerPrefab;
    public GameObject titlePrefab;
    XmlDocument xmlDoc;
    XmlElement baseNode;
    int nNodes;
    public Sprite favouriteOff;
    public Sprite favouriteOn;
    public GameObject examplePopUp;
    /// <summary>
    /// Index into AllWords of the entry shown in the example popup, used by the popup's favourite,
    /// play, next and previous handlers.
    /// </summary>
    private int currentShowingExampleIndex;
    public Button PlayAllBtn;
    public Button PauseAllBtn;
    public Button StopAllBtn;
    public GameObject spellingTrapsPanel;
    public Button spellingTrapsBtn;
    public GameObject rightButtonsPanel;
    public VocabularySave Save = new VocabularySave();
    public FavouriteSave favouriteSave = new FavouriteSave();
    public ActivityData activityData = new ActivityData();
    /// <summary>
    /// True while a play-all run is in progress. ActivateCurrentListWords keeps the PlayAllList
    /// queue only while this is set.
    /// </summary>
    public bool playAllClicked;
    public SceneData SD;
    
    void Awake()
    {
        // Uses MainSettings' default folder when no base path was set in the inspector; either way
        // the same XML file name is appended.
        wordlistXMLLoadPath = string.IsNullOrEmpty(wordlistXMLLoadPath) 
            ? MainSettings.Instance.DEFAULT_PATH + "/Assets/ILikeJuniorBVocabulary.xml" 
            : wordlistXMLLoadPath + "/Assets/ILikeJuniorBVocabulary.xml";
        // Falls back to the lesson chosen in SaveLoadManager, so a scene can pin a lesson by
        // setting LessonNumber in the inspector.
        if (string.IsNullOrEmpty(LessonNumber))
        {
            LessonNumber = SaveLoadManager.Instance.lessonID;
        }
    }
    void Start() {
        SD = (SceneData) FindObjectOfType(typeof(SceneData));
        activityData = SD.activityData;
        // Progress is stored under a key made of the scene's lessonID followed by its sceneID, so
        // each lesson scene keeps its own played flags.
        SaveLoadManager.Instance.Load<VocabularySave>(SD.lessonID + SD.sceneID, Save);
        SaveLoadManager.Instance.Load<FavouriteSave>("FavouriteSave", favouriteSave);
        // Copied into a new list so marking words as played does not change Save until OnDestroy
        // copies the list back.
        hasPlayedList = new List<bool>(Save.hasPlayedList);
        AddWordsVars = this;
        xmlDoc = new XmlDocument();
        // With no resolver, the XML loader does not fetch external resources such as DTDs while
        // reading the file.
        xmlDoc.XmlResolver = null;
        xmlDoc.Load(wordlistXMLLoadPath);
        baseNode = xmlDoc.DocumentElement;
        nNodes = baseNode.ChildNodes.Count;
        // Scans the lesson elements for the first one named LessonNumber. If none matches, no
        // containers are created and no view is shown.
        for (int i = 0; i < nNodes; i++) {
            CurrentLesson   = baseNode.ChildNodes[i];
            if (baseNode.ChildNodes[i].Name == LessonNumber) {
                // LoadWords must run before LoadPhrases so AllWords holds words and general words
                // ahead of phrases.
                LoadWords();
                LoadPhrases();
                // Opens the words tab if the lesson has any words or general words, otherwise the
                // phrases tab. A lesson with neither shows no view.
                if (CurrentLesson.SelectNodes("word").Count != 0 || CurrentLesson.SelectNodes("generalWord").Count != 0) {
                    ShowWords();
                } else if (CurrentLesson.SelectNodes("phrase").Count != 0){
                    ShowPhrases();
                }
                break;
            }
        }
        // The popup's buttons are wired once here; each handler reads currentShowingExampleIndex
        // to find the entry it acts on.
        examplePopUp.GetComponentInChildren<ExamplePopup>().favouriteBtn.GetComponent<Button>().onClick.AddListener(OnPopUpFavouriteClick);
        examplePopUp.GetComponentInChildren<ExamplePopup>().playBtn.GetComponent<Button>().onClick.AddListener(OnPopUpPlayClick);
        examplePopUp.GetComponentInChildren<ExamplePopup>().nextWord.onClick.AddListener(OnPopUpNextWordClick);
        examplePopUp.GetComponentInChildren<ExamplePopup>().previousWord.onClick.AddListener(OnPopUpPreviousWordClick);
        // Runs after loading so that a new save gets exactly one false flag per AllWords entry.
        RestoreHasPlayedList();
        // The popup stays hidden until ShowPopUp opens it.
        examplePopUp.SetActive(false);
    }
    void LoadWords() {
        // Only the button's interactable state changes here; the loop below then creates no word
        // containers.
        if (CurrentLesson.SelectNodes("word").Count == 0) {
            wordsBtn.interactable = false;
        }
        for (int i = 0; i < CurrentLesson.SelectNodes("word").Count; i++) {
            GameObject word = Instantiate(wordContainerPrefab, transform);
            word.name = LessonNumber + "W" + (i + 1);
            var container = word.GetComponent<WordContainer>();
            // A saved favourite matches on the English text as shown (real line breaks) and the lesson id.
            for (int j = 0; j < favouriteSave.favouriteList.Count; j++) {
                if (favouriteSave.favouriteList[j].EnglishWord == CurrentLesson.SelectNodes("word")[i].SelectSingleNode("wordEnglish").InnerText.Replace(@"\n", "\n") &&
                    favouriteSave.favouriteList[j].lesson == SaveLoadManager.Instance.lessonID) {
                    container.favourite.sprite = favouriteOn;
                    container.isFavourite = true;
                }
            }
            // Numbering rule: in lesson "ChL" words count from 1. In other lessons the first word
            // has no number and the rest count from 1, so the third word (i = 2) shows "2.".
            if (LessonNumber == "ChL") {
                container.wordNumber.text = (i + 1).ToString() + ".";
            } else if (i != 0) {
                container.wordNumber.text = (i).ToString () + ".";
            }
            else {
                container.wordNumber.text = "";
            }
            // An empty spellingTrapIndexes element means the entry has no traps. Otherwise the
            // text is split on commas, for example "1,3" becomes {"1", "3"}, and the container
            // joins SpellingTraps.
            if (CurrentLesson.SelectNodes("word")[i].SelectSingleNode("spellingTrapIndexes").InnerText != "") {
                SpellingTraps.Add(word);
                container.spellingTrapIndexes = CurrentLesson.SelectNodes("word")[i].SelectSingleNode("spellingTrapIndexes").InnerText.Split(',');
            }
            // The XML stores line breaks as the two characters backslash and n; they are replaced
            // with real newlines before display.
            container.wordEnglish.text = CurrentLesson.SelectNodes("word")[i].SelectSingleNode("wordEnglish").InnerText.Replace(@"\n", "\n");
            container.wordGreek.text = CurrentLesson.SelectNodes("word")[i].SelectSingleNode("wordGreek").InnerText.Replace(@"\n", "\n");
            container.exampleText = CurrentLesson.SelectNodes("word")[i].SelectSingleNode("wordExample").InnerText.Replace(@"\n", "\n");
            container.imageName = CurrentLesson.SelectNodes("word")[i].SelectSingleNode("imageName").InnerText;
            AllWords.Add(word);
            Words.Add(word);
        }
        // The "General Words" heading is created only when general words exist. It sits as a child
        // between the word and general-word containers, but it is in none of the lists.
        if (CurrentLesson.SelectNodes("generalWord").Count != 0) {
            title = Instantiate(titlePrefab, transform);
            title.transform.GetChild(0).GetComponent<Text>().text = "General Words";
            title.transform.GetChild(1).GetComponent<Text>().text = "Γενικές Λέξεις";
        }
        for (int i = 0; i < CurrentLesson.SelectNodes("generalWord").Count; i++) {
            GameObject word = Instantiate(wordContainerPrefab, transform);
            word.name = LessonNumber + "GW" + (i + 1);
            var container = word.GetComponent<WordContainer>();
            for (int j = 0; j < favouriteSave.favouriteList.Count; j++) {
                if (favouriteSave.favouriteList[j].EnglishWord == CurrentLesson.SelectNodes("generalWord")[i].SelectSingleNode("generalWordEnglish").InnerText.Replace(@"\n", "\n") &&
                    favouriteSave.favouriteList[j].lesson == SaveLoadManager.Instance.lessonID) {
                    container.favourite.sprite = favouriteOn;
                    container.isFavourite = true;
                }
            }
            if (CurrentLesson.SelectNodes("generalWord")[i].SelectSingleNode("spellingTrapIndexes").InnerText != "") {
                SpellingTraps.Add(word);
                container.spellingTrapIndexes = CurrentLesson.SelectNodes("generalWord")[i].SelectSingleNode("spellingTrapIndexes").InnerText.Split(',');
            }
            // General-word numbers continue from the words. With 5 words in a non-"ChL" lesson,
            // the first general word is 5 + 0 = "5.", following the last word's "4.". In "ChL" it
            // is 5 + 0 + 1 = "6.". With no words they start at "1.".
            if (CurrentLesson.SelectNodes("word").Count != 0) {
                if (LessonNumber != "ChL") {
                    container.wordNumber.text = (CurrentLesson.SelectNodes("word").Count + i).ToString() + ".";
                } else {
                    container.wordNumber.text = (CurrentLesson.SelectNodes("word").Count + i + 1).ToString() + ".";
                }
                
            }
            else {
                container.wordNumber.text = (i + 1).ToString () + ".";
            }
            container.wordEnglish.text = CurrentLesson.SelectNodes("generalWord")[i].SelectSingleNode("generalWordEnglish").InnerText.Replace(@"\n", "\n");
            container.wordGreek.text = CurrentLesson.SelectNodes("generalWord")[i].SelectSingleNode("generalWordGreek").InnerText.Replace(@"\n", "\n");
            container.exampleText = CurrentLesson.SelectNodes("generalWord")[i].SelectSingleNode("generalWordExample").InnerText.Replace(@"\n", "\n");
            container.imageName = CurrentLesson.SelectNodes("generalWord")[i].SelectSingleNode("imageName").InnerText;
            AllWords.Add(word);
            // General words go into Words and not GeneralWords, so the words tab lists both
            // sections.
            Words.Add(word);
        }
        // Sizes the columns once for the combined word and general-word list.
        SetWordPositions(Words);
    }
    void LoadGeneralWords() {
        if (CurrentLesson.SelectNodes("generalWord").Count == 0) {
            generalWordsBtn.interactable = false;
        } else if (CurrentLesson.SelectNodes("generalWord").Count == 1) {
            generalWordsBtn.GetComponentInChildren<Text>().text = "General word";
        }
        else {
            generalWordsBtn.GetComponentInChildren<Text>().text = "General words";
        }
        for (int i = 0; i < CurrentLesson.SelectNodes("generalWord").Count; i++) {
            GameObject word = Instantiate(wordContainerPrefab, transform);
            word.name = LessonNumber + "GW" + (i + 1);
            var container = word.GetComponent<WordContainer>();
            for (int j = 0; j < favouriteSave.favouriteList.Count; j++) {
                if (favouriteSave.favouriteList[j].EnglishWord == CurrentLesson.SelectNodes("generalWord")[i].SelectSingleNode("generalWordEnglish").InnerText.Replace(@"\n", "\n") &&
                    favouriteSave.favouriteList[j].lesson == SaveLoadManager.Instance.lessonID) {
                    container.favourite.sprite = favouriteOn;
                    container.isFavourite = true;
                }
            }
            if (CurrentLesson.SelectNodes("generalWord")[i].SelectSingleNode("spellingTrapIndexes").InnerText != "") {
                SpellingTraps.Add(word);
                container.spellingTrapIndexes = CurrentLesson.SelectNodes("generalWord")[i].SelectSingleNode("spellingTrapIndexes").InnerText.Split(',');
            }
            if (CurrentLesson.SelectNodes("word").Count != 0) {
                if (LessonNumber != "ChL") {
                    container.wordNumber.text = (CurrentLesson.SelectNodes("word").Count + i).ToString() + ".";
                } else {
                    container.wordNumber.text = (CurrentLesson.SelectNodes("word").Count + i + 1).ToString() + ".";
                }
                
            }
            else {
                container.wordNumber.text = (i + 1).ToString () + ".";
            }
            container.wordEnglish.text = CurrentLesson.SelectNodes("generalWord")[i].SelectSingleNode("generalWordEnglish").InnerText.Replace(@"\n", "\n");
            container.wordGreek.text = CurrentLesson.SelectNodes("generalWord")[i].SelectSingleNode("generalWordGreek").InnerText.Replace(@"\n", "\n");
            container.exampleText = CurrentLesson.SelectNodes("generalWord")[i].SelectSingleNode("generalWordExample").InnerText.Replace(@"\n", "\n");
            container.imageName = CurrentLesson.SelectNodes("generalWord")[i].SelectSingleNode("imageName").InnerText;
            AllWords.Add(word);
            GeneralWords.Add(word);
        }
        SetWordPositions(GeneralWords);
    }
    void LoadPhrases() {
        for (int i = 0; i < CurrentLesson.SelectNodes("phrase").Count; i++) {
            GameObject word = Instantiate(wordContainerPrefab, transform);
            word.name = LessonNumber + "P" + (i + 1);
            var container = word.GetComponent<WordContainer>();
            for (int j = 0; j < favouriteSave.favouriteList.Count; j++) {
                if (favouriteSave.favouriteList[j].EnglishWord == CurrentLesson.SelectNodes("phrase")[i].SelectSingleNode("phraseEnglish").InnerText.Replace(@"\n", "\n") &&
                    favouriteSave.favouriteList[j].lesson == SaveLoadManager.Instance.lessonID) {
                    container.favourite.sprite = favouriteOn;
                    container.isFavourite = true;
                }
            }
            if (CurrentLesson.SelectNodes("phrase")[i].SelectSingleNode("spellingTrapIndexes").InnerText != "") {
                SpellingTraps.Add(word);
                container.spellingTrapIndexes = CurrentLesson.SelectNodes("phrase")[i].SelectSingleNode("spellingTrapIndexes").InnerText.Split(',');
            }
            // Phrases show a bullet instead of a number.
            container.wordNumber.text = "•";
            container.wordEnglish.text = CurrentLesson.SelectNodes("phrase")[i].SelectSingleNode("phraseEnglish").InnerText.Replace(@"\n", "\n");
            container.wordGreek.text = CurrentLesson.SelectNodes("phrase")[i].SelectSingleNode("phraseGreek").InnerText.Replace(@"\n", "\n");
            container.exampleText = CurrentLesson.SelectNodes("phrase")[i].SelectSingleNode("phraseExample").InnerText.Replace(@"\n", "\n");
            container.imageName = CurrentLesson.SelectNodes("phrase")[i].SelectSingleNode("imageName").InnerText;
            AllWords.Add(word);
            Phrases.Add(word);
        }
        // Phrases are sized as their own group, so their columns can differ from those of the
        // words tab.
        SetWordPositions(Phrases);
    }
    /// <summary>
    /// Gives every container in the list the same English and Greek column widths. English is set
    /// to maxAvailableWidthForEnglish as soon as any English text has a positive preferred width,
    /// and stays 0 only for empty texts or an empty list. Greek follows the same rule with the
    /// budget computed below.
    /// </summary>
    void SetWordPositions(List<GameObject> List) {
        float finalWidthEnglish = 0f;
        foreach (GameObject cur in List) {
            if (cur.GetComponent<WordContainer>() != null) {
                if (cur.GetComponent<WordContainer>().wordEnglish.preferredWidth > finalWidthEnglish) {
                    if (cur.GetComponent<WordContainer>().wordEnglish.preferredWidth < maxAvailableWidthForEnglish) {
                        finalWidthEnglish = maxAvailableWidthForEnglish;
                    } else {
                        finalWidthEnglish = maxAvailableWidthForEnglish;
                    }
                }
            }
        }
        // With the defaults this gives 1050 - 500 - 50 = 500 for the Greek column.
        maxAvailableWidthForGreek = 1050 - finalWidthEnglish - space;
        float finalWidthGreek = 0f;
        foreach (GameObject cur in List) {
            if (cur.GetComponent<WordContainer>() != null) {
                if (cur.GetComponent<WordContainer>().wordGreek.preferredWidth > finalWidthGreek) {
                    if(cur.GetComponent<WordContainer>().wordGreek.preferredWidth < maxAvailableWidthForGreek){
                        finalWidthGreek = maxAvailableWidthForGreek;
                    } else {
                        finalWidthGreek = maxAvailableWidthForGreek;
                    }
                }
            }
        }
        foreach (GameObject cur in List) {
            if (cur.GetComponent<WordContainer>() != null) {
                // English width gets space added and Greek width a fixed 30, for example 550 and
                // 530 with the defaults. Each text keeps its current rect height.
                cur.GetComponent<WordContainer>().wordEnglish.rectTransform.sizeDelta = new Vector2(finalWidthEnglish + space, cur.GetComponent<WordContainer>().wordEnglish.rectTransform.rect.height);
                cur.GetComponent<WordContainer>().wordGreek.rectTransform.sizeDelta = new Vector2(finalWidthGreek + 30, cur.GetComponent<WordContainer>().wordGreek.rectTransform.rect.height);
            }
        }
    }

    public void ShowWords() {
        // Re-enables the previous tab button, then disables this one, so the active tab's button
        // cannot be clicked again.
        EnablePreviousClickedButton();
        currentButtonClicked = wordsBtn;
        wordsBtn.interactable = false;
        topBar.ActivateWords();
        CurrentActiveList = Words;
        // Hides every child, the title included, and shows only the list entries, which is why the
        // title is switched back on after this call.
        ActivateCurrentListWords();
        if (title) { 
            title.SetActive(true);
        }
        // With no phrases in the lesson, both the phrases button and its inactive counterpart are
        // hidden.
        if (CurrentLesson.SelectNodes("phrase").Count == 0) {
            GameObject.Find("PhrasesButtonInactive").SetActive(false);
            phrasesBtn.gameObject.SetActive(false);
        }
    }
    public void ShowGeneralWords() {
        EnablePreviousClickedButton();
        currentButtonClicked = generalWordsBtn;
        generalWordsBtn.interactable = false;
        CurrentActiveList = GeneralWords;
        ActivateCurrentListWords();
        // During play-all the layout is rebuilt first, so the queue's entries have final positions
        // before FindNextWordToPlay reads them for scrolling.
        if (playAllClicked) {
            LayoutRebuilder.ForceRebuildLayoutImmediate(this.GetComponent<RectTransform>());
            SetPlayAllList();
            FindNextWordToPlay();
        }
    }
    /// <summary>
    /// Also reached from FindNextWordToPlay when a play-all over the words tab runs out, so the run
    /// continues into the phrases.
    /// </summary>
    public void ShowPhrases() {
        EnablePreviousClickedButton();
        currentButtonClicked = phrasesBtn;
        phrasesBtn.interactable = false;
        topBar.ActivatePhrases();
        CurrentActiveList = Phrases;
        ActivateCurrentListWords();
        if (title) { 
            title.SetActive(false);
        }
        // Rebuilds the layout, refills the play-all queue from Phrases and plays its first entry.
        if (playAllClicked) {
            LayoutRebuilder.ForceRebuildLayoutImmediate(this.GetComponent<RectTransform>());
            SetPlayAllList();
            FindNextWordToPlay();
        }
    }

    public void ShowPopUp(GameObject currentWordClicked) {
        // The true argument lets GetComponentInChildren find the popup script even while the popup
        // is inactive.
        ExamplePopup Popup = examplePopUp.GetComponentInChildren<ExamplePopup>(true);
        PlayOneWord.PlayOneWordVars.ResetPreviousPlayingAudio();
        // Opening the popup ends any play-all run and stops current audio.
        EmptyPlayAllList();
        playAllClicked = false;
        currentShowingExampleIndex = AllWords.IndexOf(currentWordClicked);
        // Picks the tab that holds the clicked entry from its place in AllWords. With 5 words and
        // 3 general words, Words.Count is 8, so index 6 opens the words tab. Index 8 opens the
        // phrases tab while GeneralWords is empty.
        if (currentShowingExampleIndex < Words.Count) {
            if (CurrentActiveList != Words) {
                ShowWords();
            }
        } else if (currentShowingExampleIndex < Words.Count + GeneralWords.Count) {
            if (CurrentActiveList != GeneralWords) {
                ShowGeneralWords();
            }
        } else {
            if (CurrentActiveList != Phrases) {
                ShowPhrases();
            }
        }
        examplePopUp.SetActive(true);
        // The previous button is dimmed to half alpha and disabled only on the first entry of
        // AllWords.
        if (currentShowingExampleIndex == 0 && LessonNumber.Substring(0,1) == "L" || currentShowingExampleIndex == 0 && LessonNumber.Substring(0,1) != "L") {
            Popup.previousWord.interactable = false;
            Popup.previousWord.GetComponent<CanvasGroup>().alpha = 0.5f;
        } else {
            Popup.previousWord.interactable = true;
            Popup.previousWord.GetComponent<CanvasGroup>().alpha = 1;
        }
        // The next button is disabled on the last AllWords entry, so next and previous walk across
        // section boundaries.
        if (currentShowingExampleIndex == AllWords.Count - 1) {
            Popup.nextWord.interactable = false;
            Popup.nextWord.GetComponent<CanvasGroup>().alpha = 0.5f;
        } else {
            Popup.nextWord.interactable = true;
            Popup.nextWord.GetComponent<CanvasGroup>().alpha = 1;
        }
        Popup.number.text = currentWordClicked.GetComponent<WordContainer>().wordNumber.text;
        Popup.EnglishText.text = currentWordClicked.GetComponent<WordContainer>().wordEnglish.text;
        Popup.GreekText.text = currentWordClicked.GetComponent<WordContainer>().wordGreek.text;
        Popup.exampleText.text = currentWordClicked.GetComponent<WordContainer>().exampleText;
        WordImages WordImagesScript = FindAndPlayClip.FindAndPlayClipVars.audioClipsContainer.GetComponent<WordImages>();
        Sprite targetImage;
        // An entry without an imageName is looked up by its displayed English text instead.
        if (currentWordClicked.GetComponent<WordContainer>().imageName == "") {
            targetImage = WordImagesScript.GetImage(currentWordClicked.GetComponent<WordContainer>().wordEnglish.text);
        } else {
            targetImage = WordImagesScript.GetImage(currentWordClicked.GetComponent<WordContainer>().imageName);
        }
        // The image is made transparent first, so an entry with no image does not keep showing the
        // previous entry's sprite.
        examplePopUp.GetComponentInChildren<ExamplePopup>().exampleImage.ChangeAlpha(0f);
        if (targetImage) {
            Popup.exampleImage.sprite = targetImage;
            Popup.exampleImage.ChangeAlpha(1f);
        }
        if (currentWordClicked.GetComponent<WordContainer>().isFavourite) {
            Popup.favouriteBtn.sprite = favouriteOn;
        } else {
            Popup.favouriteBtn.sprite = favouriteOff;
        }
    }
    private void OnPopUpFavouriteClick() {
        GameObject currentWordClicked = AllWords[currentShowingExampleIndex];
        // Sets the popup icon from the state before the toggle, since
        // ChangeVocabularyFavouriteValue below flips isFavourite.
        if(currentWordClicked.GetComponentInParent<WordContainer>().isFavourite == false) {
            examplePopUp.GetComponentInChildren<ExamplePopup>().favouriteBtn.sprite = favouriteOn;
        }
        else {
            examplePopUp.GetComponentInChildren<ExamplePopup>().favouriteBtn.sprite = favouriteOff;
        }
        ChangeVocabularyFavouriteValue(currentWordClicked);
    }
    private void OnPopUpPlayClick() {
        // Invoking the English text's button plays the entry the same way tapping it in the list
        // does.
        AllWords[currentShowingExampleIndex].GetComponent<WordContainer>().wordEnglish.GetComponent<Button>().onClick.Invoke();
    }
    private void OnPopUpNextWordClick() {
        if (currentShowingExampleIndex < AllWords.Count - 1) {
            PlayOneWord.PlayOneWordVars.ResetPreviousPlayingAudio();
            // The index is advanced before ShowPopUp, which also recomputes it from
            // AllWords.IndexOf.
            ShowPopUp(AllWords[++currentShowingExampleIndex]);
        }
    }
    private void OnPopUpPreviousWordClick() {
        if (currentShowingExampleIndex > 0) {
            PlayOneWord.PlayOneWordVars.ResetPreviousPlayingAudio();
            ShowPopUp(AllWords[--currentShowingExampleIndex]);
        }
    }
    public void ChangeIsFavouriteOn() {
        MainSettings.Instance.favouriteIsOn = true;
    }
    /// <summary>
    /// Toggles one container's favourite state and keeps favouriteSave in step. Entries are keyed
    /// by the displayed English text, which already has real newlines and so matches the comparison
    /// in the Load methods, together with SaveLoadManager's lessonID.
    /// </summary>
    public void ChangeVocabularyFavouriteValue(GameObject currentWordClicked) {
        if (currentWordClicked.GetComponentInParent<WordContainer>().isFavourite == true) { 
            currentWordClicked.GetComponent<WordContainer>().favourite.sprite = favouriteOff;
            currentWordClicked.GetComponentInParent<WordContainer>().isFavourite = false;
            for (int i = 0; i < favouriteSave.favouriteList.Count; i++) {
                if (favouriteSave.favouriteList[i].EnglishWord == currentWordClicked.GetComponent<WordContainer>().wordEnglish.text &&
                    favouriteSave.favouriteList[i].lesson == SaveLoadManager.Instance.lessonID) {
                    // Only the first matching entry is removed.
                    favouriteSave.favouriteList.RemoveAt(i);
                    break;
                }
            }
        } else {
            currentWordClicked.GetComponent<WordContainer>().favourite.sprite = favouriteOn;
            currentWordClicked.GetComponentInParent<WordContainer>().isFavourite = true;
            favouriteSave.favouriteList.Add(new FavouriteSaveContainer() { EnglishWord = currentWordClicked.GetComponent<WordContainer>().wordEnglish.text, lesson = SaveLoadManager.Instance.lessonID });
        }
    }

    public void TurnOffPlayAll() {
        playAllClicked = false;
    }
    public void EnablePreviousClickedButton() {
        if (currentButtonClicked != null) {
            currentButtonClicked.interactable = true;
        }
    }
    /// <summary>
    /// Advances play-all. It first checks whether every entry has played, then clicks the head of
    /// PlayAllList. When the queue is empty during play-all on the words tab and phrases exist, it
    /// switches to phrases. In any other case it ends the run and restores the Play button.
    /// </summary>
    public void FindNextWordToPlay() {
        CheckIfAllSoundsHasPlayed();
        PlayOneWord.PlayOneWordVars.ResetPreviousPlayingAudio();
        if (PlayAllList.Count != 0) {
            PlayOneWord.PlayOneWordVars.ResetHighlight();
            PlayAllList[0].GetComponent<WordContainer>().wordEnglish.GetComponent<Button>().onClick.Invoke();
            // Scrolls only when the entry is further than half the viewport height from the top.
            // For example, y = -900, entry height 100 and content height 2000 give 1 - (900 + 100)
            // / 2000 = 0.5.
            if (Mathf.Abs(PlayAllList[0].gameObject.transform.localPosition.y) > transform.parent.GetComponent<RectTransform>().rect.height / 2) {
                transform.parent.GetComponent<ScrollRect>().verticalNormalizedPosition    = (1 - (Mathf.Abs(PlayAllList[0].gameObject.transform.localPosition.y) + PlayAllList[0].gameObject.GetComponent<RectTransform>().rect.height) / (this.GetComponent<RectTransform>().rect.height));
            }
        } else if (playAllClicked && CurrentActiveList == Words && Phrases.Count != 0) {
            ShowPhrases();
        } else {
            if (playAllClicked) {
                PlayOneWord.PlayOneWordVars.ResetHighlight();
            }
            playAllClicked = false; 
            EnablePlayAllButton();
        }
    }
    public void RemoveCurrentPlayedSoundFromList() {
        // Removes the head of the queue, which FindNextWordToPlay has just played. An empty queue
        // is left alone.
        if (PlayAllList.Count != 0) {
            PlayAllList.RemoveAt(0);
        }
    }
    public void EmptyPlayAllList() {
        PlayAllList.Clear();
        EnablePlayAllButton();
    }
    /// <summary>
    /// When every flag is true, all flags are reset to false, attempts goes up by one and the
    /// activity is marked completed. An empty list counts as all played.
    /// </summary>
    private void CheckIfAllSoundsHasPlayed() {
        bool wordsHasPlayed = true;
        foreach (var cur in hasPlayedList) {
            if (cur == false) {
                wordsHasPlayed = false;
                break;
            }
        }
        if (wordsHasPlayed) {
            for (int i = 0; i < hasPlayedList.Count; i++) {
                hasPlayedList[i] = false;
            }
            activityData.attempts++;
            activityData.isCompleted = true;
        }
    }
    /// <summary>
    /// Marks the flag at the entry's AllWords index; an object not in AllWords changes nothing.
    /// </summary>
    public void SetCurrentWordHasPlayed(GameObject currentPlayedWord) {
        for (int i = 0; i < AllWords.Count; i++) {
            if (currentPlayedWord == AllWords[i]) {
                hasPlayedList[i] = true;
            }
        }
    }

    void RestoreHasPlayedList() {
        // A saved list that is not empty is kept as it is.
        if (hasPlayedList.Count == 0) {
            for (int i = 0; i < AllWords.Count; i++) {
                hasPlayedList.Add(false);
            }
        }
    }
    /// <summary>
    /// Shows Play, hides Pause and disables Stop, the idle state of the play-all controls.
    /// </summary>
    void EnablePlayAllButton() {
        PlayAllBtn.gameObject.SetActive(true);
        StopAllBtn.interactable = false;
        PauseAllBtn.gameObject.SetActive(false);
    }
    /// <summary>
    /// Starts play-all from the top of the scroll view. The queue is copied from the current list
    /// only when it is empty, so a run that is already queued keeps its remaining entries.
    /// </summary>
    public void SetPlayAllList() {
        playAllClicked = true;
        transform.parent.GetComponent<ScrollRect>().verticalNormalizedPosition = 1;
        if (PlayAllList.Count == 0) {
            PlayAllList = new List<GameObject>(CurrentActiveList);
        }
    }
    /// <summary>
    /// Shared tab-switch steps: stop spelling-trap and word audio, scroll to the top, close the
    /// spelling-traps panel, and show only the containers in CurrentActiveList.
    /// </summary>
    private void ActivateCurrentListWords() {
        if (SpellingTrapsScript.Instance) {
            SpellingTrapsScript.Instance.ResetPreviousPlayingSpellingTrap();
        }
        transform.parent.GetComponent<ScrollRect>().verticalNormalizedPosition = 1;
        // Enables the spelling-traps button if the lesson has any trap in any section, not just in
        // the current tab.
        SetSpellingTrapsBtnState();
        rightButtonsPanel.SetActive(true);
        PlayOneWord.PlayOneWordVars.ResetPreviousPlayingAudio();
        if (playAllClicked == false) {
            EmptyPlayAllList();
        }
        foreach(Transform child in transform) {
            child.gameObject.SetActive(false);
        }
        foreach (GameObject cur in CurrentActiveList) {
            cur.gameObject.SetActive(true);
        }
    }
    private void SetSpellingTrapsBtnState() {
        spellingTrapsPanel.SetActive(false);
        if (SpellingTraps.Count == 0) {
            spellingTrapsBtn.interactable = false;
        }
        else {
            spellingTrapsBtn.interactable = true;
        }
    }

    private void OnDestroy()
    {
      // Copies the played flags into Save, which is stored under the lesson and scene key only
      // when saving is enabled for the scene.
      Save.hasPlayedList = new List<bool>(hasPlayedList);
      if (SD.enableSave)
        SaveLoadManager.Instance.Save<VocabularySave>(SD.lessonID + SD.sceneID, Save);
      // Favourites are always written, under one key shared by all lessons; each entry carries its
      // own lesson id.
      Storage.Instance.SaveData<FavouriteSave>("FavouriteSave", favouriteSave);
    }
}
