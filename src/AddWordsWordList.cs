using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using lib;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds one row object per word, general word and phrase of every lesson, then shows and hides
/// those rows to filter; rows are never destroyed while the screen lives.
/// </summary>
public class AddWordsWordList : MonoBehaviour
{
    [SerializeField] private FilterText filterText; //To show it only if the player has choosen a specific lesson/letter 

    [SerializeField] private GameObject FlagGR; //It is Active when EnglishToGreek = false
    [SerializeField] private GameObject FlagEN; //It is Active when EnglishToGreek = true

    public string wordlistXMLLoadPath;
    /// <summary>
    /// Set in Awake so the lesson and letter buttons can reach the last created instance from their
    /// own Start or click handlers.
    /// </summary>
    public static AddWordsWordList AddWordsWordListVars;
    public string XMLLoadPath; //Not used
    public GameObject WordIndexPrefab;
    public Scrollbar myScrollbar; //To scroll to the top after we choose to change lesson
    public Sprite favouriteOff;
    public Sprite favouriteOn;
    private bool isFavouriteOn = false;
    public Button ChangeLanguageBtn;
    public Sprite starListOn;
    public Sprite starListOff;
    public Button starListBtn;
    public string LessonNumber;

    private XmlNode CurrentLesson; //We load first the file and this WordIndex is what include in and what it use for every word. This is XmlNode
    private XmlDocument xmlDoc;
    private XmlElement baseNode;
    private int nNodes; //How many lessons with words the XML file has

    //----------------------------------------------------Only for hiding role----------------------------------
    public Button showAllWordsButton;
    public Button SwitchBetweenWordsAndPhrasesButton;
    public UnityEngine.UI.InputField SearchWord;
    public bool EnglishToGreek = true;
    private bool ShowAllWordsClicked;
    private bool WordsSelected = true; //Show the Words OR the Phrases
    //----------------------------------------------------------------------------------

    //Store the wordlist content
    private List<GameObject> WordListContent = new List<GameObject>();
    //Used for sorting the list ALWAYS Alphabetically
    private List<GameObject> ListOfWords = new List<GameObject>();
    private List<GameObject> ListOfPhrases = new List<GameObject>();

    public List<GameObject> ListOfFavourites = new List<GameObject>();
    public List<GameObject> CurrentSelectedCategoryList = new List<GameObject>(); //The list that contains the words or phrases. This is choosable from SwitchBetweenWordsAndPhrases
    private List<GameObject> CurrentlyDisplayedWords = new List<GameObject>(); //The words or phrases that we see

    //This is the save the user's favourites lesson's
    public FavouriteSave favouriteSave = new FavouriteSave();

    //This is for the Audio
    public GameObject audioClipsContainer;

    //Example PopUp
    public GameObject examplePopUp; //Example Panel (as a Pop Up)
    private int currentShowingExampleIndex = 0;

    [SerializeField] private Sprite vocSprite;

    [SerializeField] private Sprite phraseSprite;

    //This is for the starList
    public GameObject starList;
    public GameObject vocabularyList;

    private void Awake()
    {
        // Either base folder gets the same file name appended, so wordlistXMLLoadPath must hold
        // only the folder when set in the inspector.
        wordlistXMLLoadPath = string.IsNullOrEmpty(wordlistXMLLoadPath) ? MainSettings.Instance.DEFAULT_PATH + "/Assets/ILikeJuniorBVocabulary.xml" : wordlistXMLLoadPath + "/Assets/ILikeJuniorBVocabulary.xml";

        AddWordsWordListVars = this;

        // The container arrives asynchronously; ShowPopUp reads it, so opening a pop-up before
        // loading finishes would find it unset.
        StartCoroutine(loadAudioClips());

        if (string.IsNullOrEmpty(LessonNumber))
        {
            LessonNumber = SaveLoadManager.Instance.lessonID;
        }

        // Favourites must be loaded here, before Start builds the rows, because row creation
        // matches each entry against favouriteSave.favouriteList.
        SaveLoadManager.Instance.Load<FavouriteSave>("FavouriteSave", favouriteSave);
    }

    private IEnumerator loadAudioClips()
    {
        yield return AssetBundleLoader.Instance.loadAssetAsync("AudioClipsContainer", "Assets/assets");
        audioClipsContainer = AssetBundleLoader.Instance.loadedAsset;
    }

