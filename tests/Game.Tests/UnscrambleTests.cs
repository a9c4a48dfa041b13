/*
 * Tests the three unscramble activities by building each scene by hand from test-made objects,
 * prefabs and components, then driving it with pointer clicks, drags and dispatched Check and
 * Restart events. Each scene opener builds a root with SceneData, the sentence data, the game
 * component and a switch panel, then activates the root and runs one frame so the activity starts.
 * Sentences are written as tokens joined by '#', with the punctuation mark as the last token.
 * LeaveScene makes the activity save, and opening the same scene again then checks that the saved
 * state comes back.
 */
using System.Linq;
using lib;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The three unscramble activities: click words in order, drag tiles, click words into a line.</summary>
    public class UnscrambleTests : EngineTest
    {
        /// <summary>
        /// Walks up from the runtime type through its base types until one of them declares the
        /// field, public or not, because GetField without FlattenHierarchy does not return private
        /// fields declared on a base class. If no type in the chain has the field, t becomes null
        /// after object and the next GetField call throws a NullReferenceException.
        /// </summary>
        internal static void Set(object o, string field, object value)
        {
            var t = o.GetType();
            while (t.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic) == null) t = t.BaseType;
            t.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).SetValue(o, value);
        }

        /// <summary>
        /// Lesson L1, scene S4, with saving on, and the same IDs on every opening, which the
        /// save-and-restore tests depend on. The total score is the number of sentences that count;
        /// the openers always pass 2, even when extra sentences are appended.
        /// </summary>
        static SceneData MakeSceneData(Transform root, int total)
        {
            var sd = Make("SceneData", root, typeof(SceneData)).GetComponent<SceneData>();
            sd.lessonID = "L1"; sd.sceneID = "S4"; sd.enableSave = true;
            sd.activityData.totalScore = total;
            return sd;
        }

        /// <summary>
        /// T picks the panel kind. The three knob sprites are separate instances, so the tests tell
        /// a knob's state by reference with Assert.Same or Assert.NotSame. The knob prefab gets a
        /// Button child and a Label child, and the tests open sentence i by clicking child 0 of
        /// navPanel's child i.
        /// </summary>
        static SwitchPanel MakeSwitchPanel<T>(Transform root, Transform prefabs) where T : SwitchPanel
        {
            var panel = Make("SwitchPanel", root, typeof(T)).GetComponent<T>();
            panel.navPanel = Make("Nav", root);
            panel.knob = Make("Knob", prefabs);
            Make("Button", panel.knob.transform, typeof(Image), typeof(Button));
            Make("Label", panel.knob.transform, typeof(TextMeshProUGUI));
            panel.knobNormal = new Sprite();
            panel.knobCorrect = new Sprite();
            panel.knobFalse = new Sprite();
            return panel;
        }

        /// <summary>Leaves the scene as the program does: every object is destroyed, the activity saves.</summary>
        internal static void LeaveScene()
        {
            // The scene name must be in HostScenes before LoadScene, and the frame that follows is
            // where the load takes effect.
            UnityEngine.SceneManagement.SceneManager.HostScenes.Add("Activity");
            UnityEngine.SceneManagement.SceneManager.LoadScene("Activity");
            Engine.Frame();
        }

        /// <summary>
        /// Child i of navPanel is the knob for sentence i. The knob root has no Image, so the first
        /// Image found is the one on its Button child.
        /// </summary>
        static Sprite KnobSprite(SwitchPanel panel, int i) => panel.navPanel.transform.GetChild(i).GetComponentInChildren<Image>().sprite;

        // ---- 1. click the words in order (UnscrambleClick, SentenceClick, ClickWord) ----

        static UnscrambleClick OpenClickScene(bool animated = false)
        {
            // The prefabs live under their own root, apart from the scene root that is activated.
            var root = Make("Scene").transform;
            var prefabs = Make("Prefabs").transform;
            MakeSceneData(root, 2);

            var clickWord = Make("ClickWord", prefabs, typeof(ClickWord), typeof(CanvasGroup));
            Make("Text", clickWord.transform, typeof(TextMeshProUGUI));
            var sentenceWord = Make("SentenceWord", prefabs, typeof(TextMeshProUGUI));
            sentenceWord.GetComponent<TextMeshProUGUI>().color = Color.clear;   // hidden until revealed
            // The card prefab holds a ClickWords container and a Texts container. Its
            // SentenceClick references are written by name with Set, and the solved and unsolved
            // punctuation objects sit inside Texts.
            var card = Make("Card", prefabs, typeof(SentenceClick), typeof(ClickWordPositions));
            Make("ClickWords", card.transform);
            var texts = Make("Texts", card.transform).transform;
            var sentence = card.GetComponent<SentenceClick>();
            Set(sentence, "clickWordPrefab", clickWord);
            Set(sentence, "sentenceWordPrefab", sentenceWord);
            Set(sentence, "textsContainer", texts);
            Set(sentence, "itemColor", Color.black);
            Set(sentence, "solvedPunct", Make("Solved", texts, typeof(TextMeshProUGUI)).transform);
            Set(sentence, "unsolvedPunct", Make("Unsolved", texts, typeof(TextMeshProUGUI)).transform);

            var activity = Make("Activity", root, typeof(UnscrambleData));
            // The first sentence gives the click words i, am and here, with its first word
            // lowercased. Index 1 in dontLowercaseFirst keeps "Tom" capitalised in the second
            // sentence, as the test asserts.
            activity.GetComponent<UnscrambleData>().listOfSentences.AddRange(new[] { "I#am#here#.", "Tom#is#as#tall#as#Ben#!" });
            activity.GetComponent<UnscrambleData>().dontLowercaseFirst.Add(1);
            // With animated set, the subclass gets an animator and the state name "Jump", which
            // the test reads back after the card is solved.
            var game = (UnscrambleClick)activity.AddComponent(animated ? typeof(UnscrambleClickWithAnimation) : typeof(UnscrambleClick));
            Set(game, "sentencesContainer", Make("Cards", root));
            Set(game, "sentencePrefab", card);
            if (animated) ((UnscrambleClickWithAnimation)game).animator = Make("Hero", root, typeof(Animator)).GetComponent<Animator>();
            if (animated) ((UnscrambleClickWithAnimation)game).animationName = "Jump";
            MakeSwitchPanel<SwitchPanelUnscramble>(root, prefabs);

            // After one frame the cards exist: the first is shown and the second is inactive.
            root.gameObject.SetActive(true);
            Engine.Frame();
            return game;
        }

        /// <summary>
        /// The true argument includes inactive children, so words on a hidden card can be read too.
        /// </summary>
        static string Text(GameObject go) => go.GetComponentInChildren<TextMeshProUGUI>(true).text;

        [Fact]
        public void ClickingTheWordsInOrderSolvesTheCardAndTheSaveRestoresIt()
        {
            var game = OpenClickScene(animated: true);
            var card = game.ActivityObjects[0].GetComponent<SentenceClick>();
            Assert.Equal(new[] { "i", "am", "here" }, card.clickWordsList.Select(Text));
            Assert.Equal("Tom", Text(game.ActivityObjects[1].GetComponent<SentenceClick>().clickWordsList[0]));
            Assert.True(card.gameObject.activeSelf);
            Assert.False(game.ActivityObjects[1].activeSelf);
            var first = card.clickWordsList[0];
            Engine.Run(1.2f);   // the shown card's words drop into view
            // The shown card's first word ends 450 units below its initial position, compared to
            // one decimal place.
            Assert.Equal(first.GetComponent<ClickWord>().initPos.y - 450f, first.transform.localPosition.y, 1);

            PointerHost.Click(card.clickWordsList[1]);   // wrong word: shakes, nothing revealed
            // One running tween on the wrong word is the shake.
            Assert.Equal(1, iTween.Count(card.clickWordsList[1]));
            Assert.Equal(0f, card.sentenceWordsList[1].GetComponent<TextMeshProUGUI>().color.a);
            // ToArray takes a copy, so the loop still works if the clicks change clickWordsList.
            // The words sit in answer order, so clicking them in turn solves the card, and the
            // score becomes 1 of the total 2.
            foreach (var w in card.clickWordsList.ToArray()) PointerHost.Click(w);
            Assert.Equal(ActivityObjectState.Correct, card.state);
            Assert.All(card.sentenceWordsList, w => Assert.Equal(1f, w.GetComponent<TextMeshProUGUI>().color.a));
            Assert.Equal(1, game.activityData.score);
            Assert.Equal("Jump", ((UnscrambleClickWithAnimation)game).animator.CurrentState);

            LeaveScene();   // the solved card is saved
            // Reopened without animation: the restored card is already Correct and its sentence
            // words are already visible.
            game = OpenClickScene();
            Assert.Equal(ActivityObjectState.Correct, game.ActivityObjects[0].GetComponent<SentenceClick>().state);
            Assert.Equal(1f, game.ActivityObjects[0].GetComponent<SentenceClick>().sentenceWordsList[0].GetComponent<TextMeshProUGUI>().color.a);

            // Restart puts every card back to Normal, takes the correct sprite off knob 0, makes
            // the first card's words drop again, and marks every saved sentence Normal.
            EventManager.Instance.Dispatch(new RestartEvent());
            Assert.All(game.ActivityObjects, c => Assert.Equal(ActivityObjectState.Normal, c.GetComponent<SentenceClick>().state));
            var panel = Object.FindObjectOfType<SwitchPanel>();
            Assert.NotSame(panel.knobCorrect, KnobSprite(panel, 0));
            first = game.ActivityObjects[0].GetComponent<SentenceClick>().clickWordsList[0];
            Engine.Run(1.2f);   // the first card's words drop in again
            Assert.Equal(first.GetComponent<ClickWord>().initPos.y - 450f, first.transform.localPosition.y, 1);
            Assert.All(game.Save.sentences, s => Assert.Equal(ActivityObjectState.Normal, s.state));

            // Clicks the Button under knob 1, which switches to the second card.
            PointerHost.Click(panel.navPanel.transform.GetChild(1).GetChild(0).gameObject);
            var tom = game.ActivityObjects[1].GetComponent<SentenceClick>();
            // Tokens are Tom(0) is(1) as(2) tall(3) as(4) Ben(5). Clicking 4 before 2 puts the
            // second "as" in the third slot, so a word counts by its text and not by its position.
            // Engine.Errors being empty means nothing logged an error.
            foreach (var i in new[] { 0, 1, 4, 3, 2, 5 }) PointerHost.Click(tom.clickWordsList[i]);   // the later "as" first
            Assert.Equal(ActivityObjectState.Correct, tom.state);
            Assert.Empty(Engine.Errors);
        }

        // ---- 2. drag the tiles into order (UnscrambleOld, Word, SentenceOld) ----

        /// <summary>The scene root of the older kinds (drag and line): its data holds two sentences.</summary>
        static Transform OldKindScene(out Transform prefabs, string[] more)
        {
            // Extra sentences follow the two base ones, so they take indices 2 and up.
            var root = Make("Scene").transform;
            prefabs = Make("Prefabs").transform;
            MakeSceneData(root, 2);
            Make("Data", root, typeof(UnscrambleData)).GetComponent<UnscrambleData>()
                .listOfSentences.AddRange(new[] { "I#am#here#.", "We#like#red#apples#!" }.Concat(more));
            return root;
        }

        /// <summary>Starts the older kind T on its sentence and word prefabs, with the knobs, and opens the scene.</summary>
        static T StartOldKind<T>(Transform root, Transform prefabs, GameObject sentence, GameObject word) where T : UnscrambleOld
        {
            // The older kinds expose their references publicly, so these fields are set directly
            // instead of through Set.
            var game = Make("Activity", root, typeof(T)).GetComponent<T>();
            game.sentencePrefab = sentence;
            game.wordPrefab = word;
            game.mainContainer = Make("Sentences", root);
            MakeSwitchPanel<SwitchPanel>(root, prefabs);
            root.gameObject.SetActive(true);
            Engine.Frame();
            return game;
        }

        static UnscrambleOld OpenDragScene(params string[] more)
        {
            var root = OldKindScene(out var prefabs, more);

            // The sentence holds a Punct child, and each word tile has a Text as its first child,
            // so Line can read both kinds of child the same way.
            var sentence = Make("Sentence", prefabs, typeof(RectTransform), typeof(SentenceOld), typeof(HorizontalLayoutGroup));
            var punct = Make("Punct", sentence.transform, typeof(HorizontalLayoutGroup));
            Make("Text", punct.transform, typeof(Text));
            var word = Make("Word", prefabs, typeof(RectTransform), typeof(Image), typeof(CanvasGroup), typeof(HorizontalLayoutGroup), typeof(Word));
            Make("Text", word.transform, typeof(Text));

            return StartOldKind<UnscrambleOld>(root, prefabs, sentence, word);
        }

        /// <summary>
        /// Joins the Text of the first child of each direct child with spaces; three tiles i, am,
        /// here followed by the punctuation give "i am here .".
        /// </summary>
        static string Line(GameObject sentence) => string.Join(" ", sentence.transform.Cast<Transform>().Select(t => t.GetChild(0).GetComponent<Text>().text));

        /// <summary>Drags each tile to its place, as a child would (the test lays the tiles out 100 apart).</summary>
        static void DragIntoOrder(GameObject sentence, string[] answer)
        {
            // Each pass lays the tiles out again at x = 100 × (index + 1), because nothing else
            // lays them out here. It finds the tile whose text is answer[k] and, if it is not
            // already at index k, drops it at 100 × (k + 1) − 50. For k = 1 that is 150, between
            // the tiles at 100 and 200.
            for (int k = 0; k < answer.Length; k++)
            {
                foreach (Transform t in sentence.transform) t.position = new Vector3(100 * (t.GetSiblingIndex() + 1), 0, 0);
                var tile = sentence.transform.Cast<Transform>().First(t => t.GetChild(0).GetComponent<Text>().text == answer[k]).gameObject;
                if (tile.transform.GetSiblingIndex() != k) PointerHost.Drag(tile, sentence, new Vector2(100 * (k + 1) - 50, 0));
                Engine.Frame();   // the placeholder goes at the end of the frame
            }
        }

        [Fact]
        public void DraggingTheTilesIntoOrderSolvesOnCheckAndTheSaveRestoresIt()
        {
            var game = OpenDragScene();
            var panel = Object.FindObjectOfType<SwitchPanel>();
            var first = game.ActivityObjects[0];
            Assert.NotEqual("i am here .", Line(first));
            DragIntoOrder(first, new[] { "i", "am", "here" });
            Assert.Equal("i am here .", Line(first));

            // A check on the solved sentence disables its tiles, fades the tile images while
            // keeping the words visible, and capitalises the first word. It also scores 1 and sets
            // knob 0 correct and knob 1 false.
            EventManager.Instance.Dispatch(new CheckEvent());
            Assert.True(first.GetComponent<SentenceOld>().isCorrect);
            Assert.False(first.transform.GetChild(0).GetComponent<Word>().enabled);
            Assert.Equal(0f, first.transform.GetChild(0).GetComponent<Image>().color.a);   // the tile fades,
            Assert.Equal(1f, first.transform.GetChild(0).GetComponentInChildren<Text>().color.a);   // its word stays
            Assert.Equal("I am here .", Line(first));
            Assert.Equal(1, game.activityData.score);
            Assert.Same(panel.knobCorrect, KnobSprite(panel, 0));
            Assert.Same(panel.knobFalse, KnobSprite(panel, 1));
            Assert.Equal(new[] { true, false }, game.Save.sentences.Select(s => s.isCorrect));
            Engine.Frame();
            EventManager.Instance.Dispatch(new CheckEvent());   // a solved sentence scores once and stays correct
            Assert.Equal(1, game.activityData.score);
            Assert.Same(panel.knobCorrect, KnobSprite(panel, 0));

            LeaveScene();
            // After the reload, the first sentence comes back correct and capitalised with its
            // correct knob, and a further check leaves that knob as it is.
            game = OpenDragScene();
            panel = Object.FindObjectOfType<SwitchPanel>();
            Assert.True(game.ActivityObjects[0].GetComponent<SentenceOld>().isCorrect);
            Assert.Equal("I am here .", Line(game.ActivityObjects[0]));
            Assert.Same(panel.knobCorrect, KnobSprite(panel, 0));
            Engine.Frame();
            EventManager.Instance.Dispatch(new CheckEvent());
            Assert.Same(panel.knobCorrect, KnobSprite(panel, 0));

            // Restart clears correctness, reshuffles the tiles, sets the knobs back to normal and
            // resets the score to 0.
            EventManager.Instance.Dispatch(new RestartEvent());
            Assert.False(game.ActivityObjects[0].GetComponent<SentenceOld>().isCorrect);
            Assert.NotEqual("i am here .", Line(game.ActivityObjects[0]));
            Assert.Same(panel.knobNormal, KnobSprite(panel, 0));   // the knobs go back to normal
            Assert.Equal(0, game.activityData.score);
            var hidden = game.ActivityObjects[1];
            Assert.False(hidden.activeInHierarchy);
            // Repeating the restart 30 times makes a shuffle that could return the answer order
            // likely to be caught.
            for (int i = 0; i < 30; i++)   // a hidden sentence is shuffled out of answer order too
            {
                EventManager.Instance.Dispatch(new RestartEvent());
                Assert.NotEqual("we like red apples !", Line(hidden));
            }
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void ASentenceOfOneWordOpensAndAnInnerEndMarkGetsItsTile()
        {
            // "Hello!" (index 2) is a one-word sentence that must build without error. In "Stop!
            // Look!" (index 3) the inner "!" becomes its own tile, so the drag order is stop, !,
            // Look, and only the first word is lowercased.
            var game = OpenDragScene("Hello#!", "Stop#!#Look#!");
            var stop = game.ActivityObjects[3];
            PointerHost.Click(Object.FindObjectOfType<SwitchPanel>().navPanel.transform.GetChild(3).GetChild(0).gameObject);
            Engine.Run(1f);   // it grows in
            DragIntoOrder(stop, new[] { "stop", "!", "Look" });
            EventManager.Instance.Dispatch(new CheckEvent());
            Assert.True(stop.GetComponent<SentenceOld>().isCorrect);
        }

        // ---- 3. click the words into the answer line (UnscrambleClickOld, WordClickOld, WritePanel, RemoveWord) ----

        static UnscrambleClickOld OpenLineScene(params string[] more)
        {
            var root = OldKindScene(out var prefabs, more);

            // The tests address the sentence's children by position: 0 is the answer line with its
            // punctuation, 1 is the word pool, and 2 is the remove button wired to the answer's
            // WritePanel.
            var sentence = Make("Sentence", prefabs, typeof(RectTransform));
            var answer = Make("Answer", sentence.transform, typeof(RectTransform), typeof(WritePanel));
            var punct = Make("Punct", answer.transform, typeof(HorizontalLayoutGroup));
            Make("Text", punct.transform, typeof(Text));
            Make("Pool", sentence.transform, typeof(RectTransform), typeof(SentenceClickOld));
            Make("Remove", sentence.transform, typeof(Image), typeof(Button), typeof(RemoveWord)).GetComponent<RemoveWord>().writePanel = answer.GetComponent<WritePanel>();
            var word = Make("Word", prefabs, typeof(RectTransform), typeof(Image), typeof(HorizontalLayoutGroup), typeof(Animator), typeof(WordClickOld));
            Make("Text", word.transform, typeof(Text));

            return StartOldKind<UnscrambleClickOld>(root, prefabs, sentence, word);
        }

        /// <summary>
        /// Returns the first tile in the pool (child 1) whose Text matches.
        /// </summary>
        static GameObject PoolWord(GameObject sentence, string text) =>
            sentence.transform.GetChild(1).Cast<Transform>().First(t => t.GetChild(0).GetComponent<Text>().text == text).gameObject;

        [Fact]
        public void ClickingTheWordsIntoTheLineSolvesOnCheckAndRestartCollectsThemBack()
        {
            var game = OpenLineScene();
            var first = game.ActivityObjects[0];
            Assert.NotEqual("i am here", Line(first.transform.GetChild(1).gameObject));   // never shuffled into the answer
            // Clicked words go into the line before the punctuation, in click order, which gives
            // "am i .".
            PointerHost.Click(PoolWord(first, "am"));
            PointerHost.Click(PoolWord(first, "i"));
            Assert.Equal("am i .", Line(first.transform.GetChild(0).gameObject));
            PointerHost.Click(first.transform.GetChild(2).gameObject);   // remove sends the last word back
            PointerHost.Click(first.transform.GetChild(2).gameObject);
            Assert.Equal(".", Line(first.transform.GetChild(0).gameObject));
            foreach (var w in new[] { "i", "am", "here" }) PointerHost.Click(PoolWord(first, w));
            Assert.Equal("i am here .", Line(first.transform.GetChild(0).gameObject));

            // The check capitalises the answer, disables the remove button, scores 1 and saves the
            // first sentence as the only correct one.
            EventManager.Instance.Dispatch(new CheckEvent());
            Assert.True(first.GetComponentInChildren<SentenceClickOld>().isCorrect);
            Assert.Equal("I am here .", Line(first.transform.GetChild(0).gameObject));
            Assert.False(first.transform.GetChild(2).GetComponent<Button>().interactable);
            Assert.Equal(1, game.activityData.score);
            Assert.Equal(new[] { true, false }, game.Save.sentences.Select(s => s.isCorrect));

            LeaveScene();
            game = OpenLineScene();
            first = game.ActivityObjects[0];
            Assert.Equal("I am here .", Line(first.transform.GetChild(0).gameObject));
            // Restart sends all three words back to the pool, leaving only the punctuation in the
            // line.
            EventManager.Instance.Dispatch(new RestartEvent());
            Assert.Equal(".", Line(first.transform.GetChild(0).gameObject));
            Assert.Equal(3, first.transform.GetChild(1).childCount);
            Assert.False(first.GetComponentInChildren<SentenceClickOld>().isCorrect);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void TheLineShuffleNeverLeavesTheWordsInTheAnswerOrder()
        {
            var game = OpenLineScene("Hello#!", "Stop#!#Look#!");   // one word; an inner mark like the end
            // The Stop sentence's pool has three tiles (stop, !, Look): the inner mark is a tile
            // and only the final mark goes to the line.
            Assert.Equal(3, game.ActivityObjects[3].transform.GetChild(1).childCount);
            for (int i = 0; i < 40; i++)
            {
                // With three words there are six orders; calling Shuffle 40 times makes it likely
                // that any return to "i am here" would be seen.
                game.Shuffle();
                Assert.NotEqual("i am here", Line(game.ActivityObjects[0].transform.GetChild(1).gameObject));
            }
        }
    }
}
