/*
 * Tests the game's core components inside a simulated engine. Most tests build a small scene of
 * GameObjects with Make, wire private fields by reflection through Set, activate the root and run
 * Engine.Frame so the components start. They then drive the scene with PointerHost clicks and
 * drags and assert on sprites, score texts and activity data. Other tests cover event dispatch
 * through the shared EventManager, saving and loading across Engine.Reset, and the string and
 * number extension helpers. The tick or cross test reopens the scene after loading another one to
 * check what was saved.
 */
using System.Collections.Generic;
using System.Reflection;
using lib;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The core classes through the jobs that rest on them: tick or cross, activity scoring, click sounds.</summary>
    public class CoreTests : EngineTest
    {
        /// <summary>
        /// Only the identity of these sprites matters, because the assertions compare them by
        /// reference with Assert.Same. Sprites built from no texture are enough for that.
        /// </summary>
        static readonly Sprite Tick = Sprite.Create(null, default, default), Cross = Sprite.Create(null, default, default),
            Blank = Sprite.Create(null, default, default);

        /// <summary>
        /// Looks up the field on the runtime type by name, whether it is public or not. A misspelt
        /// name makes GetField return null, so SetValue throws and the test fails at setup. Private
        /// fields declared on a base class are not found this way.
        /// </summary>
        static void Set(object target, string field, object value) =>
            target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).SetValue(target, value);

        /// <summary>
        /// The total becomes activityData.totalScore, the denominator of the "x / total" score
        /// text. With lesson "L1" and saving enabled, a reopened scene with the same sceneID finds
        /// the answers saved when it was left.
        /// </summary>
        static SceneData MakeSceneData(Transform root, string sceneID, int total)
        {
            var sd = Make("SceneData", root, typeof(SceneData)).GetComponent<SceneData>();
            sd.lessonID = "L1"; sd.sceneID = sceneID; sd.enableSave = true; sd.activityData.totalScore = total;
            return sd;
        }

        /// <summary>
        /// Later code finds the PlaySounds component with FindObjectOfType and reads the clip last
        /// set on this AudioSource.
        /// </summary>
        static AudioSource MakeSounds(Transform root) => Make("Sounds", root, typeof(AudioSource), typeof(PlaySounds)).GetComponent<AudioSource>();

        /// <summary>Tick or cross scene: two questions of two sentences each; the first sentence of each is right.</summary>
        MainScript OpenTickCross(out DropDownScript[] pickers)
        {
            // Every field is set before root.SetActive(true) and the frame, so the components find
            // them in place when they start.
            var root = Make("TickCross");
            MakeSceneData(root.transform, "TickCross", 2);
            MakeSounds(root.transform);
            var main = Make("Questions", root.transform).AddComponent<MainScript>();
            Set(main, "checkBtn", Make("Check", root.transform, typeof(Image), typeof(Button)).GetComponent<Button>());
            Set(main, "restartBtn", Make("Restart", root.transform, typeof(Image), typeof(Button)).GetComponent<Button>());
            Set(main, "scoreText", Make("Score", root.transform, typeof(Text)).GetComponent<Text>());
            Set(main, "initialDropDownSprite", Blank);
            main.checkSound = AudioClip.Create("check", 4410, 1, 44100, false);
            var list = new List<DropDownScript>();
            // Builds two questions of two sentences each, giving four pickers in this order: p[0]
            // right and p[1] wrong for question 0, then p[2] right and p[3] wrong for question 1.
            for (int q = 0; q < 2; q++)
            {
                var question = Make("Q" + q, main.transform).AddComponent<Question>();
                question.sentencesList = new List<GameObject>();
                for (int s = 0; s < 2; s++)
                {
                    var sentence = Make("S" + s, question.transform).AddComponent<Sentence>();
                    sentence.dropDown = Make("DropDown", sentence.transform, typeof(Image), typeof(Button));
                    var picker = sentence.dropDown.AddComponent<DropDownScript>();
                    picker.tick = Make("Tick", sentence.dropDown.transform, typeof(Image), typeof(Button)).GetComponent<Button>();
                    picker.cross = Make("Cross", sentence.dropDown.transform, typeof(Image), typeof(Button)).GetComponent<Button>();
                    // The tick and cross buttons start hidden; Choose asserts that clicking the
                    // picker shows them.
                    picker.tick.gameObject.SetActive(false);
                    picker.cross.gameObject.SetActive(false);
                    picker.tickImage = Tick; picker.crossImage = Cross; picker.isCorrect = s == 0;
                    // Blank is also initialDropDownSprite, so the checks after a reset compare
                    // against Blank.
                    sentence.dropDown.GetComponent<Image>().sprite = Blank;
                    question.sentencesList.Add(sentence.gameObject);
                    list.Add(picker);
                }
            }
            root.SetActive(true);
            Engine.Frame();
            pickers = list.ToArray();
            return main;
        }

        /// <summary>
        /// Needs two clicks, mirroring the player: one to open the picker and one on the tick or
        /// the cross.
        /// </summary>
        static void Choose(DropDownScript picker, bool tick)
        {
            PointerHost.Click(picker.gameObject);
            Assert.True(picker.tick.gameObject.activeSelf);
            PointerHost.Click(tick ? picker.tick.gameObject : picker.cross.gameObject);
        }

        /// <summary>
        /// Looks only at non-public fields, so a public field name here would throw.
        /// </summary>
        static T Get<T>(object target, string field) =>
            (T)target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        static string Score(MainScript main) => Get<Text>(main, "scoreText").text;
        static Button CheckButton(MainScript main) => Get<Button>(main, "checkBtn");

        [Fact]
        public void TickOrCrossScoresOnCountedChecksLocksRightAnswersAndComesBackSaved()
        {
            var main = OpenTickCross(out var p);
            Choose(p[0], true);                       // a tick on the right sentence crosses the other one
            Assert.Same(Cross, p[1].GetComponent<Image>().sprite);
            Choose(p[2], false);                      // a cross on the right one ticks the wrong one
            Assert.Same(Tick, p[3].GetComponent<Image>().sprite);

            PointerHost.Click(CheckButton(main).gameObject);
            Assert.Equal("0 / 2", Score(main));       // not counted yet

            // Only after this call does a check count. Question 0 is right and scores, while
            // question 1 was answered wrong because its right sentence had a cross, giving 1 / 2.
            main.ChangeCountAttemptValue();
            PointerHost.Click(CheckButton(main).gameObject);
            Assert.Equal("1 / 2", Score(main));
            Assert.False(p[0].GetComponent<Button>().interactable);
            Assert.Same(Blank, p[2].GetComponent<Image>().sprite);   // the wrong answers are reset
            Assert.False(p[3].hasPlayed);
            // The clip name comes from main.checkSound, set when the scene was built.
            Assert.Equal("check", Object.FindObjectOfType<PlaySounds>().GetComponent<AudioSource>().clip.name);

            // Ticking the reset right sentence of question 1 gives both questions right, so the
            // next check reaches the total, completes the activity and disables the check button.
            Choose(p[2], true);
            PointerHost.Click(CheckButton(main).gameObject);
            Assert.Equal("2 / 2", Score(main));
            Assert.True(main.activityData.isCompleted);
            Assert.False(CheckButton(main).interactable);

            SceneManager.LoadScene("LessonMenu");     // leaving saves the answers
            Engine.Frame();
            // Reopening under the same lesson and scene restores every picker's sprite and its
            // selected and played flags.
            main = OpenTickCross(out p);
            Assert.Equal(new[] { Tick, Cross, Tick, Cross }, System.Array.ConvertAll(p, d => d.GetComponent<Image>().sprite));
            Assert.True(p[2].isSelected && p[3].hasPlayed);
            SceneManager.LoadScene("LessonMenu");     // the uncounted check on reopening keeps them
            Engine.Frame();
            main = OpenTickCross(out p);
            Assert.Equal(new[] { Tick, Cross, Tick, Cross }, System.Array.ConvertAll(p, d => d.GetComponent<Image>().sprite));

            // Restart puts every picker back to Blank and the score back to 0 / 2, even after a
            // save.
            PointerHost.Click(Get<Button>(main, "restartBtn").gameObject);
            Assert.All(p, d => Assert.Same(Blank, d.GetComponent<Image>().sprite));
            Assert.Equal("0 / 2", Score(main));
            Assert.Empty(Engine.Errors);
        }

        /// <summary>
        /// The tile's label text is its name; PairId decides which drop it matches.
        /// </summary>
        static GameObject MakeTile(Transform parent, string name, int pairId)
        {
            var tile = Make(name, parent, typeof(RectTransform), typeof(CanvasGroup), typeof(Drag));
            tile.GetComponent<Drag>().PairId = pairId;
            Make("Label", tile.transform, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>().text = name;
            return tile;
        }

        [Fact]
        public void ActivityScoreRisesToTheTotalShowsAndRestartZeroesIt()
        {
            var root = Make("DragDropScene");
            var sd = MakeSceneData(root.transform, "DragDrop", 2);
            var controls = Make("Controls", root.transform).AddComponent<ActivityControls>();
            controls.scoreText = Make("Score", controls.transform, typeof(Text)).GetComponent<Text>();
            Make("Manager", root.transform, typeof(DragDrop));
            var tiles = Make("Tiles", root.transform, typeof(RectTransform));
            var cat = MakeTile(tiles.transform, "cat", 0);
            var dog = MakeTile(tiles.transform, "dog", 1);
            var drops = new GameObject[2];
            for (int i = 0; i < 2; i++)
            {
                // Drop i gets PairId i, so cat (0) matches Drop0 and dog (1) matches Drop1.
                drops[i] = Make("Drop" + i, root.transform, typeof(RectTransform), typeof(CanvasGroup), typeof(lib.Drop));
                drops[i].GetComponent<lib.Drop>().PairId = i;
            }
            root.SetActive(true);
            Engine.Frame();
            Assert.Equal("0 / 2", controls.scoreText.text);

            // Each drag onto its matching drop raises the score by one, and the second match
            // reaches the total of 2 and completes the activity.
            PointerHost.Drag(cat, drops[0], Vector2.zero);
            Assert.Equal("1 / 2", controls.scoreText.text);
            PointerHost.Drag(dog, drops[1], Vector2.zero);
            Assert.Equal("2 / 2", controls.scoreText.text);
            Assert.True(sd.activityData.isCompleted);

            controls.Check();
            Assert.True(sd.activityData.isChecked);
            // Restart zeroes the score, clears the completed and checked flags and puts the
            // dropped cat back under Tiles.
            controls.Restart();
            Assert.Equal("0 / 2", controls.scoreText.text);
            Assert.False(sd.activityData.isCompleted || sd.activityData.isChecked);
            Assert.Same(tiles.transform, cat.transform.parent);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void AButtonClickPlaysItsSoundUnlessDisabled()
        {
            var root = Make("Scene");
            var source = MakeSounds(root.transform);
            var button = Make("Button", root.transform, typeof(Image), typeof(Button), typeof(DispatchButtonSound));
            button.GetComponent<DispatchButtonSound>().clickSound = AudioClip.Create("click", 4410, 1, 44100, false);
            root.SetActive(true);
            Engine.Frame();

            // A click on a non-interactable button must leave the AudioSource silent. The next
            // click, once the button is enabled, plays clickSound through the scene's sound
            // source.
            button.GetComponent<Button>().interactable = false;
            PointerHost.Click(button);
            Assert.False(source.isPlaying);
            button.GetComponent<Button>().interactable = true;
            PointerHost.Click(button);
            Assert.Equal("click", source.clip.name);
            Assert.True(source.isPlaying);
        }

        /// <summary>
        /// Two empty event types, because listeners are grouped by event type: a Pong dispatch
        /// reaches only Pong listeners.
        /// </summary>
        class Ping : CustomEvent { }
        class Pong : CustomEvent { }

        [Fact]
        public void EventsReachEveryListenerOfTheirTypeAndListenersChangedDuringADispatchCountFromThen()
        {
            var calls = new List<string>();
            EventManager.EventDelegate<Ping> first = null, second = null, late = e => calls.Add("late");
            EventManager.EventDelegate<Pong> pong = e => calls.Add("pong");
            // During the Ping dispatch this listener removes second, adds late and dispatches a
            // nested Pong. The outcome "first, pong" shows three things: the removed listener is
            // skipped, the listener added mid-dispatch waits for the next dispatch, and the nested
            // dispatch runs at once.
            first = e =>
            {
                calls.Add("first");
                EventManager.Instance.RemoveListener(second);
                EventManager.Instance.AddListener(late);
                EventManager.Instance.Dispatch(new Pong());
            };
            second = e => calls.Add("second");
            EventManager.Instance.AddListener(first);
            EventManager.Instance.AddListener(second);
            EventManager.Instance.AddListener(pong);

            EventManager.Instance.Dispatch(new Ping());
            Assert.Equal(new[] { "first", "pong" }, calls);

            calls.Clear();
            EventManager.Instance.RemoveListener(first);
            // With first gone, only late is left for Ping.
            EventManager.Instance.Dispatch(new Ping());
            Assert.Equal(new[] { "late" }, calls);
            // EventManager.Instance is shared, so the listeners are removed to keep later
            // dispatches from reaching them.
            EventManager.Instance.RemoveListener(late);
            EventManager.Instance.RemoveListener(pong);
        }

        [Fact]
        public void SavesLoadInPlaceFavouritesMeetStorageAndResettingALessonWipesOnlyItsSaves()
        {
            var saves = SaveLoadManager.Instance;
            saves.Save("L1Words", new VocabularySave { hasPlayedList = new List<bool> { true, false } });
            // "L12Words" shares the "L1" prefix, so it checks that deleting lesson L1 leaves
            // lesson L12's saves alone.
            saves.Save("L12Words", new VocabularySave { hasPlayedList = new List<bool> { true } });
            var fav = new FavouriteSave();
            fav.favouriteList.Add(new FavouriteSaveContainer { EnglishWord = "cat", lesson = "L1" });
            // Saved through Storage directly but read back through SaveLoadManager.Load, so both
            // must use the same keys and store.
            Storage.Instance.SaveData("FavouriteSave", fav);
            Engine.Reset();                                      // as on the next start of the program

            var words = new VocabularySave();
            saves.Load("L1Words", words);
            Assert.Equal(new[] { true, false }, words.hasPlayedList);
            // Loading a key with nothing saved leaves the target as it was, here still the two
            // flags from the previous load.
            saves.Load("L1Other", words);                        // nothing saved: left as it was
            Assert.Equal(2, words.hasPlayedList.Count);
            var loaded = new FavouriteSave();
            saves.Load("FavouriteSave", loaded);
            Assert.Equal("cat", loaded.favouriteList[0].EnglishWord);

            saves.DeleteLesson("L1");
            var after = new VocabularySave();
            saves.Load("L1Words", after);
            // A fresh VocabularySave has an empty list, so an empty list shows that nothing was
            // loaded for the deleted key.
            Assert.Empty(after.hasPlayedList);
            saves.Load("L12Words", after);
            Assert.Single(after.hasPlayedList);
            // The favourites save survives even though its entry names lesson "L1".
            Assert.True(Storage.Instance.DataSaveExists("FavouriteSave"));
        }

        [Fact]
        public void StringAndNumberHelpersKeepEmptyWordsAndMapRanges()
        {
            // An empty word comes back empty rather than failing on its first character.
            Assert.Equal("", ExtensionManager.UppercaseFirst(""));
            Assert.Equal("Cat", "cat".UppercaseFirst());
            Assert.Equal("cAT", ExtensionManager.LowercaseFirst("CAT"));
            // 200 lies halfway between 100 and 300, so it maps halfway between 1 and 0, which is
            // 0.5; the reversed output range is allowed.
            Assert.Equal(0.5f, 200f.Remap(100f, 300f, 1f, 0f), 4);
            var list = new List<int> { 1, 2, 3, 4, 5 };
            // The result of Shuffle is random, so the test sorts afterwards and only checks that
            // the same five elements remain.
            list.Shuffle();
            list.Sort();
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, list);
        }

        [Fact]
        public void SwitchPanelShowsOnePanelAtATimeAndColoursOnlyAnsweredKnobs()
        {
            var root = Make("MChoiceScene");
            MakeSceneData(root.transform, "MChoice", 2);
            // The knob prefab holds a Button with an Image and a number label; each panel gets a
            // knob under navPanel, and KnobImage(i) reads the Image of child i.
            var knob = Make("Knob", Make("Prefabs").transform, typeof(RectTransform));
            Make("Button", knob.transform, typeof(Image), typeof(Button));
            Make("Number", knob.transform, typeof(TextMeshProUGUI));
            var switcher = Make("Switch", root.transform, typeof(SwitchPanel)).GetComponent<SwitchPanel>();
            switcher.knob = knob;
            switcher.navPanel = Make("Nav", root.transform, typeof(RectTransform));
            // Existing sprites are reused as four distinct identities; only reference equality is
            // asserted.
            Sprite normal = Blank, selected = Tick, correct = Cross, wrong = Sprite.Create(null, default, default);
            switcher.knobNormal = normal; switcher.knobSelected = selected; switcher.knobCorrect = correct; switcher.knobFalse = wrong;
            var mc = Make("Manager", root.transform, typeof(MChoice)).GetComponent<MChoice>();
            // Shuffling is off so the panels keep their order and answers[0] is panel 0's true
            // answer.
            mc.shuffleBool = false;
            var answers = new List<GameObject>();
            for (int i = 0; i < 2; i++)
            {
                var panel = Make("Panel" + i, root.transform, typeof(RectTransform), typeof(CanvasGroup), typeof(McPanel));
                for (int a = 0; a < 2; a++)
                {
                    var answer = Make("Answer" + a, panel.transform, typeof(Image), typeof(Answer));
                    answer.GetComponent<Answer>().IsTrue = a == 0;
                    answers.Add(answer);
                }
                mc.ActivityObjects.Add(panel);
            }
            root.SetActive(true);
            Engine.Frame();
            Image KnobImage(int i) => switcher.navPanel.transform.GetChild(i).GetComponentInChildren<Image>();
            Assert.True(mc.ActivityObjects[0].activeSelf);
            Assert.False(mc.ActivityObjects[1].activeSelf);
            // Only the first panel is shown at start, and its knob is the selected one.
            Assert.Equal(new[] { selected, normal }, new[] { KnobImage(0).sprite, KnobImage(1).sprite });

            // Answering right scores 1 and turns knob 0 to the correct sprite. Knob 1 stays normal
            // because its panel is unanswered.
            PointerHost.Click(answers[0]);
            Assert.Equal(1, mc.activityData.score);
            Assert.Same(correct, KnobImage(0).sprite);
            Assert.Same(normal, KnobImage(1).sprite);

            // Clicking knob 1 hides panel 0, shows panel 1 and makes it currentItem. Knob 0 keeps
            // its correct sprite instead of going back to normal.
            PointerHost.Click(KnobImage(1).gameObject);
            Assert.False(mc.ActivityObjects[0].activeSelf);
            Assert.True(mc.ActivityObjects[1].activeSelf);
            Assert.Same(mc.ActivityObjects[1], mc.Switch.currentItem);
            Assert.Equal(new[] { correct, selected }, new[] { KnobImage(0).sprite, KnobImage(1).sprite });
            Assert.Empty(Engine.Errors);
        }
    }
}