    void Start()
    {
        filterText.cText1.text = "";
        filterText.cText2.text = "";
        filterText.cText3.text = "";

        // cText2 holds the words/phrases label, cText1 the lesson or ALL label and cText3 the
        // search or letter label.
        filterText.cText2.text = "WORDS";

        //Open my XML
        xmlDoc = new XmlDocument();
        xmlDoc.Load(wordlistXMLLoadPath);
        baseNode = xmlDoc.DocumentElement;
        nNodes = baseNode.ChildNodes.Count;

        //Load the word list content
        LoadAllWordsAndPhrases();

        // Entering in favourites mode starts from all lessons, so every starred item is listed and
        // not just the ones of the saved lesson.
        if(MainSettings.Instance.favouriteIsOn == true)
        {
            //Show All Words As CurrentWords
            ShowAllWordsClicked = true;

            //This Button is a standalone button
            isFavouriteOn = true;
        }

        //Show All the Words As Current Words
        SetCurrentSelectedCategoryList();

        //Hide PopUp
        examplePopUp.GetComponentInChildren<ExamplePopup>().playBtn.GetComponent<Button>().onClick.AddListener(OnPopUpPlayClick);
        // Listeners are added once here; if Start ran again the pop-up buttons would fire their
        // handlers twice.
        examplePopUp.GetComponentInChildren<ExamplePopup>().nextWord.onClick.AddListener(OnPopUpNextWordClick);
        examplePopUp.GetComponentInChildren<ExamplePopup>().previousWord.onClick.AddListener(OnPopUpPreviousWordClick);
        examplePopUp.SetActive(false);
    }

    private void OnDisable()
    {
        // The favourites entry flag is consumed per visit, so the next opening starts in the
        // normal list.
        MainSettings.Instance.favouriteIsOn = false;
    }


