/*
 * Builds each drag or click mini-game by hand and plays it to the end with PointerHost drags and
 * clicks and Engine time steps. Add, Off and Wire shorten the set-up: Add makes an object with
 * extra components and returns the asked one, Off hides an object and passes it on, and Wire hangs
 * a listener on a Button, adding one if missing. Questions and Answers feed the three question
 * games, and the tests answer each question with the first option of its '#' list. Chips builds
 * those games' answer chips, and Pyramid builds the pyramid scene with a saved score.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The drag and click mini-games: pipes, name matching, snail, multiple choice, pyramid.</summary>
    public class MiniGameTests : EngineTest
    {
        /// <summary>
        /// T is appended after the extra types, so it is added last, and is then returned.
        /// </summary>
        internal static T Add<T>(string name, Transform parent, params Type[] more) where T : Component =>
            Make(name, parent, more.Append(typeof(T)).ToArray()).GetComponent<T>();

        internal static GameObject Off(GameObject go) { go.SetActive(false); return go; }

        /// <summary>
        /// Listeners run in the order they are added, which matters where two are wired on one
        /// button below.
        /// </summary>
        internal static Button Wire(GameObject go, UnityEngine.Events.UnityAction a)
        {
            var b = go.GetComponent<Button>() ?? go.AddComponent<Button>();
            b.onClick.AddListener(a);
            return b;
        }

        [Fact]
        public void PipesLockRightNamesReturnWrongOnesAndFillThePipesAtFive()
        {
            // Five name chips under their own holders and five drop pictures of matching type; a
            // name dropped on a picture of another type is sent back, and a matching one locks in
            // place.
            var root = Make("Pipes").transform;
            var gm = Add<GameManager_DD>("GM", root);
            gm.MyScore = Make("Score", root, typeof(Text));
            gm.Correct = new Sprite(); gm.Wrong = new Sprite();
            gm.Vana = Make("Vana", root, typeof(Animator)); gm.Plant = Make("Plant", root, typeof(Animator));
            gm.WaterParticle = Add<ParticleSystem>("Water", root); Off(gm.WaterParticle.gameObject);
            gm.GameComplete = Off(Make("Complete", root));
            gm.FillWater = Enumerable.Range(0, 5).Select(i => Add<Image>("Pipe" + i, root)).ToArray();
            var area = Make("Area", root).transform;
            var drops = new Drop[5]; gm.Items = new GameObject[5];
            for (int i = 0; i < 5; i++)
            {
                var holder = Make("Holder" + i, root);
                var d = Add<Draggable_Item>("Name" + i, holder.transform, typeof(RectTransform), typeof(Image), typeof(Button), typeof(CanvasGroup));
                d.typeOfItem = (Draggable_Item.Name)i; d.DraggingArea = area; d.FirstParent = holder.transform;
                // Each chip starts at x 10·i, so chip 1 must come back to 10,0 after a wrong drop.
                d.FirstPosition = new Vector3(10 * i, 0); ((RectTransform)d.transform).anchoredPosition = d.FirstPosition;
                gm.Items[i] = d.gameObject;
                drops[i] = Add<Drop>("Picture" + i, root, typeof(CanvasGroup));
                drops[i].typeOfItem = d.typeOfItem; drops[i].Perigrama = Make("Frame", drops[i].transform);
                drops[i].Check_img = Off(Make("Check", drops[i].transform, typeof(Image)));
            }
            var chip = Add<Draggable_ans>("Chip", area, typeof(RectTransform), typeof(CanvasGroup)); chip.DraggingArea = area;
            root.gameObject.SetActive(true);
            Engine.Frame();

            PointerHost.Drag(chip.gameObject, drops[0].gameObject, Vector2.zero);   // the other draggable kind is ignored
            Assert.False(drops[0].Check_img.activeSelf);
            // A wrong drop turns the chip red and shows the Wrong sprite; after 1.6 s it is back
            // under Holder1 at its first position, white again.
            PointerHost.Drag(gm.Items[1], drops[2].gameObject, Vector2.zero);
            Assert.Equal(Color.red, gm.Items[1].GetComponent<Image>().color);
            Assert.Same(gm.Wrong, drops[2].Check_img.GetComponent<Image>().sprite);
            Engine.Run(1.6f);
            Assert.Equal("Holder1", gm.Items[1].transform.parent.name);
            Assert.Equal(new Vector2(10, 0), ((RectTransform)gm.Items[1].transform).anchoredPosition);
            Assert.Equal(Color.white, gm.Items[1].GetComponent<Image>().color);

            // Each right drop adds to the score, reparents the chip to its picture, disables its
            // button and shows the Correct sprite.
            for (int i = 0; i < 5; i++)
            {
                PointerHost.Drag(gm.Items[i], drops[i].gameObject, Vector2.zero);
                Assert.Equal(i + 1 + "/5", gm.MyScore.GetComponent<Text>().text);
                Assert.Same(drops[i].transform, gm.Items[i].transform.parent);
                Assert.False(gm.Items[i].GetComponent<Button>().interactable);
                Assert.Same(gm.Correct, drops[i].Check_img.GetComponent<Image>().sprite);
            }
            Assert.True(gm.GameComplete.activeSelf);
            // Five seconds after the fifth drop every pipe image is full and the water particle is
            // active; 1.1 s later the plant animates, and OnRestart empties the pipes and idles
            // the plant.
            Engine.Run(5f);
            Assert.All(gm.FillWater, w => Assert.Equal(1f, w.fillAmount));
            Assert.True(gm.WaterParticle.gameObject.activeSelf);
            Engine.Run(1.1f);
            Assert.Equal("Plant_anim", gm.Plant.GetComponent<Animator>().CurrentState);

            gm.OnRestart();
            Assert.All(gm.FillWater, w => Assert.Equal(0f, w.fillAmount));
            Assert.Equal("Plant_idle", gm.Plant.GetComponent<Animator>().CurrentState);
        }

        [Fact]
        public void NameRoundShufflesNamesSlidesSlotsAndCompletesAtFive()
        {
            // Items and pictures start transparent. 1.6 s after waking, the names are filled, all
            // five indices are in FinishedList, each picture matches Images by index, the items
            // are visible and slot 4 has moved.
            var root = Make("Names").transform;
            var gm = Add<Manager_DD>("GM", root);
            gm.MyScore = Make("Score", root, typeof(Text));
            gm.Images = Enumerable.Range(0, 5).Select(_ => new Sprite()).ToArray();
            var list = Make("List", root).transform;
            gm.Items = Enumerable.Range(0, 5).Select(i => Make("Item" + i, list, typeof(CanvasGroup), typeof(Image))).ToArray();
            gm.ItemNames_Text = gm.Items.Select(i => Add<Text>("Name", i.transform)).ToArray();
            gm.Item_Images = Enumerable.Range(0, 5).Select(i => Make("Picture" + i, root, typeof(Image), typeof(CanvasGroup))).ToArray();
            gm.Slots = Enumerable.Range(0, 5).Select(i => Make("Slot" + i, root, typeof(RectTransform))).ToArray();
            gm.GameCompete = Off(Make("Complete", root, typeof(CanvasGroup)));
            gm.Complete_txt = Make("Text", root, typeof(RectTransform)); gm.Restart_btn = Make("Restart", root, typeof(RectTransform));
            foreach (var g in gm.Items.Concat(gm.Item_Images).Append(gm.GameCompete)) g.GetComponent<CanvasGroup>().alpha = 0;
            root.gameObject.SetActive(true);
            Engine.Run(1.6f);

            Assert.Equal(new[] { "Key", "Table", "Chair", "Door", "Car" }, gm.ItemNames_Text.Select(t => t.text));
            Assert.Equal(new[] { 0, 1, 2, 3, 4 }, gm.FinishedList.OrderBy(i => i));
            Assert.Same(gm.Images[3], gm.Item_Images[3].GetComponent<Image>().sprite);
            Assert.All(gm.Items, i => Assert.Equal(1f, i.GetComponent<CanvasGroup>().alpha));
            Assert.Equal(new Vector2(-359, -415), ((RectTransform)gm.Slots[4].transform).anchoredPosition);

            // Four scores leave the game open at 4/5; the fifth brings in the complete panel,
            // faded to alpha 1 with its text at y 139 after 2 s.
            for (int i = 0; i < 4; i++) gm.ScoreCount();   // the drops' scene events
            Engine.Frame();
            Assert.Equal("4/5", gm.MyScore.GetComponent<Text>().text);
            Assert.False(gm.GameCompete.activeSelf);
            gm.ScoreCount();
            Engine.Run(2f);
            Assert.True(gm.GameCompete.activeSelf);
            Assert.Equal(1f, gm.GameCompete.GetComponent<CanvasGroup>().alpha, 2);
            Assert.Equal(139f, ((RectTransform)gm.Complete_txt.transform).anchoredPosition.y, 0);
        }

        /// <summary>
        /// The underscore marks the blank; question 2 puts it on a second line after She, where the
        /// tests check the answer's position.
        /// </summary>
        static readonly string[] Questions = { "I _ a boy.", "Look at them.\nShe _ happy.", "We _ friends.", "It _ a cat.", "My friends and I _ here." };
        /// <summary>
        /// Three options per question separated by '#'; the tests answer with the first and use the
        /// others as wrong ones.
        /// </summary>
        static readonly string[] Answers = { "am#is#are", "is#am#are", "are#is#am", "is#are#am", "are#am#is" };

        /// <summary>
        /// Makes n slots with one chip in each and a Text in each chip, returning texts, chips and
        /// slots in slot order.
        /// </summary>
        static (Text[] texts, GameObject[] btns, GameObject[] slots) Chips(Transform root, int n, params Type[] types)
        {
            var slots = Enumerable.Range(0, n).Select(i => Make("Slot" + i, root)).ToArray();
            var btns = slots.Select((s, i) => Make("Chip" + i, s.transform, types)).ToArray();
            return (btns.Select(b => Add<Text>("Text", b.transform)).ToArray(), btns, slots);
        }

        [Fact]
        public void SnailFillsBlanksWithTheRightChipAndCrawlsToTheEnd()
        {
            var root = Make("Snail").transform;
            var gm = Add<GameManager_DD_M>("GM", root);
            gm.QuestionText = Add<Text>("Question", root); gm.QuestionText.rectTransform.sizeDelta = new Vector2(1000, 100);
            gm.QNumber = Add<Text>("Number", root); gm.MyScore = Make("Score", root, typeof(Text));
            foreach (var f in new[] { "Q_Container", "Answers_Container", "ForGround" })
                typeof(GameManager_DD_M).GetField(f).SetValue(gm, Make(f, root, typeof(RectTransform)));
            gm.DropContainer = Make("Drop", root, typeof(Animator)); gm.Snail = Make("Snail", root, typeof(RectTransform), typeof(Animator), typeof(Canvas));
            gm.TreeWood_Top = Make("Tree", root, typeof(Canvas));
            gm.Continue_btn = Make("Continue", root, typeof(RectTransform));
            // Continue builds the next question first, then runs the panel transition.
            Wire(gm.Continue_btn, gm.ConstructQnA); Wire(gm.Continue_btn, gm.TweenPanelsOnTrasition);
            gm.CompleteContainer = Off(Make("Complete", root)); gm.Bubble_thanks = Off(Make("Thanks", root));
            gm.Check_img = Make("Check", root, typeof(Image)); gm.Correct_img = new Sprite(); gm.Wrong_img = new Sprite();
            var zone = Add<Drop_ans>("DropZone", root, typeof(CanvasGroup)); zone.Check_img = Make("Mark", root);
            gm.DropZone = zone.gameObject;
            (gm.Answers_txt, gm.Answer_btns, gm.Slot_Answers) = Chips(root, 5, typeof(RectTransform), typeof(Image), typeof(Button), typeof(CanvasGroup), typeof(Draggable_ans));
            // Each chip records its own slot as FirstParent, where a wrong drop sends it back.
            foreach (var b in gm.Answer_btns) { var d = b.GetComponent<Draggable_ans>(); d.FirstParent = b.transform.parent; d.DraggingArea = root; }
            gm.QuestionArray = Questions; gm.AnswersArray = Answers;
            root.gameObject.SetActive(true);
            // After 3.1 s question 1 shows with its blank widened to underscores and a trailing
            // space, one answer text for its one blank, and three of the five slots shown for its
            // three options.
            Engine.Run(3.1f);

            Assert.Equal("1.", gm.QNumber.text);
            Assert.Matches(@"^I ____+ a boy\. $", gm.QuestionText.text);
            Assert.Single(gm.AnswersTextList);
            Assert.Equal(new[] { true, true, true, false, false }, gm.Slot_Answers.Select(s => s.activeSelf));
            GameObject Chip(string t) => gm.Answer_btns.First(b => b.activeInHierarchy && b.GetComponentInChildren<Text>().text == t);

            // A wrong chip turns red, 192,0,0, and is back in its slot after 1.1 s with the first
            // three chips still usable.
            var wrong = Chip("is");
            PointerHost.Drag(wrong, zone.gameObject, Vector2.zero);
            Assert.Equal(new Color32(192, 0, 0, 255), (Color32)wrong.GetComponent<Image>().color);
            Engine.Run(1.1f);
            Assert.Same(wrong.GetComponent<Draggable_ans>().FirstParent, wrong.transform.parent);
            Assert.All(gm.Answer_btns.Take(3), b => Assert.True(b.GetComponent<Button>().interactable));

            // Each round drops the right chip, whose text fills the blank, turns green and adds a
            // point; Continue is usable after 1.1 s, starts the snail and brings the next number
            // 5.6 s later. After the fifth, the complete panel stays hidden until a further 7.1 s
            // have run.
            for (int q = 0; q < 5; q++)
            {
                var right = Chip(gm.splitAnswersArray[0]);
                PointerHost.Drag(right, zone.gameObject, Vector2.zero);
                Assert.Equal(gm.splitAnswersArray[0], gm.AnswersTextList[0].text);
                if (q == 1) Assert.Equal(new Vector3(28, -14, 0), gm.AnswersTextList[0].transform.localPosition);   // after "She " on the second line
                Assert.Equal(new Color32(21, 122, 0, 255), (Color32)right.GetComponent<Image>().color);
                Assert.Equal(q + 1 + "/5", gm.MyScore.GetComponent<Text>().text);
                Engine.Run(1.1f);
                Assert.True(gm.Continue_btn.GetComponent<Button>().interactable);
                PointerHost.Click(gm.Continue_btn);
                Assert.True(gm.Snail.GetComponent<Animator>().GetBool("IsMoving"));
                Engine.Run(q < 4 ? 5.6f : 3.1f);
                if (q < 4) Assert.Equal(q + 2 + ".", gm.QNumber.text);
            }
            Assert.False(gm.CompleteContainer.activeSelf);
            Engine.Run(7.1f);
            Assert.True(gm.Bubble_thanks.activeSelf);
            Assert.True(gm.CompleteContainer.activeSelf);
        }

        [Fact]
        public void SnailScoreByClickShowsTheQuestionNumber()
        {
            // Only what CheckAnswer needs for one right answer is set: one chip whose text equals
            // the only split answer, and question 0 with one blank.
            var root = Make("Snail").transform;
            var gm = Add<GameManager_DD_M>("GM", root);
            gm.MyScore = Make("Score", root, typeof(Text)); gm.Continue_btn = Make("Continue", root, typeof(Button));
            (gm.Answers_txt, gm.Answer_btns, _) = Chips(root, 1, typeof(RectTransform), typeof(Image), typeof(Button));
            gm.Answers_txt[0].text = "am"; gm.splitAnswersArray = new[] { "am" }; gm.QIndex = 0; gm.numOfAns = 1;
            gm.CheckAnswer(0);
            Assert.Equal("1/5", gm.MyScore.GetComponent<Text>().text);
        }

        [Fact]
        public void MultipleChoiceFillsBlanksScoresRetriesAndEnds()
        {
            var root = Make("Multiple").transform;
            var gm = Add<GameManager_Multiple>("GM", root);
            // QIndex starts at -1, and after the first frame the number reads 1.
            gm.QIndex = -1;
            gm.QuestionText = Add<Text>("Question", root); gm.QuestionText.rectTransform.sizeDelta = new Vector2(1000, 100);
            gm.QNumber = Add<Text>("Number", root); gm.MyScore = Make("Score", root, typeof(Text));
            gm.Check_img = Make("Check", root, typeof(Image)); gm.CompleteContainer = Off(Make("Complete", root));
            gm.Continue_btn = Make("Continue", root); Wire(gm.Continue_btn, gm.ConstructQnA);
            (gm.Answers_txt, gm.Answer_btns, gm.Slot_Answers) = Chips(root, 5, typeof(Image), typeof(Button), typeof(Answer_Multiple));
            // k copies i on each pass; capturing i itself would give every lambda 5 once the loop
            // ends. The manager's check is wired before Answer_Multiple's own one.
            for (int i = 0; i < 5; i++) { int k = i; Wire(gm.Answer_btns[i], () => gm.CheckAnswer(k)); Wire(gm.Answer_btns[i], gm.Answer_btns[i].GetComponent<Answer_Multiple>().CheckAnswer_); }
            gm.QuestionArray = Questions; gm.AnswersArray = Answers;
            root.gameObject.SetActive(true);
            Engine.Frame();

            Assert.Equal("1.", gm.QNumber.text);
            Assert.Equal(new[] { true, true, true, false, false }, gm.Answer_btns.Select(b => b.activeSelf));
            GameObject Btn(string t) => gm.Answer_btns.First(b => b.activeSelf && b.GetComponentInChildren<Text>().text == t);
            // A wrong click turns that button red and locks the others for 1.6 s.
            PointerHost.Click(Btn("are"));
            Assert.Equal(new Color32(192, 0, 0, 255), (Color32)Btn("are").GetComponent<Image>().color);
            Assert.False(Btn("am").GetComponent<Button>().interactable);
            Engine.Run(1.6f);
            Assert.True(Btn("am").GetComponent<Button>().interactable);

            // Each right click marks its Answer_Multiple correct, fills the blank and scores;
            // Continue moves on, and after five the complete panel shows.
            for (int q = 0; q < 5; q++)
            {
                PointerHost.Click(Btn(gm.splitAnswersArray[0]));
                Assert.True(Btn(gm.splitAnswersArray[0]).GetComponent<Answer_Multiple>().CorrectAnswer);
                Assert.Equal(gm.splitAnswersArray[0], gm.AnswersTextList[0].text);
                if (q == 1) Assert.Equal(new Vector3(28, -14, 0), gm.AnswersTextList[0].transform.localPosition);   // after "She " on the second line
                if (q == 1) Assert.Equal(14f, gm.AnswersTextList[0].rectTransform.sizeDelta.y);   // one line high
                Assert.Equal(q + 1 + "/5", gm.MyScore.GetComponent<Text>().text);
                PointerHost.Click(gm.Continue_btn);
            }
            Assert.True(gm.CompleteContainer.activeSelf);
        }

        /// <summary>
        /// Builds the pyramid game with a SceneData already holding savedScore, which the scene
        /// reads as it wakes; with maxLineWidth 150 the last question's answer wraps to a second
        /// line.
        /// </summary>
        GameManager_Pyramid Pyramid(int savedScore)
        {
            var root = Make("Pyramid").transform;
            Add<SceneData>("SD", root).activityData.score = savedScore;
            var gm = Add<GameManager_Pyramid>("GM", root);
            gm.QIndex = -1;
            gm.QuestionText = Add<Text>("Question", root); gm.QuestionText.rectTransform.sizeDelta = new Vector2(1000, 100); gm.maxLineWidth = 150;
            gm.QNumber = Add<Text>("Number", root); gm.MyScore = Make("Score", root, typeof(Text));
            gm.Check_img = Make("Check", root, typeof(Image)); gm.Continue_btn = Make("Continue", root, typeof(Button));
            Wire(gm.Continue_btn, gm.ConstructQnA); gm.Correct_img = new Sprite(); gm.Wrong_img = new Sprite();
            // These eight fields are set by name through reflection, so each must be public; all
            // but the two hidden next stay active.
            foreach (var f in new[] { "CompleteContainer", "Congatulations", "Restart_btn", "Door", "TreasureScene", "MainCamera", "FloorLightMask", "SwitchPanel" })
                typeof(GameManager_Pyramid).GetField(f).SetValue(gm, Make(f, root));
            gm.CompleteContainer.SetActive(false); gm.Congatulations.SetActive(false);
            gm.Kagkela_L = new[] { Make("L0", root), Make("L1", root) }; gm.Kagkela_R = new[] { Make("R0", root), Make("R1", root) };
            gm.QuestionPanel = Enumerable.Range(0, 5).Select(i => Make("Panel" + i, root)).ToArray();
            gm.QuestionText_Final = gm.QuestionPanel.Select(p => Add<TMPro.TextMeshProUGUI>("Text", p.transform)).ToArray();
            (gm.Answers_txt, gm.Answer_btns, _) = Chips(root, 10, typeof(Image), typeof(Button), typeof(CanvasGroup), typeof(Check_Answer));
            // Ten chips are built, of which only the first five are wired here, with
            // Check_Answer's handler before the manager's CheckAnswer, the reverse of the
            // multiple-choice order.
            for (int i = 0; i < 5; i++) { int k = i; Wire(gm.Answer_btns[i], gm.Answer_btns[i].GetComponent<Check_Answer>().CheckAnswer_); Wire(gm.Answer_btns[i], () => gm.CheckAnswer(k)); }
            gm.QuestionArray = Questions; gm.AnswersArray = Answers;
            root.gameObject.SetActive(true);
            Engine.Frame();
            return gm;
        }

        [Fact]
        public void PyramidRaisesTheDoorPerRightAnswerAndOpensTheTreasure()
        {
            var gm = Pyramid(0);
            Assert.Equal("1", gm.QNumber.text);
            Assert.Equal("I _ a boy.", gm.QuestionText_Final[0].text);
            // Chips start grey, 200,195,195, and the pyramid's number has no trailing dot.
            Assert.Equal(new Color32(200, 195, 195, 255), (Color32)gm.Answer_btns[0].GetComponent<Image>().color);
            GameObject Btn(string t) => gm.Answer_btns.First(b => b.activeSelf && b.GetComponentInChildren<Text>().text == t);

            // A wrong click leaves CorrectAnswer false, shows the Wrong sprite and frees the
            // button again after 1.6 s.
            PointerHost.Click(Btn("is"));
            Assert.False(Btn("is").GetComponent<Check_Answer>().CorrectAnswer);
            Assert.Same(gm.Wrong_img, gm.Check_img.GetComponent<Image>().sprite);
            Engine.Run(1.6f);
            Assert.True(Btn("is").GetComponent<Button>().interactable);

            for (int q = 0; q < 5; q++)
            {
                PointerHost.Click(Btn(gm.splitAnswersArray[0]));
                Assert.Equal(gm.splitAnswersArray[0], gm.AnswersTextList[0].text);
                if (q == 1 || q == 4) Assert.Equal(new Vector3(q == 1 ? 28 : 0, -14, 0), gm.AnswersTextList[0].transform.localPosition);   // on the second line, after "She " or wrapped
                Assert.Equal(q + 1 + "/5", gm.MyScore.GetComponent<Text>().text);
                Engine.Run(1.8f);
                // Each right answer lifts the door 1.246 and lowers the floor mask 0.5833333 below
                // -5, so after five the door stands at 6.23 and the mask at about -7.917.
                Assert.Equal(1.246f * (q + 1), gm.Door.transform.localPosition.y, 3);
                Assert.Equal(-5f - 0.5833333f * (q + 1), gm.FloorLightMask.transform.localPosition.y, 3);
                if (q < 4) PointerHost.Click(gm.Continue_btn);
            }
            // 4.5 s after the fifth, Kagkela_L[0] has moved to x -7, the first panel hides and the
            // complete panel shows; Restart_Pyramid, a frame later, returns these, the door and
            // the mask to their starting places.
            Engine.Run(4.5f);
            Assert.Equal(-7f, gm.Kagkela_L[0].transform.localPosition.x, 3);
            Assert.False(gm.QuestionPanel[0].activeSelf);
            Assert.True(gm.CompleteContainer.activeSelf);

            gm.Restart_Pyramid();
            Engine.Frame();
            Assert.Equal(0f, gm.Kagkela_L[0].transform.localPosition.x);
            Assert.Equal(0f, gm.Door.transform.localPosition.y);
            Assert.Equal(-5f, gm.FloorLightMask.transform.localPosition.y);
            Assert.True(gm.QuestionPanel[0].activeSelf);
            Assert.False(gm.CompleteContainer.activeSelf);
        }

        [Fact]
        public void PyramidOpensTheDoorAsFarAsTheSavedScore()
        {
            // A saved score of 2 opens the door as if two answers were given, 2 × 1.246 = 2.492,
            // and moves the mask to -5 - 2 × 0.5833333. A saved 5 shows the complete panel at once
            // with the first chip hidden. Engine.Reset clears the first pyramid before the second
            // is built.
            var gm = Pyramid(2);
            Assert.Equal(2.492f, gm.Door.transform.localPosition.y, 3);
            Assert.Equal(-5f - 2 * 0.5833333f, gm.FloorLightMask.transform.localPosition.y, 3);
            Assert.False(gm.CompleteContainer.activeSelf);
            Engine.Reset();
            gm = Pyramid(5);
            Assert.True(gm.CompleteContainer.activeSelf);
            Assert.False(gm.Answer_btns[0].activeSelf);
        }
    }
}
