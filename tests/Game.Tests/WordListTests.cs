/*
 * Drives the word list scene in the engine test host. Open registers the clip bundle and builds
 * the row prefab and each panel, button and popup the list component reaches. It wires listeners
 * and private fields by reflection, then activates the root and runs two frames. The instance
 * fields keep the current scene's parts for the asserts, and Shown and Row look rows up by their
 * Word text or English field. Every clip is one second except L1W2 at two, which the play-all
 * timings rely on. The later facts cover a selected row hidden by a filter, a picture found by its
 * image name, and a custom lesson file.
 */
using System.Linq;
using lib;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The word list (dictionary) scene over the shipped vocabulary file: L1 has 4 words, 2 general words and
    /// 2 phrases, L2 3 words and a phrase, L3 2 words and a general word.</summary>
    public class WordListTests : EngineTest
    {
        /// <summary>
        /// Unlike the Vocabulary helper, this one also reaches public fields, so any instance field
        /// can be set by name.
        /// </summary>
        static void Set(object o, string field, object value) =>
            o.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).SetValue(o, value);

        /// <summary>
        /// A blank sprite that carries only a name, which the scene matches and the asserts read.
        /// </summary>
        static Sprite Named(string name) { var s = new Sprite(); s.name = name; return s; }
        static Button MakeButton(string name, Transform parent) => Make(name, parent, typeof(Image), typeof(Button)).GetComponent<Button>();

        /// <summary>
        /// The current scene's parts, kept between Open and the asserts. Each Open overwrites them.
        /// </summary>
        AddWordsWordList list;
        PlayAllWordlist player;
        FilterText filter;
        Transform root, content;
        GameObject lessonPanel, letterPanel, popUp;
        Button playAll, pauseAll, up, down;
        Scrollbar bar;
        LanguageButton language;
        GameObject[] backgrounds;

        /// <summary>
        /// Clears the favourites flag before each fact, so the list opens on lesson words instead
        /// of the favourites view.
        /// </summary>
        public WordListTests() { MainSettings.Instance.favouriteIsOn = false; }

        /// <summary>
        /// All fifteen clip keys across the three lessons. Each gets a clip, so any row of the
        /// combined list can play.
        /// </summary>
        const string Keys = "L1W1 L1W2 L1W3 L1W4 L1GW1 L1GW2 L1P1 L1P2 L2W1 L2W2 L2W3 L2P1 L3W1 L3W2 L3GW1";

        /// <summary>Builds the scene as it loads (the host registers the bundle asset of clips and images), opens it
        /// with the lesson menu's lesson, and runs the first frames.</summary>
        AddWordsWordList Open(string lesson = "L1", string xmlFolder = null)
        {
            // The list opens on this lesson, as the lesson menu would have set it.
            SaveLoadManager.Instance.lessonID = lesson;

            var clips = Make("AudioClipsContainer");
            // Only cat and schoolbag have pictures, so book gets a hidden popup image.
            clips.AddComponent<WordImages>().sprites = new[] { Named("cat"), Named("schoolbag") };
            foreach (var key in Keys.Split(' '))
                Make(key, clips.transform, typeof(AudioSource)).GetComponent<AudioSource>().clip = AudioClip.Create(key, 44100 * (key == "L1W2" ? 2 : 1), 1, 44100, false);
            AssetBundle.Register("Assets/assets", "AudioClipsContainer", clips);

            var prefabs = Make("Prefabs").transform;
            // The row's Image is the hover and selection tint and starts disabled. The photo and
            // star start hidden and appear on the selected row.
            var row = Make("WordIndex", prefabs, typeof(RectTransform), typeof(Image), typeof(Button), typeof(WordListIndex));
            row.GetComponent<Image>().enabled = false;
            var index = row.GetComponent<WordListIndex>();
            index.Word = Make("Word", row.transform, typeof(Text)).GetComponent<Text>();
            index.Translation = Make("Translation", row.transform, typeof(Text)).GetComponent<Text>();
            index.lessonNumber = Make("Lesson", row.transform, typeof(Text)).GetComponent<Text>();
            index.photo = Make("Photo", row.transform, typeof(Image), typeof(Button), typeof(ExampleBtnOnClick)).GetComponent<Image>();
            index.photo.GetComponent<ExampleBtnOnClick>().cameraSpriteOn = Named("cameraOn");
            index.photo.GetComponent<ExampleBtnOnClick>().cameraSpriteOff = Named("cameraOff");
            index.photo.gameObject.SetActive(false);
            index.favourite = Make("Star", row.transform, typeof(Image), typeof(FavouriteClick)).GetComponent<Image>();
            index.favourite.gameObject.SetActive(false);
            // The private selectedColor is yellow, the tint a selected row gets.
            Set(index, "selectedColor", Color.yellow);

            root = Make("WordList").transform;
            var scroll = Make("Scroll View", root, typeof(RectTransform), typeof(ScrollRect));
            ((RectTransform)scroll.transform).sizeDelta = new Vector2(800, 600);
            // The content holds the list and the AudioSource that row taps, play-all and the
            // popup's play button go through.
            content = Make("Content", scroll.transform, typeof(RectTransform), typeof(AudioSource)).transform;
            list = content.gameObject.AddComponent<AddWordsWordList>();
            list.WordIndexPrefab = row;
            // Only set when a fact supplies its own vocabulary file folder.
            if (xmlFolder != null) list.wordlistXMLLoadPath = xmlFolder;
            list.favouriteOn = Named("starOn"); list.favouriteOff = Named("starOff");
            list.starListOn = Named("listOn"); list.starListOff = Named("listOff");

            filter = Make("Filter", root, typeof(FilterText)).GetComponent<FilterText>();
            filter.cText1 = Make("1", filter.transform, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
            filter.cText2 = Make("2", filter.transform, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
            filter.cText3 = Make("3", filter.transform, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
            // The filter labels, both flags and the words/phrases switch sprites are private, so
            // reflection sets them.
            Set(list, "filterText", filter);
            Set(list, "FlagGR", Make("FlagGR", root)); Set(list, "FlagEN", Make("FlagEN", root));
            Set(list, "vocSprite", Named("voc")); Set(list, "phraseSprite", Named("phrase"));
            list.starList = Make("StarList", root); list.vocabularyList = Make("VocabularyList", root);
            list.showAllWordsButton = MakeButton("All", root);
            // The buttons are wired to the list's public handlers, as the scene's onClick would
            // be.
            list.showAllWordsButton.onClick.AddListener(list.ShowAllWords);
            list.SwitchBetweenWordsAndPhrasesButton = MakeButton("WordsPhrases", root);
            list.SwitchBetweenWordsAndPhrasesButton.onClick.AddListener(list.SwitchBetweenWordsAndPhrases);
            list.starListBtn = MakeButton("StarList", root);
            list.starListBtn.onClick.AddListener(list.FavouriteClick);
            list.SearchWord = Make("Search", root, typeof(InputField)).GetComponent<InputField>();
            // Search runs when editing ends, not on each keystroke.
            list.SearchWord.onEndEdit.AddListener(_ => list.SearchWordsFunction());
            list.myScrollbar = bar = Make("Scrollbar", root, typeof(Scrollbar)).GetComponent<Scrollbar>();

            popUp = Make("ExamplePopUp", root);
            var panel = Make("Panel", popUp.transform, typeof(ExamplePopup)).GetComponent<ExamplePopup>();
            panel.EnglishText = Make("English", panel.transform, typeof(Text)).GetComponent<Text>();
            panel.GreekText = Make("Greek", panel.transform, typeof(Text)).GetComponent<Text>();
            panel.exampleText = Make("Example", panel.transform, typeof(Text)).GetComponent<Text>();
            panel.exampleImage = Make("Image", panel.transform, typeof(Image)).GetComponent<Image>();
            panel.playBtn = MakeButton("Play", panel.transform).image;
            panel.nextWord = MakeButton("Next", panel.transform); panel.nextWord.gameObject.AddComponent<CanvasGroup>();
            panel.previousWord = MakeButton("Previous", panel.transform); panel.previousWord.gameObject.AddComponent<CanvasGroup>();
            Make("Close", panel.transform, typeof(Image), typeof(Button), typeof(OnPopUpClick)).GetComponent<OnPopUpClick>().popUpPanel = popUp;
            list.examplePopUp = popUp;

            // PlayAllWordlist needs the content, the scroll rect and both buttons. Pause starts
            // hidden.
            player = Make("PlayAll", root, typeof(PlayAllWordlist)).GetComponent<PlayAllWordlist>();
            playAll = MakeButton("PlayAllButton", root); pauseAll = MakeButton("PauseAllButton", root);
            pauseAll.gameObject.SetActive(false);
            Set(player, "container", content); Set(player, "scroller", scroll.GetComponent<ScrollRect>());
            Set(player, "playAll", playAll); Set(player, "pauseAll", pauseAll);
            playAll.onClick.AddListener(player.PlayList); pauseAll.onClick.AddListener(player.PauseAll);

            // The lesson and letter panels start inactive. Activating one and running a frame
            // fills it with buttons cloned from the prefabs and named after each lesson or letter.
            lessonPanel = Make("ChooseLessonPanel", root, typeof(ChooseLessonPanel));
            lessonPanel.SetActive(false);
            var lessonButton = Make("LessonButton", prefabs, typeof(Image), typeof(Button), typeof(ChooseLesson));
            Make("Text", lessonButton.transform, typeof(TextMeshProUGUI));
            lessonPanel.GetComponent<ChooseLessonPanel>().ChooseLessonButton = lessonButton;
            letterPanel = Make("ChooseLetterPanel", root, typeof(ChooseLetterPanel));
            letterPanel.SetActive(false);
            var letterButton = Make("LetterButton", prefabs, typeof(Image), typeof(Button), typeof(ChooseLetterButton));
            Make("Text", letterButton.transform, typeof(TextMeshProUGUI));
            letterPanel.GetComponent<ChooseLetterPanel>().ChooseLetterButton = letterButton;

            // The language button's parts sit at x ±100, and switching language swaps their
            // positions.
            language = Make("LanguageButton", root, typeof(LanguageButton)).GetComponent<LanguageButton>();
            Set(language, "greek", Make("Greek", language.transform).transform);
            Set(language, "english", Make("English", language.transform).transform);
            Set(language, "arrow", Make("Arrow", language.transform).transform);
            Set(language, "addWordsWordList", list);
            Set(language, "clickSound", AudioClip.Create("click", 4410, 1, 44100, false));
            language.transform.Find("Greek").localPosition = new Vector3(100, 0, 0);
            language.transform.Find("English").localPosition = new Vector3(-100, 0, 0);
            Make("Sounds", root, typeof(AudioSource), typeof(PlaySounds));

            // Three backgrounds, and the selector is expected to leave exactly one active.
            backgrounds = new[] { Make("BG1", root), Make("BG2", root), Make("BG3", root) };
            Set(Make("Backgrounds", root, typeof(WordlistBGSelector)).GetComponent<WordlistBGSelector>(), "backgrounds", backgrounds);

            // Up and Down step the scrollbar, and each value change is fed back so the buttons
            // enable or disable at the ends.
            var scrollButtons = Make("ScrollButtons", root, typeof(Scrollbybutton)).GetComponent<Scrollbybutton>();
            scrollButtons.Target = bar;
            scrollButtons.UP = up = MakeButton("Up", root); scrollButtons.DOWN = down = MakeButton("Down", root);
            up.onClick.AddListener(scrollButtons.Increment); down.onClick.AddListener(scrollButtons.Decrement);
            bar.onValueChanged.AddListener(_ => scrollButtons.OnValueChanged());

            // The Back button, used by the favourites fact to leave the scene.
            Make("Back", root, typeof(Image), typeof(ToBack));

            // Activated last so every reference is in place when the components start. The two
            // frames let the rows be built.
            root.gameObject.SetActive(true);
            Engine.Frames(2);
            return list;
        }

        /// <summary>
        /// The Word text of each active row in child order, which is the sorted display order.
        /// </summary>
        string[] Shown() => content.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.GetComponent<WordListIndex>().Word.text).ToArray();
        /// <summary>
        /// The first row whose English field equals the text. LINQ First throws when none matches.
        /// </summary>
        GameObject Row(string english) => content.Cast<Transform>().First(t => t.GetComponent<WordListIndex>().English == english).gameObject;

        /// <summary>
        /// The three filter labels joined by "/": lesson, category, then letter or search.
        /// </summary>
        string Labels() => filter.cText1.text + "/" + filter.cText2.text + "/" + filter.cText3.text;
        AudioSource Speaker => content.GetComponent<AudioSource>();

        [Fact]
        public void OpeningListsEveryLessonSortedAndShowsTheCurrentLessonsWords()
        {
            Open("L1");
            // Rows are made for all fifteen entries of every lesson, not just L1's.
            Assert.Equal(15, content.childCount);
            // Rows are sorted without regard to case, so Apple (L2W2) comes first and Hello! sorts
            // between dog and school\nbag.
            Assert.Equal(new[] { "Apple", "ball", "book", "cat", "dog" }, content.Cast<Transform>().Take(5).Select(t => t.GetComponent<WordListIndex>().English));
            Assert.Equal("L2W2", content.GetChild(0).name);
            // Only L1's six words and general words are active; phrases stay hidden in the words
            // view.
            Assert.Equal(new[] { "book", "cat", "dog", "Hello!", "school\nbag", "Yes" }, Shown());
            Assert.Equal("σκύλος", Row("dog").GetComponent<WordListIndex>().Translation.text);
            Assert.Equal("1", Row("dog").GetComponent<WordListIndex>().lessonNumber.text);
            Assert.Equal("LESSON 1/WORDS/", Labels());
            // Exactly one background is active.
            Assert.Single(backgrounds, b => b.activeSelf);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void FiltersByLessonAllLetterCategorySearchAndLanguageAndPausePlayAll()
        {
            Open("L1");
            lessonPanel.SetActive(true);
            Engine.Frame();
            // The fact picks L2 from the lesson buttons by name.
            Assert.Equal(36, lessonPanel.transform.childCount);
            PointerHost.Click(lessonPanel.transform.Find("L2").gameObject);
            Assert.False(lessonPanel.activeSelf);
            // Picking a lesson closes the panel and shows that lesson's three words.
            Assert.Equal(new[] { "Apple", "ball", "red" }, Shown());
            Assert.Equal("LESSON 2/WORDS/", Labels());

            PointerHost.Click(playAll.gameObject);
            Assert.True(pauseAll.gameObject.activeSelf);
            // Show all stops play-all and the speaker, disables its own button, and shows twelve
            // rows: the fifteen entries less the three phrases.
            PointerHost.Click(list.showAllWordsButton.gameObject);
            Assert.True(playAll.gameObject.activeSelf);
            Assert.False(Speaker.isPlaying);
            Assert.Equal(12, Shown().Length);
            Assert.False(list.showAllWordsButton.interactable);

            letterPanel.SetActive(true);
            Engine.Frame();
            // The letter filter keeps the shown words that start with B.
            PointerHost.Click(letterPanel.transform.Find("B").gameObject);
            Assert.Equal(new[] { "ball", "book" }, Shown());
            Assert.Equal("ALL/WORDS/LETTER: B", Labels());

            // Switching to phrases lists all three phrases of every lesson. The button then shows
            // the words sprite, for switching back.
            PointerHost.Click(list.SwitchBetweenWordsAndPhrasesButton.gameObject);
            Assert.Equal(new[] { "Good morning!", "Thank you!", "What's your name?\nMy name is Tom." }, Shown());
            Assert.Equal("voc", list.SwitchBetweenWordsAndPhrasesButton.image.sprite.name);
            list.SearchWord.ActivateInputField();
            // The search text is typed in capitals, and the search still matches
            // case-insensitively.
            list.SearchWord.text = "THANK";
            list.SearchWord.DeactivateInputField();
            Assert.Equal(new[] { "Thank you!" }, Shown());
            Assert.Equal("ALL/PHRASES/SEARCH:", Labels());

            Vector3 greekAt = language.transform.Find("Greek").localPosition;
            // The language click moves the English part to the Greek part's old place, shows the
            // Greek flag and plays the click sound. The rows then show and sort by their Greek
            // text, and Translation holds the English.
            PointerHost.Click(language.gameObject);
            Assert.False(list.EnglishToGreek);
            Assert.Equal(greekAt, language.transform.Find("English").localPosition);
            Assert.True(root.Find("FlagGR").gameObject.activeSelf && !root.Find("FlagEN").gameObject.activeSelf);
            Assert.Equal("click", root.Find("Sounds").GetComponent<AudioSource>().clip.name);
            Assert.Equal(new[] { "Ευχαριστώ!", "Καλημέρα!", "Πώς σε λένε;\nΜε λένε Τομ." }, Shown());
            Assert.Equal("Thank you!", Row("Thank you!").GetComponent<WordListIndex>().Translation.text);

            // Back to words. The letter panel now offers the Greek capitals.
            PointerHost.Click(list.SwitchBetweenWordsAndPhrasesButton.gameObject);
            letterPanel.SetActive(true);
            Engine.Frame();
            Assert.Equal("ΑΒΓΔΕΖΗΘΙΚΛΜΝΞΟΠΡΣΤΥΦΧΨΩ", string.Concat(letterPanel.transform.Cast<Transform>().Select(t => t.name)));
            PointerHost.Click(letterPanel.transform.Find("Ε").gameObject);
            Assert.Equal(new[] { "ένα" }, Shown());   // the accented capital Έ is found under Ε
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void TappingARowSelectsAndPlaysItShowsItsIconsAndHoverTintsRows()
        {
            Open("L1");
            // Play all is started, then tapping cat stops it and plays just that row.
            GameObject cat = Row("cat"), dog = Row("dog");
            PointerHost.Click(playAll.gameObject);
            PointerHost.Click(cat);
            Assert.True(playAll.gameObject.activeSelf);
            Assert.Equal("L1W2", Speaker.clip.name);
            Assert.True(Speaker.isPlaying);
            // The selected row gets the yellow tint and becomes the static previous selection.
            Assert.Equal(Color.yellow, cat.GetComponent<Image>().color);
            Assert.Same(cat, WordListIndex.previousSelectedWord);
            var index = cat.GetComponent<WordListIndex>();
            Assert.True(index.photo.gameObject.activeSelf && index.favourite.gameObject.activeSelf);
            Assert.Equal("cameraOn", index.photo.sprite.name);

            // Hover turns on an unselected row's tint and exit turns it off again, while the
            // selected row keeps its tint.
            PointerHost.Enter(dog);
            Assert.True(dog.GetComponent<Image>().enabled);
            PointerHost.Exit(dog);
            Assert.False(dog.GetComponent<Image>().enabled);
            Assert.True(cat.GetComponent<Image>().enabled);   // the selected row keeps its tint

            // Selecting another row clears the old row's tint and icons. Dog has no picture, so
            // its camera shows off.
            PointerHost.Click(dog);
            Assert.False(cat.GetComponent<Image>().enabled || index.photo.gameObject.activeSelf);
            Assert.Equal("cameraOff", dog.GetComponent<WordListIndex>().photo.sprite.name);
            Assert.Equal("L1W3", Speaker.clip.name);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void PlayAllPlaysTheShownRowsInTurnScrollingThemIntoViewUntilTheEndOrAPause()
        {
            Open("L1");
            // The shown rows are placed 100 units apart for the scroll check.
            var rows = content.Cast<Transform>().Where(t => t.gameObject.activeSelf).ToArray();
            for (int i = 0; i < rows.Length; i++) rows[i].localPosition = new Vector3(0, -100 * i, 0);

            // Timeline with cat two seconds long: book 0–1 s, cat 1–3 s, dog 3–4 s, Hello! 4–5 s,
            // schoolbag 5–6 s, Yes 6–7 s. The checks at 1.02, 2.52, 3.12, 4.12, 6.22 and 7.22 s
            // each fall inside one of these.
            PointerHost.Click(playAll.gameObject);
            Assert.Equal("L1GW2", Speaker.clip.name);   // book
            Engine.Run(1.02f);
            Assert.Equal("L1W2", Speaker.clip.name);    // cat, 2 s long
            Engine.Run(1.5f);
            Assert.Equal("L1W2", Speaker.clip.name);
            Engine.Run(0.6f);
            Assert.Equal("L1W3", Speaker.clip.name);
            // While dog plays, the content has not scrolled yet.
            Assert.Equal(0f, ((RectTransform)content).anchoredPosition.y);
            Engine.Run(1f);
            Assert.Equal("L1W1", Speaker.clip.name);    // Hello!, the fourth row, is scrolled to the top
            Assert.Equal(new Vector2(10, 300), ((RectTransform)content).anchoredPosition);
            Engine.Run(2.1f);
            Assert.True(pauseAll.gameObject.activeSelf);
            Assert.Equal("L1GW1", Speaker.clip.name);   // Yes, the last row
            Engine.Run(1f);
            Assert.True(playAll.gameObject.activeSelf && !pauseAll.gameObject.activeSelf);

            // With dog selected, play all starts there. After the pause, the clip stays the same
            // for three seconds.
            PointerHost.Click(Row("dog"));
            PointerHost.Click(playAll.gameObject);       // resumes from the selected row
            Assert.Equal("L1W3", Speaker.clip.name);
            PointerHost.Click(pauseAll.gameObject);
            Assert.False(Speaker.isPlaying);
            Engine.Run(3f);
            Assert.Equal("L1W3", Speaker.clip.name);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void FavouritesAreStarredListedSavedAndOpenFromTheVocabularyScreen()
        {
            Open("L1");
            GameObject cat = Row("cat");
            // Cat is selected first so its star shows, then starred.
            PointerHost.Click(cat);
            PointerHost.Click(cat.GetComponent<WordListIndex>().favourite.gameObject);
            Assert.Equal("starOn", cat.GetComponent<WordListIndex>().favourite.sprite.name);
            // The star list shows only favourites and disables the words/phrases switch.
            PointerHost.Click(list.starListBtn.gameObject);
            Assert.Equal(new[] { "cat" }, Shown());
            Assert.True(list.starList.activeSelf && !list.vocabularyList.activeSelf);
            Assert.Equal("listOn", list.starListBtn.image.sprite.name);
            Assert.False(list.SwitchBetweenWordsAndPhrasesButton.interactable);

            // The scene names Back needs in order to load a scene.
            SceneManager.HostScenes.AddRange(new[] { "LessonMenu", "Vocabulary", "WordList" });
            PointerHost.Click(root.Find("Back").gameObject);
            Engine.Frame();
            Assert.Equal("LessonMenu", SceneManager.GetActiveScene().name);
            var saved = new FavouriteSave();
            // Each saved entry keeps the English word and its lesson.
            SaveLoadManager.Instance.Load("FavouriteSave", saved);   // as the vocabulary screen reads it
            Assert.Equal("cat L1", string.Join(",", saved.favouriteList.Select(f => f.EnglishWord + " " + f.lesson)));

            // A separate AddWords sets the favourites flag, so the next Open shows favourites from
            // every lesson under the ALL label.
            Make("Vocabulary", null, typeof(AddWords)).GetComponent<AddWords>().ChangeIsFavouriteOn();   // its favourites button
            Open("L2");
            Assert.Equal(new[] { "cat" }, Shown());   // favourites of every lesson
            Assert.Equal("ALL/WORDS/", Labels());
            PointerHost.Click(Row("cat"));
            PointerHost.Click(Row("cat").GetComponent<WordListIndex>().favourite.gameObject);
            // Cat is unstarred and Back is pressed. With the flag on, Back returns to Vocabulary
            // and clears the flag, and the saved list is empty.
            PointerHost.Click(root.Find("Back").gameObject);
            Engine.Frame();
            Assert.Equal("Vocabulary", SceneManager.GetActiveScene().name);
            Assert.False(MainSettings.Instance.favouriteIsOn);
            SaveLoadManager.Instance.Load("FavouriteSave", saved);
            Assert.Empty(saved.favouriteList);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void TheExamplePopUpShowsARowAndStepsThroughTheShownRows()
        {
            Open("L1");
            GameObject book = Row("book");
            // Selecting the row makes its camera button appear, and the frame lets it start before
            // the click.
            PointerHost.Click(book);
            Engine.Frame();   // the camera button shown wakes
            PointerHost.Click(book.GetComponent<WordListIndex>().photo.gameObject);
            var panel = popUp.GetComponentInChildren<ExamplePopup>();
            Assert.True(popUp.activeSelf);
            Engine.Frame();
            // Book is the first shown row, so Previous is disabled. It has no picture, so the
            // image alpha is 0.
            Assert.Equal("book/βιβλίο/This is my book.", panel.EnglishText.text + "/" + panel.GreekText.text + "/" + panel.exampleText.text);
            Assert.False(panel.previousWord.interactable);
            Assert.Equal(0f, panel.exampleImage.color.a);   // no picture for "book"

            // Next reaches cat, whose picture shows at full alpha, and Previous is enabled. The
            // play button then plays L1W2.
            PointerHost.Click(panel.nextWord.gameObject);
            Assert.Equal("cat", panel.EnglishText.text);
            Assert.Equal("cat", panel.exampleImage.sprite.name);
            Assert.Equal(1f, panel.exampleImage.color.a);
            Assert.True(panel.previousWord.interactable);
            PointerHost.Click(panel.playBtn.gameObject);
            Assert.Equal("L1W2", Speaker.clip.name);
            // The clicks forward stop on Yes, the last shown row, and Next is disabled. One step
            // back is school\nbag, whose picture is named schoolbag.
            for (int i = 0; i < 5; i++) PointerHost.Click(panel.nextWord.gameObject);
            Assert.Equal("Yes", panel.EnglishText.text);
            Assert.False(panel.nextWord.interactable);
            PointerHost.Click(panel.previousWord.gameObject);
            Assert.Equal("school\nbag", panel.EnglishText.text);
            Assert.Equal("schoolbag", panel.exampleImage.sprite.name);

            // Close hides the popup.
            PointerHost.Click(panel.transform.Find("Close").gameObject);
            Assert.False(popUp.activeSelf);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void ScrollButtonsStepTheScrollbarAndDisableAtEachEnd()
        {
            Open("L1");
            // The scrollbar starts at the top, value 1, with Up disabled.
            Assert.Equal(1f, bar.value);
            Assert.False(up.interactable);
            // Each Down click takes 0.1 off. Ten more clicks clamp at 0 and disable Down, and one
            // Up click enables it again.
            PointerHost.Click(down.gameObject);
            Assert.Equal(0.9f, bar.value, 4);
            Assert.True(up.interactable && down.interactable);
            for (int i = 0; i < 10; i++) PointerHost.Click(down.gameObject);
            Assert.Equal(0f, bar.value);
            Assert.False(down.interactable);
            PointerHost.Click(up.gameObject);
            Assert.True(down.interactable);
        }

        // ---- faults the jobs rest on ----

        [Fact]
        public void PlayAllStartsFromTheTopWhenTheSelectedRowIsNotShown()
        {
            Open("L1");
            // All lessons are shown so pen can be selected, then the list narrows to L1, which
            // hides pen. Play all is then expected to start at the first shown row, book, with no
            // error logged.
            PointerHost.Click(list.showAllWordsButton.gameObject);
            PointerHost.Click(Row("pen"));   // the row made last: the filters' reset call goes to it and keeps it selected
            lessonPanel.SetActive(true);
            Engine.Frame();
            PointerHost.Click(lessonPanel.transform.Find("L1").gameObject);
            PointerHost.Click(playAll.gameObject);
            Assert.Empty(Engine.Errors);
            Assert.Equal("L1GW2", Speaker.clip.name);
        }

        [Fact]
        public void ARowWithAPictureUnderItsImageNameShowsTheCameraOn()
        {
            Open("L1");
            // The row's English is school\nbag, but its picture is found under the image name
            // schoolbag.
            PointerHost.Click(Row("school\nbag"));
            Assert.Equal("cameraOn", Row("school\nbag").GetComponent<WordListIndex>().photo.sprite.name);
        }

        [Fact]
        public void LessonsNotNamedLAndEmptyOrBracketTextsFilterWithoutFault()
        {
            // A one-lesson vocabulary file with a lesson named ChL. It holds a bracketed English
            // entry with empty Greek, a lone bracket, and star.
            System.IO.Directory.CreateDirectory(DataDir + "/Assets");
            System.IO.File.WriteAllText(DataDir + "/Assets/ILikeJuniorBVocabulary.xml", "<vocabulary><ChL>" +
                "<word><wordEnglish>(to) sing</wordEnglish><wordGreek></wordGreek><wordExample/><imageName/></word>" +
                "<word><wordEnglish>(</wordEnglish><wordGreek>(</wordGreek><wordExample/><imageName/></word>" +
                "<word><wordEnglish>star</wordEnglish><wordGreek>αστέρι</wordGreek><wordExample/><imageName/></word></ChL></vocabulary>");
            // The filter label and the row's lesson number show ChL as written.
            Open("ChL", xmlFolder: DataDir);
            Assert.Equal("LESSON ChL/WORDS/", Labels());
            Assert.Equal("ChL", Row("star").GetComponent<WordListIndex>().lessonNumber.text);
            letterPanel.SetActive(true);
            Engine.Frame();
            // "(to) sing" is found under T, so the bracketed part at its start is skipped when
            // matching the letter.
            PointerHost.Click(letterPanel.transform.Find("T").gameObject);
            Assert.Equal(new[] { "(to) sing" }, Shown());
            // In Greek, αστέρι is found under Α, and the panel closes after the pick.
            PointerHost.Click(language.gameObject);
            letterPanel.SetActive(true);
            Engine.Frame();
            PointerHost.Click(letterPanel.transform.Find("Α").gameObject);
            Assert.Equal(new[] { "αστέρι" }, Shown());
            Assert.False(letterPanel.activeSelf);
            Assert.Empty(Engine.Errors);
        }
    }
}