    /// <summary>
    /// Must run once only: calling it again would duplicate every row and every ListOfFavourites
    /// entry.
    /// </summary>
    public void LoadAllWordsAndPhrases()
    {
        EventManager.Instance.Dispatch(new PausePlayAllEvent());

        // Every direct child of the root is treated as a lesson, and its element name, such as
        // "L3", becomes the lesson key.
        for (int i = 0; i < nNodes; i++) //For evenry Lesson
        {
            CurrentLesson = baseNode.ChildNodes[i];

            for (int j = 0; j < CurrentLesson.SelectNodes("word").Count; j++) //For every word of the lesson
            {

                // Rows start inactive; only the filter functions turn them on.
                GameObject WordIndexContainer = Instantiate(WordIndexPrefab, transform);
                WordIndexContainer.SetActive(false);
                WordListIndex WordIndexComponents = WordIndexContainer.GetComponent<WordListIndex>();

                // The name is lesson plus a type letter plus a 1-based index, for example "L3W2"
                // for the second word of lesson L3.
                WordIndexContainer.name = CurrentLesson.Name + "W" + (j + 1);

                //Check if the word has been clicked once and if not disable the favourite this way | CHECK THE FAVOURITES SAVE LIST
                for (int p = 0; p < favouriteSave.favouriteList.Count; p++)
                {
                    // A favourite is matched by English text and lesson name together, so the same
                    // English word in two lessons is starred separately.
                    if (favouriteSave.favouriteList[p].EnglishWord == CurrentLesson.SelectNodes("word")[j].SelectSingleNode("wordEnglish").InnerText.Replace("\\n", "\n"))
                    {
                        if (favouriteSave.favouriteList[p].lesson == CurrentLesson.Name)
                        {
                            // If the save list holds the same entry twice, the row is added to
                            // ListOfFavourites twice.
                            WordIndexComponents.favourite.sprite = favouriteOn;
                            WordIndexComponents.isFavourite = true;
                            //!This list is not Empty. Has the same items as the favouriteSave.cs
                            ListOfFavourites.Add(WordIndexContainer);
                        }
                    }
                }

                // The file stores line breaks as the two characters backslash and n; they are
                // turned into real newlines here and in the match above so both compare alike.
                WordIndexComponents.English = CurrentLesson.SelectNodes("word")[j].SelectSingleNode("wordEnglish").InnerText.Replace("\\n", "\n");
                WordIndexComponents.Greek = CurrentLesson.SelectNodes("word")[j].SelectSingleNode("wordGreek").InnerText.Replace("\\n", "\n");
                WordIndexComponents.example = CurrentLesson.SelectNodes("word")[j].SelectSingleNode("wordExample").InnerText.Replace("\\n", "\n");
                // imageName is kept raw; an empty value makes ShowPopUp look up the image by the
                // English text instead.
                WordIndexComponents.imageName = CurrentLesson.SelectNodes("word")[j].SelectSingleNode("imageName").InnerText;

                // The visible lesson number drops a leading 'L', so "L12" shows "12"; any other
                // name is shown whole. An empty element name cannot occur in XML, so Name[0] is
                // always present.
                if (CurrentLesson.Name[0] == 'L')
                    WordIndexContainer.GetComponent<WordListIndex>().lessonNumber.text = CurrentLesson.Name.Substring(1, CurrentLesson.Name.Length - 1);
                else
                    WordIndexContainer.GetComponent<WordListIndex>().lessonNumber.text = CurrentLesson.Name.Substring(0, CurrentLesson.Name.Length);

                // lessonNumberString keeps the full name and is the key used by all lesson filters
                // and by the favourites save.
                WordIndexContainer.GetComponent<WordListIndex>().lessonNumberString = CurrentLesson.Name;

                WordListContent.Add(WordIndexContainer); //Store the wordlist content to case that we should/could change the sprite

                // General words go into the same list as words, so the words/phrases switch treats
                // them as words.
                ListOfWords.Add(WordIndexContainer);
            }

            //GENERAL WORDS
            for (int j = 0; j < CurrentLesson.SelectNodes("generalWord").Count; j++) //For every Word of the lesson
            {
                GameObject WordIndexContainer = Instantiate(WordIndexPrefab, transform);
                WordIndexContainer.SetActive(false);
                WordListIndex WordIndexComponents = WordIndexContainer.GetComponent<WordListIndex>();

                WordIndexContainer.name = CurrentLesson.Name + "GW" + (j + 1);

                //Check if the word has been clicked once and if not disable the favourite this way | CHECK THE FAVOURITES SAVE LIST
                for (int p = 0; p < favouriteSave.favouriteList.Count; p++)
                {
                    if (favouriteSave.favouriteList[p].EnglishWord == CurrentLesson.SelectNodes("generalWord")[j].SelectSingleNode("generalWordEnglish").InnerText.Replace("\\n", "\n"))
                    {
                        if (favouriteSave.favouriteList[p].lesson == CurrentLesson.Name)
                        {
                            WordIndexComponents.favourite.sprite = favouriteOn;
                            WordIndexComponents.isFavourite = true;
                            //!This list is not Empty. Has the same items as the favouriteSave.cs
                            ListOfFavourites.Add(WordIndexContainer);
                        }
                    }
                }

                WordIndexComponents.English = CurrentLesson.SelectNodes("generalWord")[j].SelectSingleNode("generalWordEnglish").InnerText.Replace("\\n", "\n");
                WordIndexComponents.Greek = CurrentLesson.SelectNodes("generalWord")[j].SelectSingleNode("generalWordGreek").InnerText.Replace("\\n", "\n");
                WordIndexComponents.example = CurrentLesson.SelectNodes("generalWord")[j].SelectSingleNode("generalWordExample").InnerText.Replace("\\n", "\n");
                WordIndexComponents.imageName = CurrentLesson.SelectNodes("generalWord")[j].SelectSingleNode("imageName").InnerText;

                if (CurrentLesson.Name[0] == 'L')
                    WordIndexContainer.GetComponent<WordListIndex>().lessonNumber.text = CurrentLesson.Name.Substring(1, CurrentLesson.Name.Length - 1);
                else
                    WordIndexContainer.GetComponent<WordListIndex>().lessonNumber.text = CurrentLesson.Name.Substring(0, CurrentLesson.Name.Length);

                WordIndexContainer.GetComponent<WordListIndex>().lessonNumberString = CurrentLesson.Name;

                WordListContent.Add(WordIndexContainer); //Store the wordlist content to case that we should/could change the sprite

                ListOfWords.Add(WordIndexContainer);
            }

            //PHRASES
            for (int j = 0; j < CurrentLesson.SelectNodes("phrase").Count; j++) //For every Phrase of the lesson
            {
                GameObject WordPhraseIndexContainer = Instantiate(WordIndexPrefab, transform);
                WordPhraseIndexContainer.SetActive(false);
                WordListIndex WordIndexComponents = WordPhraseIndexContainer.GetComponent<WordListIndex>();

                WordPhraseIndexContainer.name = CurrentLesson.Name + "P" + (j + 1);

                //Check if the word has been clicked once and if not disable the favourite this way | CHECK THE FAVOURITES SAVE LIST
                for (int p = 0; p < favouriteSave.favouriteList.Count; p++)
                {
                    if (favouriteSave.favouriteList[p].EnglishWord == CurrentLesson.SelectNodes("phrase")[j].SelectSingleNode("phraseEnglish").InnerText.Replace("\\n", "\n"))
                    {
                        if (favouriteSave.favouriteList[p].lesson == CurrentLesson.Name)
                        {
                            WordIndexComponents.favourite.sprite = favouriteOn;
                            WordIndexComponents.isFavourite = true;
                            //!This list is not Empty. Has the same items as the favouriteSave.cs
                            ListOfFavourites.Add(WordPhraseIndexContainer);
                        }
                    }
                }

                WordIndexComponents.English = CurrentLesson.SelectNodes("phrase")[j].SelectSingleNode("phraseEnglish").InnerText.Replace("\\n", "\n");
                WordIndexComponents.Greek = CurrentLesson.SelectNodes("phrase")[j].SelectSingleNode("phraseGreek").InnerText.Replace("\\n", "\n");
                WordIndexComponents.example = CurrentLesson.SelectNodes("phrase")[j].SelectSingleNode("phraseExample").InnerText.Replace("\\n", "\n");
                WordIndexComponents.imageName = CurrentLesson.SelectNodes("phrase")[j].SelectSingleNode("imageName").InnerText;

                if (CurrentLesson.Name[0] == 'L')
                    WordPhraseIndexContainer.GetComponent<WordListIndex>().lessonNumber.text = CurrentLesson.Name.Substring(1, CurrentLesson.Name.Length - 1);
                else
                    WordPhraseIndexContainer.GetComponent<WordListIndex>().lessonNumber.text = CurrentLesson.Name.Substring(0, CurrentLesson.Name.Length);

                WordPhraseIndexContainer.GetComponent<WordListIndex>().lessonNumberString = CurrentLesson.Name;

                WordListContent.Add(WordPhraseIndexContainer); //Store the wordlist content to case that we should/could change the sprite

                // Phrases are also in WordListContent, which therefore holds every row of every
                // type.
                ListOfPhrases.Add(WordPhraseIndexContainer); //To Create a different Lists
            }
        }

        // Sets the initial sibling order; CurrentlyDisplayedWords is still empty here.
        SortList(); //After we read the voabulary xml file we show it for the first time

    }

