/*
 * Drives the Vocabulary scene end to end in the engine test host. Open builds the scene's object
 * tree by hand, registers the clip bundle, activates the root, runs two frames and returns a
 * Screen of references. The facts then click those references through PointerHost and advance time
 * with Engine.Run. Every clip is one second long, so each Engine.Run duration maps to how many
 * rows have played. Leave loads another scene, so a second Open can read back saved progress and
 * favourites. Some facts build extra objects for music, the top bar, spelling info or the reset
 * popup, beside or instead of the Open tree.
 */
using System;
using Type = System.Type;
using System.Collections.Generic;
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
    /// <summary>The lesson's Vocabulary scene, built as the scene holds it, over the shipped vocabulary file.</summary>
    public class VocabularyTests : EngineTest
    {
        /// <summary>
        /// Each key gets a clip named after it, and the asserts compare the playing clip's name
        /// with the row key. L1 has eight keys, L2 four and L3 three.
        /// </summary>
        static readonly string[] Clips = "L1W1 L1W2 L1W3 L1W4 L1GW1 L1GW2 L1P1 L1P2 L2W1 L2W2 L2W3 L2P1 L3W1 L3W2 L3GW1".Split(' ');

        /// <summary>The engine-built bundle asset "AudioClipsContainer": a one-second clip per row and the pictures.</summary>
        static void RegisterBundle()
        {
            // The holder carries WordImages, whose sprites the rows' camera buttons and the popup
            // picture are matched against by name.
            var box = Make("AudioClipsContainer", null, typeof(WordImages));
            foreach (var key in Clips)
                Make(key, box.transform, typeof(AudioSource)).GetComponent<AudioSource>().clip = AudioClip.Create(key, 44100, 1, 44100, false);
            // Only cat, dog and Hello! have pictures, so L1W4 (school\nbag) gets the camera-off
            // sprite and a hidden popup image.
            box.GetComponent<WordImages>().sprites = new[] { "cat", "dog", "Hello!" }.Select(n => new Sprite { name = n }).ToArray();
            // Registered under the bundle path and asset name. Every Open makes and registers a
            // fresh holder, including reopenings after Leave.
            AssetBundle.Register("Assets/assets", "AudioClipsContainer", box);
        }

        /// <summary>
        /// Creates a named object with T first plus any extra component types, under the given
        /// parent (null makes a root), and returns T so its fields can be wired in one expression.
        /// </summary>
        static T Add<T>(string name, Transform parent, params Type[] more) where T : Component =>
            Make(name, parent, new[] { typeof(T) }.Concat(more).ToArray()).GetComponent<T>();

        /// <summary>
        /// References Open hands back, so the facts reach the scene's parts without searching the
        /// tree.
        /// </summary>
        class Screen
        {
            public AddWords words; public ExamplePopup popup; public GameObject[] tabs; public SceneData sd;
            public Button playAll, pauseAll, stopAll, close;
            /// <summary>
            /// Keeps content children in order but only those with a WordContainer, which drops the
            /// Title(Clone) separator. For L1 that leaves eight rows, index-aligned with
            /// hasPlayedList.
            /// </summary>
            public List<GameObject> Rows => words.transform.Cast<Transform>().Select(t => t.gameObject).Where(g => g.GetComponent<WordContainer>()).ToList();
            /// <summary>
            /// Finds a direct child of the content by its row key, such as "L1W2".
            /// </summary>
            public WordContainer Row(string name) => words.transform.Find(name).GetComponent<WordContainer>();
        }

        /// <summary>
        /// The lesson id goes both to the save manager and to SceneData with saving on, so the
        /// progress read back after Leave belongs to this lesson and scene.
        /// </summary>
        Screen Open(string lesson)
        {
            SaveLoadManager.Instance.lessonID = lesson;
            MainSettings.Instance.favouriteIsOn = false;
            // Host scenes are added only when the list is empty, so Open calls after Leave don't
            // add the names twice. Leave and the back buttons load these names.
            if (SceneManager.HostScenes.Count == 0) SceneManager.HostScenes.AddRange(new[] { "LessonMenu", "Vocabulary", "WordList" });
            RegisterBundle();
            var s = new Screen();
            var root = Make("Vocabulary").transform;
            s.sd = Add<SceneData>("SceneData", root);
            s.sd.lessonID = lesson; s.sd.sceneID = "Vocabulary"; s.sd.enableSave = true;
            Add<FindAndPlayClip>("Clips", root);

            // The row and title prefabs sit under their own root. AddWords clones them into the
            // content, which is why the separator child is named Title(Clone).
            var prefabs = Make("Prefabs").transform;
            // The row prefab's English text is also a button with PlayOneWord, so tapping it plays
            // the word. The camera button gets on and off sprites that the asserts tell apart by
            // name.
            var c = Add<WordContainer>("Row", prefabs, typeof(RectTransform));
            c.wordNumber = Add<Text>("Number", c.transform);
            c.wordEnglish = Add<Text>("English", c.transform, typeof(Button), typeof(PlayOneWord));
            c.wordGreek = Add<Text>("Greek", c.transform);
            c.highlight = Add<Image>("Highlight", c.transform);
            c.exampleBtn = Add<Image>("Camera", c.transform, typeof(Button), typeof(ExampleBtnOnClick));
            c.exampleBtn.GetComponent<ExampleBtnOnClick>().cameraSpriteOn = new Sprite { name = "on" };
            c.exampleBtn.GetComponent<ExampleBtnOnClick>().cameraSpriteOff = new Sprite { name = "off" };
            c.favourite = Add<Image>("Star", c.transform);
            var title = Make("Title", prefabs, typeof(RectTransform));
            // The title's first child text receives the section heading, checked as "General
            // Words".
            Add<Text>("English", title.transform); Add<Text>("Greek", title.transform);

            var view = Add<ScrollRect>("Scroll", root, typeof(RectTransform));
            // A 1200 by 300 viewport. The play-all fact sets the content to 600 high, so there is
            // room to scroll.
            view.GetComponent<RectTransform>().sizeDelta = new Vector2(1200, 300);
            // The content holds AddWords and the single AudioSource that word taps, play-all and
            // the popup's play button all go through.
            var w = s.words = Add<AddWords>("Content", view.transform, typeof(RectTransform), typeof(AudioSource));
            w.wordContainerPrefab = c.gameObject; w.titlePrefab = title;
            w.favouriteOn = new Sprite { name = "starOn" }; w.favouriteOff = new Sprite { name = "starOff" };

            var bar = Add<ArrangeTabs>("TopBar", root);
            // Order matters: tabs[0] and tabs[1] are the active words and phrases tabs, and
            // tabs[2] and tabs[3] are the clickable inactive ones. Each tab has a TextMeshPro
            // label for its caption.
            s.tabs = new[] { "WordsButtonActive", "PhrasesButtonActive", "WordsButtonInactive", "PhrasesButtonInactive" }
                .Select(n => { var b = Make(n, bar.transform, typeof(Button)); Add<TextMeshProUGUI>("Label", b.transform); return b; }).ToArray();
            // Private fields are set by reflection, as the scene's serialized references would be.
            Set(bar, "tabButtons", s.tabs);
            Set(w, "topBar", bar);
            w.wordsBtn = s.tabs[2].GetComponent<Button>();
            w.phrasesBtn = Add<Button>("PhrasesButton", bar.transform);
            w.generalWordsBtn = Add<Button>("GeneralWordsButton", bar.transform);
            // Only the inactive tabs get listeners, because the facts switch lists by clicking the
            // visible inactive tab.
            s.tabs[2].GetComponent<Button>().onClick.AddListener(w.ShowWords);
            s.tabs[3].GetComponent<Button>().onClick.AddListener(w.ShowPhrases);

            var pop = Make("ExamplePopUp", root);
            s.popup = Add<ExamplePopup>("Window", pop.transform);
            var p = s.popup;
            p.number = Add<Text>("Number", p.transform); p.EnglishText = Add<Text>("English", p.transform);
            p.GreekText = Add<Text>("Greek", p.transform); p.exampleText = Add<Text>("Example", p.transform);
            p.favouriteBtn = Add<Image>("Star", p.transform, typeof(Button)); p.playBtn = Add<Image>("Play", p.transform, typeof(Button));
            p.previousWord = Add<Button>("Previous", p.transform, typeof(CanvasGroup)); p.nextWord = Add<Button>("Next", p.transform, typeof(CanvasGroup));
            p.exampleImage = Add<Image>("Picture", p.transform);
            // The close button's OnPopUpClick hides the same object that AddWords opens as its
            // example popup.
            s.close = Add<Button>("Close", p.transform, typeof(OnPopUpClick));
            s.close.GetComponent<OnPopUpClick>().popUpPanel = pop;
            w.examplePopUp = pop;

            var buttons = Make("RightButtons", root).transform;
            w.rightButtonsPanel = buttons.gameObject;
            // Each of the three buttons is kept both on Screen and on AddWords, so the facts can
            // click what AddWords shows and hides.
            s.playAll = w.PlayAllBtn = Add<Button>("PlayAll", buttons, typeof(PlayAll));
            s.pauseAll = w.PauseAllBtn = Add<Button>("PauseAll", buttons, typeof(PauseAllBtn));
            s.stopAll = w.StopAllBtn = Add<Button>("StopAll", buttons);
            // PlayAll and PauseAllBtn hold the other buttons, which lets them swap which one is
            // shown and enable or disable Stop, as the asserts after a click check.
            var play = s.playAll.GetComponent<PlayAll>(); play.WordsContainer = w.gameObject; play.StopAllBtn = s.stopAll; play.PauseAllBtn = s.pauseAll;
            var pause = s.pauseAll.GetComponent<PauseAllBtn>(); pause.PlayAllBtn = s.playAll; pause.StopAllBtn = s.stopAll;
            // The Stop button's onClick, as the scene wires it to AddWords' public methods.
            s.stopAll.onClick.AddListener(w.TurnOffPlayAll); s.stopAll.onClick.AddListener(w.EmptyPlayAllList);
            w.spellingTrapsBtn = Add<Button>("SpellingTraps", buttons);
            // The spelling traps panel has its own AudioSource. The spelling fact reaches it
            // through SpellingTrapsScript.Instance.
            w.spellingTrapsPanel = Add<SpellingTrapsScript>("SpellingTrapsPanel", root, typeof(AudioSource)).gameObject;

            // The root is activated only after all wiring, so the components start with complete
            // references. The two frames let the rows be built before Open returns.
            root.gameObject.SetActive(true);
            Engine.Frames(2);
            return s;
        }

        /// <summary>
        /// Writes a non-public instance field by name. A misspelled name makes GetField return
        /// null, and the call then throws.
        /// </summary>
        static void Set(object target, string field, object value) =>
            target.GetType().GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(target, value);

        /// <summary>
        /// Creates one component under its own new root, activates that root and runs a frame, so
        /// the component is live before it is clicked.
        /// </summary>
        static T InNewScene<T>(string name) where T : Component
        {
            var c = Add<T>(name, Make(name + "Scene").transform);
            c.transform.parent.gameObject.SetActive(true);
            Engine.Frame();
            return c;
        }

        /// <summary>
        /// Runs a frame after the load, so the old scene is gone and its saves are written before
        /// the next Open reads them.
        /// </summary>
        static void Leave(string scene = "LessonMenu") { SceneManager.LoadScene(scene); Engine.Frame(); }

        [Fact]
        public void OpeningALessonBuildsItsNumberedRowsAndTabs()
        {
            // L1 in file order: four words, the separator, two general words and two phrases.
            var s = Open("L1");
            Assert.Equal(new[] { "L1W1", "L1W2", "L1W3", "L1W4", "Title(Clone)", "L1GW1", "L1GW2", "L1P1", "L1P2" }, s.words.transform.Cast<Transform>().Select(t => t.name));
            // The first row has no number, and the general words continue the count to 5. Phrases
            // get a bullet instead of a number.
            Assert.Equal(new[] { "", "1.", "2.", "3.", "4.", "5.", "•", "•" }, s.Rows.Select(r => r.GetComponent<WordContainer>().wordNumber.text));
            Assert.Equal("school\nbag", s.Row("L1W4").wordEnglish.text);
            Assert.Equal("General Words", s.words.transform.Find("Title(Clone)").GetChild(0).GetComponent<Text>().text);
            // Words and general words show; the two phrase rows stay hidden until the phrases tab
            // is chosen.
            Assert.Equal(new[] { true, true, true, true, true, true, false, false }, s.Rows.Select(r => r.activeSelf));
            // The spelling-trap rows are cat, dog and L1GW2. Dog's trap letters are at indexes 1
            // and 3.
            Assert.Equal(new[] { "L1W2", "L1W3", "L1GW2" }, s.words.SpellingTraps.Select(r => r.name));
            Assert.Equal(new[] { "1", "3" }, s.Row("L1W3").spellingTrapIndexes);
            // The tabs start as: active words shown, active phrases hidden, inactive words hidden,
            // inactive phrases shown.
            Assert.Equal(new[] { true, false, false, true }, s.tabs.Select(t => t.activeSelf));

            PointerHost.Click(s.tabs[3]);   // the phrases tab
            // The pairs flip, and only the phrase rows stay active.
            Assert.Equal(new[] { false, true, true, false }, s.tabs.Select(t => t.activeSelf));
            Assert.Equal(new[] { "L1P1", "L1P2" }, s.Rows.Where(r => r.activeSelf).Select(r => r.name));
            PointerHost.Click(s.tabs[2]);
            // Going back to words shows both the word rows and the separator again.
            Assert.True(s.Row("L1W1").gameObject.activeSelf && s.words.transform.Find("Title(Clone)").gameObject.activeSelf);

            Leave();
            s = Open("L2");   // one phrase: singular labels
            // With one phrase the caption is singular, and the phrases button stays visible.
            Assert.Equal("Oral\nPhrase", s.tabs[3].GetComponentInChildren<TextMeshProUGUI>().text);
            Assert.True(s.words.phrasesBtn.gameObject.activeSelf);

            Leave();
            s = Open("L3");   // no phrases: the phrase tab is disabled and hidden, no spelling traps
            Assert.False(s.tabs[3].GetComponent<Button>().interactable);
            Assert.False(s.tabs[3].activeSelf || s.words.phrasesBtn.gameObject.activeSelf);
            Assert.False(s.words.spellingTrapsBtn.interactable);
            // L3 has three rows: L3W1 with no number, then L3W2 and L3GW1 as "1." and "2.".
            Assert.Equal(new[] { "", "1.", "2." }, s.Rows.Select(r => r.GetComponent<WordContainer>().wordNumber.text));
        }

        [Fact]
        public void TappingAWordPlaysItsClipHighlightsItAndMarksItPlayedAtTheEnd()
        {
            var s = Open("L1");
            var src = s.words.GetComponent<AudioSource>();
            var cat = s.Row("L1W2");
            // Tapping the English text plays through the content's source, turns on the highlight
            // and shows the star.
            PointerHost.Click(cat.wordEnglish.gameObject);
            Assert.Equal("L1W2", src.clip.name);
            Assert.True(src.isPlaying && cat.highlight.gameObject.activeSelf && cat.favourite.gameObject.activeSelf);
            // While the clip plays, the highlight is blue at alpha 153. After the one-second clip
            // ends it turns grey, and only then is index 1 (cat) marked played.
            Assert.Equal(new Color32(53, 160, 216, 153), (Color32)cat.highlight.color);
            Assert.Equal("on", cat.exampleBtn.sprite.name);   // "cat" has a picture
            // 1.1 s passes the clip's one-second end.
            Engine.Run(1.1f);
            Assert.Equal(new[] { false, true, false, false, false, false, false, false }, s.words.hasPlayedList);
            Assert.Equal(new Color32(200, 200, 200, 153), (Color32)cat.highlight.color);

            PointerHost.Click(s.Row("L1W4").wordEnglish.gameObject);   // no picture named "schoolbag"
            Assert.Equal("off", s.Row("L1W4").exampleBtn.sprite.name);
            // Timing: schoolbag starts at 0 s and dog at 0.5 s. At 1.1 s schoolbag would have
            // ended at 1.0 s, but dog still has 0.4 s left, so the source is still playing and no
            // new row is marked.
            Engine.Run(0.5f);
            PointerHost.Click(s.Row("L1W3").wordEnglish.gameObject);   // while "schoolbag" still plays
            Engine.Run(0.6f);   // the first word's end neither stops the second nor marks it played
            Assert.True(src.isPlaying);
            Assert.Equal(new[] { false, true, false, false, false, false, false, false }, s.words.hasPlayedList);
        }

        [Fact]
        public void PlayAllPlaysEveryRowThenThePhrasesPauseKeepsTheQueueAndTheRoundIsSaved()
        {
            // Rows are placed by hand at 100-unit steps, so the scroll position can be worked out.
            var s = Open("L1");
            var src = s.words.GetComponent<AudioSource>();
            var scroll = s.words.transform.parent.GetComponent<ScrollRect>();
            int k = 0;
            // k % 6 puts the six word rows at y 0 down to -500 and starts the two phrase rows
            // again at 0 and -100.
            foreach (var r in s.Rows) { r.transform.localPosition = new Vector3(0, -100 * (k++ % 6), 0); r.GetComponent<RectTransform>().sizeDelta = new Vector2(1200, 100); }
            s.words.GetComponent<RectTransform>().sizeDelta = new Vector2(1200, 600);

            PointerHost.Click(s.playAll.gameObject);
            Assert.True(s.pauseAll.gameObject.activeSelf && s.stopAll.interactable && !s.playAll.gameObject.activeSelf);
            // With one-second clips, L1W1 plays from 0 to 1 s, L1W2 from 1 to 2 s, and L1W3 is
            // playing at 2.5 s.
            Engine.Run(2.5f);
            Assert.Equal("L1W3", src.clip.name);
            // L1W3 sits at y -200 and is 100 high, so its bottom edge is 300 units into the 600 of
            // content.
            Assert.Equal(0.5f, scroll.verticalNormalizedPosition, 3);   // 1 - (200 + 100) / 600
            PointerHost.Click(s.pauseAll.gameObject);
            Engine.Run(2f);
            Assert.False(src.isPlaying);
            // After the pause the queue still holds the paused row and the three words after it.
            // The phrase rows are not in it at this point.
            Assert.Equal(new[] { "L1W3", "L1W4", "L1GW1", "L1GW2" }, s.words.PlayAllList.Select(r => r.name));
            // Only L1W1 and L1W2 reached their end. L1W3 was paused mid-clip, so it is not marked.
            Assert.Equal(new[] { true, true, false, false, false, false, false, false }, s.words.hasPlayedList);

            Leave();   // progress is saved for the lesson and scene
            s = Open("L1");
            // The reopened lesson reads back the two played flags saved on leaving.
            Assert.Equal(new[] { true, true, false, false, false, false, false, false }, s.words.hasPlayedList);
            PointerHost.Click(s.playAll.gameObject);
            // Play all starts from the top: the six one-second word rows take 0 to 6 s, so at 6.5
            // s the first phrase is playing and the phrases tab has been switched in.
            Engine.Run(6.5f);
            Assert.Equal("L1P1", s.words.GetComponent<AudioSource>().clip.name);
            Assert.True(s.tabs[1].activeSelf);   // moved on to the phrases tab
            Assert.Equal(0, s.sd.activityData.attempts);
            // The two phrases end at 8 s and complete the round. Attempts goes from 0 to 1, and
            // the buttons return to Play shown, Pause hidden and Stop disabled.
            Engine.Run(2f);
            Assert.True(s.sd.activityData.isCompleted);
            Assert.Equal(1, s.sd.activityData.attempts);
            Assert.True(s.playAll.gameObject.activeSelf && !s.pauseAll.gameObject.activeSelf && !s.stopAll.interactable);

            // A new round is started, then Stop is pressed half a second in.
            PointerHost.Click(s.playAll.gameObject);
            Engine.Run(0.5f);
            PointerHost.Click(s.stopAll.gameObject);   // the queue is dropped; the word on air ends and nothing follows
            Assert.Empty(s.words.PlayAllList);
            Engine.Run(1f);
            Assert.Equal("L1P1", s.words.GetComponent<AudioSource>().clip.name);
            Assert.True(s.playAll.gameObject.activeSelf && !s.words.playAllClicked);
        }

        [Fact]
        public void ExamplePopUpShowsTheRowStepsThroughTheRowsAndClosingStopsPlayback()
        {
            var s = Open("L1");
            var p = s.popup;
            // The popup opens on the row last tapped, cat, and opening it stops the clip that tap
            // started.
            PointerHost.Click(s.Row("L1W2").wordEnglish.gameObject);
            PointerHost.Click(s.Row("L1W2").exampleBtn.gameObject);
            Engine.Frame();
            Assert.True(s.words.examplePopUp.activeSelf);
            Assert.Equal(new[] { "1.", "cat", "γάτα", "The cat is black.", "cat" }, new[] { p.number.text, p.EnglishText.text, p.GreekText.text, p.exampleText.text, p.exampleImage.sprite.name });
            Assert.False(s.words.GetComponent<AudioSource>().isPlaying);

            PointerHost.Click(p.previousWord.gameObject);   // "Hello!" has no image name: its picture is found by its text
            Assert.Equal("Hello!", p.exampleImage.sprite.name);
            Assert.False(p.previousWord.interactable);
            // At the first row, the previous button is disabled and its CanvasGroup is drawn at
            // half alpha.
            Assert.Equal(0.5f, p.previousWord.GetComponent<CanvasGroup>().alpha);
            // Three steps from Hello! reach L1W4, which has no matching sprite, so the picture's
            // alpha is set to 0.
            for (int i = 0; i < 3; i++) PointerHost.Click(p.nextWord.gameObject);
            Assert.Equal("school\nbag", p.EnglishText.text);
            Assert.Equal(0f, p.exampleImage.color.a);   // no picture: hidden
            // Four more steps pass both general words and both phrases, so the popup crosses from
            // words to phrases. At the last row, Next is disabled.
            for (int i = 0; i < 4; i++) PointerHost.Click(p.nextWord.gameObject);
            Assert.Equal("What's your name?\nMy name is Tom.", p.EnglishText.text);
            Assert.False(p.nextWord.interactable);

            // The popup's play button plays the shown row's clip through the content's source.
            PointerHost.Click(p.playBtn.gameObject);
            Assert.Equal("L1P2", s.words.GetComponent<AudioSource>().clip.name);
            Assert.True(s.words.GetComponent<AudioSource>().isPlaying);
            PointerHost.Click(s.close.gameObject);
            Assert.False(s.words.examplePopUp.activeSelf || s.words.GetComponent<AudioSource>().isPlaying);
            // 1.5 s would pass the clip's end, yet index 7 (L1P2) stays unmarked.
            Engine.Run(1.5f);
            Assert.False(s.words.hasPlayedList[7]);   // stopped before its end
        }

        [Fact]
        public void AStarredTwoLineEntryIsSavedAndMarkedWhenTheLessonOpensAgain()
        {
            var s = Open("L1");
            // The phrases tab is shown first, so the L1P2 row is active for the tap.
            PointerHost.Click(s.tabs[3]);
            Engine.Frame();
            PointerHost.Click(s.Row("L1P2").wordEnglish.gameObject);
            PointerHost.Click(s.Row("L1P2").exampleBtn.gameObject);
            // Starring in the popup changes the popup star to its on sprite and sets the row's
            // isFavourite.
            PointerHost.Click(s.popup.favouriteBtn.gameObject);
            Assert.Equal("starOn", s.popup.favouriteBtn.sprite.name);
            Assert.True(s.Row("L1P2").isFavourite);
            Leave();

            s = Open("L1");
            // After reopening, only L1P2 is a favourite, and its row star uses the on sprite.
            Assert.Equal(new[] { "L1P2" }, s.Rows.Where(r => r.GetComponent<WordContainer>().isFavourite).Select(r => r.name));
            Assert.Equal("starOn", s.Row("L1P2").favourite.sprite.name);
            PointerHost.Click(s.tabs[3]);
            Engine.Frame();
            PointerHost.Click(s.Row("L1P2").wordEnglish.gameObject);
            PointerHost.Click(s.Row("L1P2").exampleBtn.gameObject);
            PointerHost.Click(s.popup.favouriteBtn.gameObject);   // unstar
            Leave();
            // Unstarring and leaving writes an empty list as JSON under the FavouriteSave key in
            // PlayerPrefs.
            Assert.Equal("{\"favouriteList\":[]}", PlayerPrefs.GetString("FavouriteSave"));
        }

        [Fact]
        public void TheEnglishOrGreekColumnHidesAndShows()
        {
            var s = Open("L1");
            // Three buttons are added on the scene root: one hides or shows every English text,
            // one every Greek text, and one a single row's Greek text.
            var all = Add<Button>("HideEnglish", s.words.transform.root, typeof(ShowHideAllEnglish));
            var greek = Add<Button>("HideGreek", s.words.transform.root, typeof(ShowHideAllGreek));
            var one = Add<Button>("Flag", s.words.transform.root, typeof(ShowHideText));
            one.GetComponent<ShowHideText>().TextToShowHide = s.Row("L1W2").wordGreek;
            Engine.Frame();
            // One click hides the English column (alpha 0) on the six word rows, and a second
            // click shows it again.
            PointerHost.Click(all.gameObject);
            Assert.All(s.Rows.Take(6), r => Assert.Equal(0f, r.GetComponent<WordContainer>().wordEnglish.color.a));
            PointerHost.Click(all.gameObject);
            Assert.All(s.Rows.Take(6), r => Assert.True(r.GetComponent<WordContainer>().wordEnglish.color.a > 0));
            PointerHost.Click(one.gameObject);
            Assert.Equal(0f, s.Row("L1W2").wordGreek.color.a);
            PointerHost.Click(greek.gameObject);   // one hidden, others shown: all hide
            Assert.All(s.Rows.Take(6), r => Assert.Equal(0f, r.GetComponent<WordContainer>().wordGreek.color.a));
            // After the column hide, the single-row toggle shows its own text again.
            PointerHost.Click(one.gameObject);
            Assert.True(s.Row("L1W2").wordGreek.color.a > 0);
        }

        [Fact]
        public void LeavingGoesToTheLessonMenuOrBackToTheVocabularyAndExitQuits()
        {
            var s = Open("L1");
            // A scene-change button aimed at WordList, with its click sound set in a private
            // field.
            var loader = Add<SceneLoader>("WordListButton", s.words.transform.root);
            loader.sceneName = "WordList";
            var click = AudioClip.Create("click", 4410, 1, 44100, false);
            Set(loader, "clip", click);
            AudioClip heard = null;
            // Records the clip of any SoundClipEvent, so the button's click sound can be checked.
            EventManager.Instance.AddListener<SoundClipEvent>(e => heard = e.audioClip);
            Engine.Frame();
            s.words.ChangeIsFavouriteOn();   // the favourites button, before it opens the word list
            PointerHost.Click(loader.gameObject);
            Engine.Frame();
            Assert.Same(click, heard);
            Assert.Equal("WordList", SceneManager.GetActiveScene().name);

            // From WordList, Back returns to Vocabulary while the favourites flag set above is on.
            // Once the flag is cleared, Back goes to LessonMenu.
            PointerHost.Click(InNewScene<ToBack>("Back").gameObject);
            Engine.Frame();
            Assert.Equal("Vocabulary", SceneManager.GetActiveScene().name);
            MainSettings.Instance.favouriteIsOn = false;
            PointerHost.Click(InNewScene<ToBack>("Back").gameObject);
            Engine.Frame();
            Assert.Equal("LessonMenu", SceneManager.GetActiveScene().name);

            PointerHost.Click(InNewScene<ExitApp>("Exit").gameObject);
            // Exit is expected to call Application.Quit, which the host records in QuitCalled.
            Assert.True(Application.QuitCalled);
        }

        [Fact]
        public void ResetAsksFirstThenWipesEveryLessonSaveAndOpensTheLessonMenu()
        {
            var s = Open("L1");
            // Two saves from different lessons: the reset must remove the L1 one and keep the L2
            // one.
            SaveLoadManager.Instance.Save("L1Spelling", new VocabularySave { hasPlayedList = { true } });
            SaveLoadManager.Instance.Save("L2Vocabulary", new VocabularySave { hasPlayedList = { true } });
            var prefabs = Make("Prefabs").transform;
            // The popup prefab gets a title, a message and both buttons, and PopupManager receives
            // it in its prefab list.
            var window = Add<PopupWindow>("ActionPopup3", prefabs);
            window.title = Add<Text>("Title", window.transform); window.message = Add<Text>("Message", window.transform);
            window.confirmButton = Add<Button>("Yes", window.transform); window.cancelButton = Add<Button>("No", window.transform);
            var root = s.words.transform.root;
            Add<PopupManager>("Popups", root).popupPrefabs = new List<GameObject> { window.gameObject };
            var reset = Add<ResetLesson>("Reset", root);

            // The first click only asks: the message appears, and nothing is deleted before the
            // confirm button is pressed.
            PointerHost.Click(reset.gameObject);
            Assert.Equal("This will reset your score.", reset.actionPopup.message.text);
            PointerHost.Click(reset.actionPopup.cancelButton.gameObject);
            Engine.Frame();
            // Cancel destroys the popup, so the reference compares equal to null under Unity's
            // overloaded ==, and the L1 save is still there.
            Assert.True(reset.actionPopup == null);
            Assert.True(PlayerPrefs.HasKey("L1Spelling"));

            PointerHost.Click(reset.gameObject);
            // Confirming removes the L1 save and loads the lesson menu, while the other lesson's
            // save stays.
            PointerHost.Click(reset.actionPopup.confirmButton.gameObject);
            Engine.Frame();
            Assert.Equal("LessonMenu", SceneManager.GetActiveScene().name);
            Assert.False(PlayerPrefs.HasKey("L1Spelling"));
            Assert.True(PlayerPrefs.HasKey("L2Vocabulary"));
        }

        [Fact]
        public void TheMusicToggleSwitchesTheBackgroundMusicAndKeepsItsStateAcrossScenes()
        {
            // Both scene names are needed so Leave can load Vocabulary.
            SceneManager.HostScenes.AddRange(new[] { "LessonMenu", "Vocabulary" });
            // toggleState is static. It starts on here, and it carries the off state into the
            // second scene.
            ToggleGameMusic.toggleState = true;
            // The music object is a root with no parent, and the assert after Leave checks that it
            // survives the scene load.
            var music = Add<PlayMusicBG>("Music", null, typeof(AudioSource));
            // 44100 × 60 samples at 44100 Hz make a 60-second clip, long enough to keep playing
            // through the whole fact.
            music.GetComponent<AudioSource>().clip = AudioClip.Create("song", 44100 * 60, 1, 44100, false);
            // Builds one scene's music handler and a music toggle whose tip popup has a 1 s delay,
            // then activates the scene and runs a frame.
            Toggle Scene(out MusicHandler handler)
            {
                var root = Make("Scene").transform;
                handler = Add<MusicHandler>("GameMusic", root);
                var t = Add<Toggle>("MusicToggle", root, typeof(ToggleGameMusic));
                t.GetComponent<ToggleGameMusic>().popup = Make("Tip", root);
                t.GetComponent<ToggleGameMusic>().delay = 1f;
                root.gameObject.SetActive(true);
                Engine.Frame();
                return t;
            }
            music.gameObject.SetActive(true);
            var toggle = Scene(out var handler);
            Assert.True(music.GetComponent<AudioSource>().isPlaying);
            var pending = false;
            // A 0.5 s coroutine is run on the music handler. Switching the music off is expected
            // to stop it before it sets pending.
            handler.StartCoroutine(Wait(() => pending = true));
            PointerHost.Click(toggle.gameObject);
            Assert.False(music.GetComponent<AudioSource>().isPlaying);
            // 1.1 s passes both the coroutine's 0.5 s and the tip's 1 s delay, after which the tip
            // has been destroyed.
            Engine.Run(1.1f);
            Assert.False(pending);   // the game music's coroutines were stopped
            Assert.True(toggle.GetComponent<ToggleGameMusic>().popup == null);

            Leave("Vocabulary");
            Assert.True(music != null);
            // The new toggle reads the static off state, and switching it on starts the surviving
            // music again.
            toggle = Scene(out _);
            Assert.False(toggle.isOn);
            Assert.False(music.GetComponent<AudioSource>().isPlaying);
            PointerHost.Click(toggle.gameObject);
            Assert.True(music.GetComponent<AudioSource>().isPlaying);
        }

        /// <summary>
        /// Waits half a second, then calls done.
        /// </summary>
        static System.Collections.IEnumerator Wait(Action done) { yield return new WaitForSeconds(0.5f); done(); }

        [Fact]
        public void TheTopBarHidesAfterItsDelayAndAClickShowsItAndRestartsTheTimer()
        {
            // Builds only the bar controller and an animated top bar, without the rest of the
            // scene.
            var root = Make("Vocabulary").transform;
            var bar = Add<BarController>("Screen", root);
            bar.topBar = Make("TopBar", root, typeof(Animator));
            root.gameObject.SetActive(true);
            var animator = bar.topBar.GetComponent<Animator>();
            animator.SetBool("Show", true);
            // The bar hides between 2.9 s and 3.1 s after it is shown. A click shows it again and
            // restarts the same window.
            Engine.Run(2.9f);
            Assert.True(animator.GetBool("Show"));
            Engine.Run(0.2f);
            Assert.False(animator.GetBool("Show"));
            PointerHost.Click(bar.gameObject);
            Assert.True(animator.GetBool("Show"));
            Engine.Run(2.9f);
            Assert.True(animator.GetBool("Show"));
            Engine.Run(0.2f);
            Assert.False(animator.GetBool("Show"));
        }

        [Fact]
        public void SpellingHelpOpensOnlyWithTrapsAndTypedLettersTakeTheHiddenLettersCase()
        {
            var s = Open("L1");
            var root = s.words.transform.root;
            var info = Make("Info", root); Make("Bubble", info.transform);
            // The spelling info object starts inactive with a bubble whose Text receives the
            // title. OpenSpellingInfo swaps the general info for it when the lesson has traps.
            var spelling = Add<InfoButtonSpelling>("InfoSpelling", root);
            var bubble = Make("Bubble", spelling.transform); Add<Text>("Title", bubble.transform);
            spelling.gameObject.SetActive(false);
            var open = Add<OpenSpellingInfo>("SpellingInfoButton", info.transform);
            open.info = info; open.infoSpelling = spelling.gameObject; open.infoButtonSpelling = spelling;
            var close = Add<CloseSpellingInfo>("Close", bubble.transform);
            close.info = info; close.infoSpelling = spelling.gameObject;

            // L1 has traps, so opening hides the general info and shows the bubble titled
            // "Spelling Traps". The bubble closes on its own by 4.1 s.
            PointerHost.Click(open.gameObject);
            Engine.Frame();
            Assert.False(info.activeSelf);
            Assert.True(bubble.activeSelf);
            Assert.Equal("Spelling Traps", bubble.GetComponentInChildren<Text>().text);
            Engine.Run(4.1f);
            Assert.False(bubble.activeSelf);   // closes by itself
            // Clicking the spelling object and then its close button brings back the general info
            // and hides the spelling object.
            PointerHost.Click(spelling.gameObject);
            PointerHost.Click(close.gameObject);
            Assert.True(info.activeSelf && !spelling.gameObject.activeSelf);

            // The typed input for "dog" (trap letters 1 and 3).
            var panel = s.words.spellingTrapsPanel;
            // Index 1 into SpellingTraps (cat, dog, L1GW2) picks dog.
            SpellingTrapsScript.Instance.currentShowingSpellingTrapWordNumber = 1;
            var trap = Add<SpellingTrapsContainer>("Trap", panel.transform);
            trap.checkBtn = Add<Button>("Check", trap.transform);
            var answers = Make("Answers", trap.transform).transform;
            // Two answer fields, one per trap letter. Each field's Text goes into answersList, and
            // each edit calls OnValueChange.
            var fields = new[] { "A1", "A2" }.Select(n => Add<InputField>(n, answers, typeof(Text), typeof(OnValueChange))).ToArray();
            foreach (var f in fields)
            {
                trap.answersList.Add(f.GetComponent<Text>());
                var onChange = f.GetComponent<OnValueChange>();
                f.onValueChanged.AddListener(_ => onChange.ValueChange());
            }
            panel.SetActive(true);
            Engine.Frame();
            // Typing "D" is rewritten to "d". Check stays disabled until both fields hold a
            // letter, and turns off again when one is emptied.
            fields[0].text = "D";
            Assert.Equal("d", fields[0].text);
            Assert.False(trap.checkBtn.interactable);
            fields[1].text = "g";
            Assert.True(trap.checkBtn.interactable);
            fields[0].text = "";
            Assert.False(trap.checkBtn.interactable);
            // The emptied first field is the first blank, and it has focus after a frame.
            trap.ActivateFirstBlankInputField();
            Engine.Frame();
            Assert.True(fields[0].isFocused);

            // A clip is played on the trap panel's own source, so the tab switch can be shown to
            // stop it.
            SpellingTrapsScript.Instance.audioSource.clip = AudioClip.Create("L1W3", 44100, 1, 44100, false);
            SpellingTrapsScript.Instance.audioSource.Play();
            PointerHost.Click(s.tabs[3]);   // another list stops the trap word and hides the panel
            Assert.False(SpellingTrapsScript.Instance.audioSource.isPlaying || panel.activeSelf);

            Leave();
            // L3 has no traps, so the same button leaves the general info shown.
            s = Open("L3");
            info = Make("Info", s.words.transform.root);
            open = Add<OpenSpellingInfo>("SpellingInfoButton", info.transform);
            open.info = info;
            PointerHost.Click(open.gameObject);
            Assert.True(info.activeSelf);   // no spelling traps in this lesson
        }
    }
}