    /// <summary>
    /// Toggles a row's star. The argument must be a row object itself, because it is matched
    /// against ListOfFavourites and WordListContent by reference.
    /// </summary>
    public void ChangeFavouriteValue(GameObject currentWordClicked)
    {
        if (currentWordClicked.GetComponentInParent<WordListIndex>().isFavourite)
        {
            currentWordClicked.GetComponent<WordListIndex>().favourite.sprite = favouriteOff;
            currentWordClicked.GetComponentInParent<WordListIndex>().isFavourite = false;
            // A duplicated favourite would leave one copy here, since List.Remove drops only the
            // first match.
            ListOfFavourites.Remove(currentWordClicked);

            //Delete it!
            for (int i = 0; i < favouriteSave.favouriteList.Count; i++)
            {
                // Removes only the first save entry for this English text and lesson, mirroring
                // the match used when rows are built.
                if (favouriteSave.favouriteList[i].EnglishWord == currentWordClicked.GetComponent<WordListIndex>().English)
                    if (favouriteSave.favouriteList[i].lesson == currentWordClicked.GetComponent<WordListIndex>().lessonNumberString) //This is the Lesson name
                    {
                        favouriteSave.favouriteList.RemoveAt(i);
                        break;
                    }
            }
        }
        else
        {
            currentWordClicked.GetComponent<WordListIndex>().favourite.sprite = favouriteOn;
            currentWordClicked.GetComponentInParent<WordListIndex>().isFavourite = true;
            ListOfFavourites.Add(currentWordClicked);

            //Save it
            FavouriteSaveContainer FSC = new FavouriteSaveContainer();
            FSC.EnglishWord = currentWordClicked.GetComponent<WordListIndex>().English;
            FSC.lesson = currentWordClicked.GetComponent<WordListIndex>().lessonNumberString; //This is the Lesson name

            // The change is written to storage only in OnDestroy.
            favouriteSave.favouriteList.Add(FSC);
        }
    }

    //Sort List in Alphabetical Order
    private void SortList()
    {
        // Both lists are re-sorted by whichever language is shown first, so sibling order and
        // pop-up previous/next order agree.
        if (EnglishToGreek)
        {
            WordListContent = WordListContent.OrderBy(s => s.GetComponent<WordListIndex>().English).ToList();
            CurrentlyDisplayedWords = CurrentlyDisplayedWords.OrderBy(s => s.GetComponent<WordListIndex>().English).ToList();
        }
        else
        {
            WordListContent = WordListContent.OrderBy(s => s.GetComponent<WordListIndex>().Greek).ToList();
            CurrentlyDisplayedWords = CurrentlyDisplayedWords.OrderBy(s => s.GetComponent<WordListIndex>().Greek).ToList();
        }

        for (int i = 0; i < WordListContent.Count; i++)
        {
            // Sibling index sets the on-screen order inside the layout; inactive rows take
            // positions too but are not drawn.
            WordListContent[i].transform.SetSiblingIndex(i);
        }
    }

    //Categorie the VocabularyList OR the PhraseList OR starList in CurrentSelectedCategoryList, if EnglishToGreek is true or false
    private void SetCurrentSelectedCategoryList()
    {
        // Rebuilds the category list from words, phrases or favourites, rewrites the row texts for
        // the current language and re-applies the lesson or ALL filter.
        EventManager.Instance.Dispatch(new PausePlayAllEvent());

        //Disable or Enable the SwitchBetweenWordsAndPhrasesButton
        SwitchBetweenWordsAndPhrasesButton.interactable = !isFavouriteOn;

        // Check if the SwitchBetweenWordsAndPhrasesButton has a CanvasGroup component
        if (SwitchBetweenWordsAndPhrasesButton.GetComponent<CanvasGroup>())
        {
            // Disable or enable the button's canvas group based on the "isFavouriteOn" flag
            SwitchBetweenWordsAndPhrasesButton.GetComponent<CanvasGroup>().interactable = !isFavouriteOn;
        }


        if (isFavouriteOn == false)
        {
            vocabularyList.SetActive(true);
            starList.SetActive(false);

            starListBtn.image.sprite = starListOff;

            if (WordsSelected == true)
            {
                // A copy is taken so the filters can replace CurrentSelectedCategoryList without
                // touching the source lists.
                CurrentSelectedCategoryList = new List<GameObject>(ListOfWords);
            }
            else
            {
                CurrentSelectedCategoryList = new List<GameObject>(ListOfPhrases);
            }
        }
        else
        {
            vocabularyList.SetActive(false);
            starList.SetActive(true);

            starListBtn.image.sprite = starListOn;

            CurrentSelectedCategoryList = new List<GameObject>(ListOfFavourites);
        }

        if(EnglishToGreek) { FlagEN.SetActive(true); FlagGR.SetActive(false); }
        else { FlagEN.SetActive(false); FlagGR.SetActive(true); }


        //Show every list from CurrentSelectedCategoryList
        for (int i = 0; i < CurrentSelectedCategoryList.Count; i++) //Show everything from the List. This is the List for the Words OR the Phrases OR the Favourites
        {

            if (EnglishToGreek)
            {
                // Only rows in the current category are rewritten; other rows keep their old
                // language until their category is selected again.
                CurrentSelectedCategoryList[i].GetComponent<WordListIndex>().Word.text =
                    CurrentSelectedCategoryList[i].GetComponent<WordListIndex>().English;
                CurrentSelectedCategoryList[i].GetComponent<WordListIndex>().Translation.text =
                    CurrentSelectedCategoryList[i].GetComponent<WordListIndex>().Greek;
            }
            else
            {
                CurrentSelectedCategoryList[i].GetComponent<WordListIndex>().Word.text =
                    CurrentSelectedCategoryList[i].GetComponent<WordListIndex>().Greek;
                CurrentSelectedCategoryList[i].GetComponent<WordListIndex>().Translation.text =
                    CurrentSelectedCategoryList[i].GetComponent<WordListIndex>().English;
            }
        }

        //Search Based on the New Current List
        if (ShowAllWordsClicked) { ShowAllWords(); }
        else ShowCurrentLessonWords(LessonNumber);
    }

    //Filter Functions
    #region
    public void ShowAllWords()
    {
        EventManager.Instance.Dispatch(new PausePlayAllEvent());

        // Hides the previous selection first, since the new list may hold different rows.
        DisableAllChildren();

        //Show All The Favourites
        if (isFavouriteOn)
        {
            // Favourites are re-copied because stars may have changed since the list was built.
            CurrentSelectedCategoryList = new List<GameObject>(ListOfFavourites);
        }

        SearchWord.text = "";
        ClearCurrentClickedWord();

        showAllWordsButton.interactable = false;
        ShowAllWordsClicked = true;

        for (int i = 0; i < CurrentSelectedCategoryList.Count; i++)
        {
            CurrentSelectedCategoryList[i].SetActive(true);
            // DisableAllChildren has just cleared this list, so rows are not added twice.
            CurrentlyDisplayedWords.Add(CurrentSelectedCategoryList[i]);
        }

        SortList();

        filterText.cText1.text = "ALL";
        filterText.cText3.text = "";
    }

    /// <summary>
    /// currentLesson must be a lesson element name such as "L5"; it becomes the LessonNumber used
    /// by later search and letter filters.
    /// </summary>
    public void ShowCurrentLessonWords(string currentLesson)
    {
        EventManager.Instance.Dispatch(new PausePlayAllEvent());

        DisableAllChildren();

        //Show All The Favourites
        if (isFavouriteOn)
        {
            CurrentSelectedCategoryList = new List<GameObject>(ListOfFavourites);
        }

        SearchWord.text = "";
        ClearCurrentClickedWord();

        LessonNumber = currentLesson;

        foreach (GameObject currentWord in CurrentSelectedCategoryList)
        {
            if (currentWord.GetComponent<WordListIndex>().lessonNumberString == currentLesson)
            {
                currentWord.SetActive(true);
                CurrentlyDisplayedWords.Add(currentWord);
            }
            else
            {
                currentWord.SetActive(false);
            }
        }

        showAllWordsButton.interactable = true;
        ShowAllWordsClicked = false;

        SortList();

        // Drops a leading 'L' as the rows do, so "L5" shows "LESSON 5" and "ChL" "LESSON ChL"; an
        // empty LessonNumber would throw here.
        filterText.cText1.text = "LESSON " + (LessonNumber[0] == 'L' ? LessonNumber.Substring(1, LessonNumber.Length - 1) : LessonNumber);
        filterText.cText3.text = "";
    }

    private void DisableAllChildren()
    {
        // Only rows of the current category are hidden, so this must run before
        // CurrentSelectedCategoryList is replaced, or rows of the old category stay visible.
        foreach (GameObject Item in CurrentSelectedCategoryList)
        {
            Item.SetActive(false);
        }
        CurrentlyDisplayedWords.Clear();
    }

    private void ClearCurrentClickedWord()
    {
        // Value 1 puts the vertical scrollbar at the top.
        myScrollbar.value = 1f;
        WordListIndex.WordListIndexVars.ResetPreviousClickedWord(); //IF we scroll a lot before we close the word we have to press a lot the play button. this is to save time
    }
    #endregion

    /*-----------------------------------------------If the user wants to Search for a spesific Word-------------------------------------------*/
    #region
    public void SearchWordsFunction()
    {
        // Curly apostrophes are turned into straight ones so typed text matches entries like
        // "don't".
        SearchWord.text = SearchWord.text.Replace("’", "'");

        EventManager.Instance.Dispatch(new PausePlayAllEvent());

        DisableAllChildren();

        //Show All The Favourites
        if (isFavouriteOn)
        {
            CurrentSelectedCategoryList = new List<GameObject>(ListOfFavourites);
        }

        ClearCurrentClickedWord();
        foreach (GameObject currentWord in CurrentSelectedCategoryList)
        {
            // Matching is a case-insensitive substring test on the shown-language text; an empty
            // search matches every row.
            if (currentWord.GetComponent<WordListIndex>().Word.text.ToUpper().Contains(SearchWord.text.ToUpper()))
            {
                // The search stays inside the current lesson unless ALL is active.
                if (currentWord.GetComponent<WordListIndex>().lessonNumberString == LessonNumber || ShowAllWordsClicked)
                {
                    currentWord.SetActive(true);
                    CurrentlyDisplayedWords.Add(currentWord);
                    continue;
                }
            }
            currentWord.SetActive(false);
        }

        SortList();

        filterText.cText3.text = !string.IsNullOrEmpty(SearchWord.text) ? "SEARCH:" : "";
    }
    #endregion


    /*-----------------------------------------------If the user presses on a letter-------------------------------------------*/
    #region
    public void ShowWordsStartingFrom(char firstLetterOfWord)
    {
        EventManager.Instance.Dispatch(new PausePlayAllEvent());

        DisableAllChildren();

        //Show All The Favourites
        if (isFavouriteOn)
        {
            CurrentSelectedCategoryList = new List<GameObject>(ListOfFavourites);
        }

        SearchWord.text = "";
        ClearCurrentClickedWord();

        showAllWordsButton.interactable = true;

        foreach (GameObject currentWord in CurrentSelectedCategoryList)
        {
            // A row whose shown text is empty, or "(" alone, gets '\0' and matches no letter.
            char firstLetterOfTheCurrentWord = char.ToUpper(currentWord.GetComponent<WordListIndex>().Word.text.ElementAtOrDefault(0)); //To turn the string into the current word

            //If the word has PARENTHESIS "(" 
            if (firstLetterOfTheCurrentWord == '(') 
            {
                firstLetterOfTheCurrentWord = char.ToUpper(currentWord.GetComponent<WordListIndex>().Word.text.ElementAtOrDefault(1)); //To turn the string into the current word
            }

            // Greek letter buttons also match the accented capital of the same vowel, so a row
            // starting with an accented vowel is found under the plain one.
            if (firstLetterOfTheCurrentWord == firstLetterOfWord
                || 
                (firstLetterOfWord == '\u0391' && firstLetterOfTheCurrentWord == '\u0386') 
                || 
                (firstLetterOfWord == '\u0395' && firstLetterOfTheCurrentWord == '\u0388') 
                || 
                (firstLetterOfWord == '\u0397' && firstLetterOfTheCurrentWord == '\u0389') 
                || 
                (firstLetterOfWord == '\u0399' && firstLetterOfTheCurrentWord == '\u038A') 
                || 
                (firstLetterOfWord == '\u039F' && firstLetterOfTheCurrentWord == '\u038C') 
                ||
                (firstLetterOfWord == '\u03A5' && firstLetterOfTheCurrentWord == '\u038E') 
                || 
                (firstLetterOfWord == '\u03A9' && firstLetterOfTheCurrentWord == '\u038F') 
               )
            {
                if (currentWord.GetComponent<WordListIndex>().lessonNumberString == LessonNumber || ShowAllWordsClicked)
                {
                    currentWord.SetActive(true);
                    CurrentlyDisplayedWords.Add(currentWord);
                    continue;
                }
            }
            currentWord.SetActive(false);
        }

        SortList();

        filterText.cText3.text = "LETTER: " + firstLetterOfWord;
    }
    #endregion

    //Favourites
    #region
    public void FavouriteClick() //This is for the star button
    {
        // The order matters: the flag flips first, the category list is rebuilt, then the search
        // re-applies the text still typed in the box.
        isFavouriteOn = !isFavouriteOn;

        DisableAllChildren();
        ClearCurrentClickedWord();
        SetCurrentSelectedCategoryList();
        SearchWordsFunction();
    }
    #endregion

    //Between Words and Phrases
    #region
    //This is for the Change language Button
    public void ChangeLanguageClick()
    {
        EventManager.Instance.Dispatch(new PausePlayAllEvent());

        DisableAllChildren();
        ClearCurrentClickedWord();

        // Flipped before the rebuild so row texts and the search field follow the new language.
        EnglishToGreek = !EnglishToGreek;

        SearchWord.text = "";
        SetCurrentSelectedCategoryList();

        SortList();

        filterText.cText3.text = "";
    }

    //This is for the Button to Chage between Words and Phrases
    public void SwitchBetweenWordsAndPhrases()
    {
        EventManager.Instance.Dispatch(new PausePlayAllEvent());

        DisableAllChildren();
        WordsSelected = !WordsSelected;

        SetCurrentSelectedCategoryList();

        SearchWord.text = "";


        if (WordsSelected)
        {
            filterText.cText2.text = "WORDS";
            filterText.cText3.text = "";

            // The button shows the sprite of the other category, the one a press would switch to.
            SwitchBetweenWordsAndPhrasesButton.GetComponent<Image>().sprite = phraseSprite;
        }
        else
        {
            filterText.cText2.text = "PHRASES";
            filterText.cText3.text = "";

            SwitchBetweenWordsAndPhrasesButton.GetComponent<Image>().sprite = vocSprite;
        }
    }
    #endregion



    //Example PopUp - Correct Words and Phrases Example
    #region
    public void ShowPopUp(GameObject currentWordClicked)
    {
        //Pause the Audio
        EventManager.Instance.Dispatch(new PausePlayAllEvent());

        // The pop-up position is kept as an index into WordListContent; previous and next are
        // worked out from CurrentlyDisplayedWords.
        currentShowingExampleIndex = WordListContent.IndexOf(currentWordClicked);
        int currentShowingExampleIndexForDisplayWords = CurrentlyDisplayedWords.IndexOf(WordListContent[currentShowingExampleIndex]);

        examplePopUp.SetActive(true);

        //Disable or Enable the Buttons depeding on the current word
        if (currentShowingExampleIndexForDisplayWords == 0) { examplePopUp.GetComponentInChildren<ExamplePopup>().previousWord.interactable = false; examplePopUp.GetComponentInChildren<ExamplePopup>().previousWord.GetComponent<CanvasGroup>().alpha = 0.5f; }
        else { examplePopUp.GetComponentInChildren<ExamplePopup>().previousWord.interactable = true; examplePopUp.GetComponentInChildren<ExamplePopup>().previousWord.GetComponent<CanvasGroup>().alpha = 1f; }

        if (currentShowingExampleIndexForDisplayWords == CurrentlyDisplayedWords.Count - 1) { examplePopUp.GetComponentInChildren<ExamplePopup>().nextWord.interactable = false; examplePopUp.GetComponentInChildren<ExamplePopup>().nextWord.GetComponent<CanvasGroup>().alpha = 0.5f; }
        else { examplePopUp.GetComponentInChildren<ExamplePopup>().nextWord.interactable = true; examplePopUp.GetComponentInChildren<ExamplePopup>().nextWord.GetComponent<CanvasGroup>().alpha = 1f; }

        examplePopUp.GetComponentInChildren<ExamplePopup>().EnglishText.text = currentWordClicked.GetComponent<WordListIndex>().English;
        examplePopUp.GetComponentInChildren<ExamplePopup>().GreekText.text = currentWordClicked.GetComponent<WordListIndex>().Greek;
        examplePopUp.GetComponentInChildren<ExamplePopup>().exampleText.text = currentWordClicked.GetComponent<WordListIndex>().example;

        //Show the Image
        WordImages wordImages = audioClipsContainer.GetComponent<WordImages>();
        Sprite sp;

        if (currentWordClicked.GetComponent<WordListIndex>().imageName == "")
            sp = wordImages.GetImage(currentWordClicked.GetComponent<WordListIndex>().English);
        else
            sp = wordImages.GetImage(currentWordClicked.GetComponent<WordListIndex>().imageName);

        // The image is hidden first so a missing sprite does not leave the previous word's picture
        // showing.
        examplePopUp.GetComponentInChildren<ExamplePopup>().exampleImage.ChangeAlpha(0f); //Default Alpha

        if (sp)
        {
            examplePopUp.GetComponentInChildren<ExamplePopup>().exampleImage.sprite = sp;
            examplePopUp.GetComponentInChildren<ExamplePopup>().exampleImage.ChangeAlpha(1f);
        }
    }

    private void OnPopUpPlayClick()
    {
        WordListContent[currentShowingExampleIndex].GetComponent<WordListIndex>().PlayCurrentClickedWord(); //Press the play button of the correct word
    }

    private void OnPopUpNextWordClick()
    {
        WordListIndex.WordListIndexVars.ResetPreviousClickedWord();//If I dispable the word I want it to be able to be playable and not to wait to close it;

        //Find the Current Displayed Word
        int currentShowingWordIndex = CurrentlyDisplayedWords.IndexOf(WordListContent[currentShowingExampleIndex]);

        if (currentShowingWordIndex < CurrentlyDisplayedWords.Count - 1) //Cannot go past the last word so stop
        {
            //Find the Next Displayed Word
            GameObject currentShowingExampleDisplayedWord = CurrentlyDisplayedWords[currentShowingWordIndex + 1];
            //Find the index of the Next Displayed Word in the OTHER List
            GameObject currentShowingExample = WordListContent[WordListContent.IndexOf(currentShowingExampleDisplayedWord)];

            ShowPopUp(currentShowingExample);

        }
    }

    private void OnPopUpPreviousWordClick()
    {
        WordListIndex.WordListIndexVars.ResetPreviousClickedWord();//If I dispable the word I want it to be able to be playable and not to wait to close it;

        //Find the Current Displayed Word
        int currentShowingWordIndex = CurrentlyDisplayedWords.IndexOf(WordListContent[currentShowingExampleIndex]);

        if (currentShowingWordIndex > 0) //Cannot go from 0 to -1 so stop
        {
            //Find the Previous Displayed Word
            GameObject currentShowingExampleDisplayedWord = CurrentlyDisplayedWords[currentShowingWordIndex - 1];
            //Find the index of the Previous Displayed Word in the OTHER List
            GameObject currentShowingExample = WordListContent[WordListContent.IndexOf(currentShowingExampleDisplayedWord)];

            ShowPopUp(currentShowingExample);

        }
    }

    /// <summary>
    /// Saves the favourites when destroyed
    /// </summary>
    private void OnDestroy()
    {
        // Favourites are saved only here, so changes are lost if the object is never destroyed
        // normally.
        Storage.Instance.SaveData("FavouriteSave", favouriteSave);
    }
    #endregion
}
