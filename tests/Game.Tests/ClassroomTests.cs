/*
 * Builds each classroom activity as a small scene of plain GameObjects under Root, drives it with
 * simulated pointer input through PointerHost, and checks where pieces end up and the score in the
 * SceneData's activityData. Every scene builder calls Scene first, adds the activity's objects and
 * controller, then calls Start; tests act only after that. Restart broadcasts a RestartEvent, and
 * the asserts expect pieces, labels, colours and score to go back at once. Leave followed by a
 * second call of the same builder stands in for reloading the scene, so several tests check that
 * saved progress is rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using lib;
using Single = lib.Single;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The lib classroom activities (issue 6), each built as its scene holds it and driven through the pointer.</summary>
    public class ClassroomTests : EngineTest
    {
        /// <summary>
        /// Top object of the scene under test; most objects are parented under it, so destroying it
        /// in Leave tears down the activity. The Assets holders are made without a parent and are
        /// not under it.
        /// </summary>
        private GameObject Root;
        /// <summary>
        /// The SceneData component on Root; tests read score and isChecked from its activityData.
        /// </summary>
        private SceneData SD;

        /// <summary>
        /// Replaces Root and SD with a fresh scene root for lesson L1, the given scene ID and
        /// saving on. total is the activity's total score: 2 for two slots, jars, panels or words.
        /// References from an earlier call go stale once Leave has run.
        /// </summary>
        private void Scene(string sceneID, int total)
        {
            Root = Make("Scene");
            SD = Make("SceneData", Root.transform, typeof(SceneData)).GetComponent<SceneData>();
            SD.lessonID = "L1";
            SD.sceneID = sceneID;
            SD.enableSave = true;
            SD.activityData.totalScore = total;
        }

        /// <summary>
        /// RectTransform always comes first, then the given components, so UI("Slot", parent,
        /// typeof(CanvasGroup)) gives RectTransform and CanvasGroup.
        /// </summary>
        private static GameObject UI(string name, Transform parent, params System.Type[] components) =>
            Make(name, parent, new System.Type[] { typeof(RectTransform) }.Concat(components).ToArray());

        private static TextMeshProUGUI Label(GameObject go, string text)
        {
            // The label is a child named Text. Text() later finds it with GetComponentInChildren,
            // so it has to be the first TextMeshProUGUI under the object.
            var t = UI("Text", go.transform, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
            t.text = text;
            return t;
        }

        /// <summary>
        /// GetComponentInChildren checks the object itself before its children. With no label at
        /// all, reading .text throws.
        /// </summary>
        private static string Text(GameObject go) => go.GetComponentInChildren<TextMeshProUGUI>().text;

        private void Start()
        {
            // Activating Root and running one frame lets the activity components run their startup
            // before any pointer input arrives.
            Root.SetActive(true);
            Engine.Frame();
        }

        /// <summary>Leaves the scene (saves run in OnDestroy) and starts afresh, as the next load does.</summary>
        private void Leave()
        {
            // Unity defers Destroy to the end of the frame, so the frame has to run before
            // Engine.Reset for the scene to be gone first.
            UnityEngine.Object.Destroy(Root);
            Engine.Frame();
            Engine.Reset();
        }

        /// <summary>
        /// The asserts that follow Restart calls show the activity restoring itself while the event
        /// is dispatched, without a frame having to run.
        /// </summary>
        private static void Restart() => EventManager.Instance.Dispatch(new RestartEvent());

        // ---------------- drag and drop ----------------

        (DragDrop dd, GameObject start, GameObject[] tiles, GameObject[] slots) DragDropScene(bool catInSlot = false, bool reloaded = false)
        {
            // Two slots give a total of 2. The third tile, cat with pair 3, has no matching slot,
            // so every drop of it is wrong.
            Scene("DD", 2);
            var canvas = UI("Canvas", Root.transform);
            var start = UI("Start", canvas.transform);
            // Each pair is a label and the PairId it shares with its Drop. For example, apple has
            // pair 1 and goes to Slot1.
            var words = new[] { ("apple", 1), ("boy", 2), ("cat", 3) };
            // A reloaded scene may wake its objects in another order; its hierarchy is the same.
            var tiles = (reloaded ? words.Skip(1).Append(words[0]) : words).Select(p =>
            {
                // Each tile gets a CanvasGroup and a Drag, and lies under Start.
                var t = UI(p.Item1, start.transform, typeof(CanvasGroup), typeof(Drag));
                t.GetComponent<Drag>().PairId = p.Item2;
                Label(t, p.Item1);
                return t;
            }).OrderBy(t => t.GetComponent<Drag>().PairId).ToArray();
            // On a reload, apple is created last. Moving it to the front restores the sibling
            // order apple, boy, cat, while the creation order stays boy, cat, apple.
            if (reloaded) tiles[0].transform.SetAsFirstSibling();
            var slots = new[] { 1, 2 }.Select(i =>
            {
                // Only Slot1 capitalizes, so apple reads "Apple" once it is placed there.
                var s = UI("Slot" + i, canvas.transform, typeof(CanvasGroup), typeof(lib.Drop));
                s.GetComponent<lib.Drop>().PairId = i;
                s.GetComponent<lib.Drop>().capitalize = i == 1;
                return s;
            }).ToArray();
            // With catInSlot, cat begins inside Slot2, which is not its pair.
            if (catInSlot) tiles[2].transform.SetParent(slots[1].transform, false);
            // The DragDrop controller is added after the tiles and slots it collects.
            var dd = Make("DragDrop", Root.transform, typeof(DragDrop)).GetComponent<DragDrop>();
            Start();
            return (dd, start, tiles, slots);
        }

        [Fact]
        public void DragDropLocksRightTilesReturnsWrongOnesRestartsAndRestores()
        {
            var (dd, start, tiles, slots) = DragDropScene();
            // All three Drag tiles are listed, including cat, which has no slot.
            Assert.Equal(3, dd.dragsList.Count);

            // The drop lands on the matching slot with zero offset. The tile moves into the slot,
            // is capitalized, the slot stops blocking raycasts so it takes no second tile, and the
            // score becomes 1.
            PointerHost.Drag(tiles[0], slots[0], Vector2.zero);
            Assert.Same(slots[0].transform, tiles[0].transform.parent);
            Assert.Equal("Apple", Text(tiles[0]));
            Assert.False(slots[0].GetComponent<CanvasGroup>().blocksRaycasts);
            Assert.Equal(1, SD.activityData.score);

            // The sibling index is recorded so the test can show that a wrong drop puts cat back
            // at its old place among the Start tiles, not at the end.
            int at = tiles[2].transform.GetSiblingIndex();
            PointerHost.Drag(tiles[2], slots[1], Vector2.zero);
            Assert.Same(start.transform, tiles[2].transform.parent);
            Assert.Equal(at, tiles[2].transform.GetSiblingIndex());
            Assert.Equal(0, slots[1].transform.childCount);
            Assert.Equal(1, SD.activityData.score);

            // The frame after Restart lets the restored layout settle before the children of Start
            // are counted.
            Restart();
            Engine.Frame();
            Assert.All(tiles, t => Assert.Same(start.transform, t.transform.parent));
            Assert.Equal(3, start.transform.childCount);   // the placeholder is gone
            Assert.Equal("apple", Text(tiles[0]));
            Assert.Equal(0, SD.activityData.score);

            // Boy is placed correctly and then the scene is left. The rebuild uses another
            // creation order, so the restore has to find boy by pair rather than by creation
            // order.
            PointerHost.Drag(tiles[1], slots[1], Vector2.zero);
            Leave();
            (dd, start, tiles, slots) = DragDropScene(reloaded: true);
            Assert.Same(slots[1].transform, tiles[1].transform.parent);
            Assert.Equal(ActivityObjectState.Correct, tiles[1].GetComponent<Drag>().state);
            Assert.Equal(1, SD.activityData.score);
        }

        [Fact]
        public void ATileThatBeginsInADropGoesBackThereWhenNotTaken()
        {
            // Cat begins in Slot2. Dropping it on nothing must send it back to Slot2, not to
            // Start, and leave it draggable (blocksRaycasts true).
            var (dd, start, tiles, slots) = DragDropScene(catInSlot: true);
            PointerHost.Drag(tiles[2], null, Vector2.zero);
            Engine.Frame();
            Assert.Same(slots[1].transform, tiles[2].transform.parent);
            Assert.True(tiles[2].GetComponent<CanvasGroup>().blocksRaycasts);
            // Slot1 is pair 1 and cat is pair 3, so this drop is refused and cat goes back to
            // Slot2 again.
            PointerHost.Drag(tiles[2], slots[0], Vector2.zero);   // the wrong drop
            Engine.Frame();
            Assert.Same(slots[1].transform, tiles[2].transform.parent);
        }
    
        // ---------------- categories ----------------

        static GameObject CatTile(Transform parent, string text, int pair, string changed = null)
        {
            // A category tile: an Image whose colour Restart resets, a CanvasGroup, and a DragCat
            // with its jar's pair ID. changed, if given, is the text shown once the tile is in the
            // right jar, for example dog becomes dogs.
            var t = UI(text, parent, typeof(Image), typeof(CanvasGroup), typeof(DragCat));
            t.GetComponent<DragCat>().PairId = pair;
            t.GetComponent<DragCat>().changed = changed;
            Label(t, text);
            return t;
        }

        [Fact]
        public void CategoryKeepsRightTilesInTheirJarAndRestartGivesBackLabels()
        {
            // Two jars give a total of 2. Dog belongs to jar 1, rose to jar 2.
            Scene("Cat", 2);
            var canvas = UI("Canvas", Root.transform);
            var start = UI("Start", canvas.transform);
            var dog = CatTile(start.transform, "dog", 1, "dogs");
            var rose = CatTile(start.transform, "rose", 2);
            var jars = new[] { 1, 2 }.Select(i =>
            {
                var j = UI("Jar" + i, canvas.transform, typeof(Image), typeof(CanvasGroup), typeof(CatPanel));
                j.GetComponent<CatPanel>().PairId = i;
                return j;
            }).ToArray();
            Make("Category", Root.transform, typeof(Category));
            Start();

            // Rose in jar 1 is wrong, so it returns to Start and stays draggable.
            PointerHost.Drag(rose, jars[0], Vector2.zero);
            Assert.Same(start.transform, rose.transform.parent);
            Assert.True(rose.GetComponent<CanvasGroup>().blocksRaycasts);

            // Dog is right for jar 1. It stays there, its label turns into its changed text, and
            // the score becomes 1.
            PointerHost.Drag(dog, jars[0], Vector2.zero);
            Assert.Same(jars[0].transform, dog.transform.parent);
            Assert.Equal("dogs", Text(dog));
            Assert.Equal(1, SD.activityData.score);

            // The colour is set by hand so the test can check that Restart brings it back to
            // white.
            dog.GetComponent<Image>().color = Color.green;
            Restart();
            Assert.Same(start.transform, dog.transform.parent);
            Assert.Equal("dog", Text(dog));
            Assert.Equal(Color.white, dog.GetComponent<Image>().color);
            Assert.Equal(0, SD.activityData.score);
        }

        [Fact]
        public void ACategoryTileThatBeginsInAJarGoesBackThereWhenNotTaken()
        {
            // A total of 1. Only jar 2 gets a PairId; jar 1 keeps the default.
            Scene("Cat", 1);
            var canvas = UI("Canvas", Root.transform);
            var jars = new[] { 1, 2 }.Select(i => UI("Jar" + i, canvas.transform, typeof(Image), typeof(CanvasGroup), typeof(CatPanel))).ToArray();
            jars[1].GetComponent<CatPanel>().PairId = 2;
            // Cow has pair 2 but begins in jar 1, the jar that does not match it.
            var cow = CatTile(jars[0].transform, "cow", 2);
            Make("Category", Root.transform, typeof(Category));
            Start();
            // Dropped on nothing, cow must return to jar 1, the jar it began in, and be draggable
            // again.
            PointerHost.Drag(cow, null, Vector2.zero);
            Engine.Frame();
            Assert.Same(jars[0].transform, cow.transform.parent);
            Assert.True(cow.GetComponent<CanvasGroup>().blocksRaycasts);
            PointerHost.Drag(cow, jars[0], Vector2.zero);   // the wrong jar
            Engine.Frame();
            Assert.Same(jars[0].transform, cow.transform.parent);
        }

        [Fact]
        public void WitchPotTakesTheRightWordWithEffectsAndTurnsTheCatIntoTheGirl()
        {
            // A single correct word, so the total is 1.
            Scene("Witch", 1);
            var canvas = UI("Canvas", Root.transform);
            var start = UI("Start", canvas.transform);
            var frog = CatTile(start.transform, "frog", 1);
            var bat = CatTile(start.transform, "bat", 2);
            var pot = UI("Pot", canvas.transform, typeof(CanvasGroup), typeof(CatPanelWitch)).GetComponent<CatPanelWitch>();
            pot.PairId = 1;
            // Tiles are dropped on the zone, not on the pot, and layoutPanel ties the zone to the
            // pot. The asserts below expect the pot's effects and parenting after a zone drop.
            var zone = UI("PotZone", canvas.transform, typeof(DropWitch)).GetComponent<DropWitch>();
            zone.layoutPanel = pot.gameObject;
            pot.dropArea = UI("DropArea", zone.transform);
            pot.correctSlotExplosion = UI("Explosion", canvas.transform);
            pot.correctClouds = UI("Clouds", canvas.transform);
            var witch = Make("Witch", Root.transform, typeof(CategoryWitch)).GetComponent<CategoryWitch>();
            witch.cat = UI("Cat", canvas.transform);
            witch.girl = UI("Girl", canvas.transform);
            witch.girl.SetActive(false);
            Start();

            // Bat is pair 2 and the pot pair 1, so bat goes back to Start.
            PointerHost.Drag(bat, zone.gameObject, Vector2.zero);
            Assert.Same(start.transform, bat.transform.parent);

            // The right word sets off the explosion at once and parks the frog in the pot's
            // dropArea, under the zone.
            PointerHost.Drag(frog, zone.gameObject, Vector2.zero);
            Assert.True(pot.correctSlotExplosion.activeSelf);
            Assert.Same(pot.dropArea.transform, frog.transform.parent);
            // Just over a second later, the frog has moved under the pot at full alpha with its
            // image hidden. The explosion gives way to the clouds, the score is 1, and the girl
            // replaces the cat.
            Engine.Run(1.05f);
            Assert.Same(pot.transform, frog.transform.parent);
            Assert.Equal(1f, frog.GetComponent<CanvasGroup>().alpha);
            Assert.False(frog.GetComponent<Image>().enabled);
            Assert.True(pot.correctClouds.activeSelf);
            Assert.False(pot.correctSlotExplosion.activeSelf);
            Assert.Equal(1, SD.activityData.score);
            Assert.True(witch.girl.activeSelf);
            Assert.False(witch.cat.activeSelf);
            // The clouds go away after a further 0.6 seconds.
            Engine.Run(0.6f);
            Assert.False(pot.correctClouds.activeSelf);

            // Restart must bring the frog back to Start with its image showing, and put the cat
            // back in place of the girl.
            Restart();
            Assert.Same(start.transform, frog.transform.parent);
            Assert.True(frog.GetComponent<Image>().enabled);
            Assert.True(witch.cat.activeSelf);
            Assert.False(witch.girl.activeSelf);

            // Half a second into the second drop, the fade into the pot is still running when
            // Restart comes.
            PointerHost.Drag(frog, zone.gameObject, Vector2.zero);
            Engine.Run(0.5f);
            Restart();   // a second restart while the frog fades into the pot
            Assert.Same(start.transform, frog.transform.parent);
            // Alpha back at 1 shows the unfinished fade did not leave the frog half transparent.
            Assert.Equal(1f, frog.GetComponent<CanvasGroup>().alpha);
        }

        [Fact]
        public void PipesFillAndThePlantGrowsWhenTheDragDropIsCompleteAndOpenFilled()
        {
            // Builds a one-tile drag-drop with five pipe images, vana and plant Animators, a
            // hidden water particle and a Pipes_link. It is called a second time after Leave to
            // check the filled state is restored.
            GameManager_DD Pipes()
            {
                Scene("Pipes", 1);
                var canvas = UI("Canvas", Root.transform);
                var start = UI("Start", canvas.transform);
                var tile = UI("key", start.transform, typeof(CanvasGroup), typeof(Drag));
                tile.GetComponent<Drag>().PairId = 1;
                Label(tile, "key");
                var slot = UI("Slot", canvas.transform, typeof(CanvasGroup), typeof(lib.Drop));
                slot.GetComponent<lib.Drop>().PairId = 1;
                var gm = Make("GameManager_DD", Root.transform, typeof(GameManager_DD)).GetComponent<GameManager_DD>();
                gm.FillWater = Enumerable.Range(0, 5).Select(i => UI("Pipe" + i, canvas.transform, typeof(Image)).GetComponent<Image>()).ToArray();
                // Fills start at 0 so the test can show the pipes being filled.
                foreach (var f in gm.FillWater) f.fillAmount = 0;
                gm.Vana = Make("Vana", canvas.transform, typeof(Animator));
                gm.Plant = Make("Plant", canvas.transform, typeof(Animator));
                gm.WaterParticle = Make("Water", canvas.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
                gm.WaterParticle.gameObject.SetActive(false);
                Make("Pipes_link", Root.transform, typeof(Pipes_link));
                Start();
                return gm;
            }

            var gm = Pipes();
            Assert.Equal(0, gm.FillWater[4].fillAmount);
            // start and slot are local functions declared at the end that look the objects up by
            // name. GameObject.Find only returns active objects.
            PointerHost.Drag(start(), slot(), Vector2.zero);
            // Seven seconds cover filling all five pipes and switching the plant to Plant_anim.
            Engine.Run(7f);
            Assert.All(gm.FillWater, f => Assert.Equal(1, f.fillAmount));
            Assert.Equal("Plant_anim", gm.Plant.GetComponent<Animator>().CurrentState);
            Assert.True(gm.WaterParticle.gameObject.activeSelf);

            Leave();
            gm = Pipes();
            // After the reload, the pipes are already full and the water is on, with no time run.
            Assert.All(gm.FillWater, f => Assert.Equal(1, f.fillAmount));
            Assert.True(gm.WaterParticle.gameObject.activeSelf);

            // Restart must empty the pipes, hide the water and put the plant back to Plant_idle.
            Restart();
            Assert.All(gm.FillWater, f => Assert.Equal(0, f.fillAmount));
            Assert.False(gm.WaterParticle.gameObject.activeSelf);
            Assert.Equal("Plant_idle", gm.Plant.GetComponent<Animator>().CurrentState);

            GameObject start() => GameObject.Find("key");
            GameObject slot() => GameObject.Find("Slot");
        }
    
        // ---------------- matching ----------------

        (Match match, GameObject board, GameObject content, GameObject[] cards) MatchScene()
        {
            // Two pairs give a total of 2. The Pair prefab sits under Assets, outside Root.
            Scene("Match", 2);
            var assets = Make("Assets");
            var pairPrefab = UI("Pair", assets.transform, typeof(Image), typeof(Pair));
            var board = UI("Board", Root.transform);
            // Each card is (label, pairId, primary). One and ena form pair 1, two and dio pair 2,
            // and the first card of each pair is the primary one.
            var cards = new[] { ("one", 1, true), ("ena", 1, false), ("two", 2, true), ("dio", 2, false) }.Select((c, i) =>
            {
                var card = UI(c.Item1, board.transform, typeof(Single));
                // The cards start at x = 0, 100, 200 and 300.
                card.transform.localPosition = new Vector3(100 * i, 0, 0);
                card.GetComponent<Single>().pairId = c.Item2;
                card.GetComponent<Single>().primary = c.Item3;
                Label(card, c.Item1);
                // Label adds the Text child first, so Cover is child 1, which the tests turn.
                UI("Cover", card.transform, typeof(Image), typeof(CanvasGroup));
                return card;
            }).ToArray();
            var container = UI("PairContainer", board.transform, typeof(PairContainer));
            // Cards fly into Content, which sits under PairContainer > Viewport.
            var content = UI("Content", UI("Viewport", container.transform).transform);
            var match = Make("Match", Root.transform, typeof(Match)).GetComponent<Match>();
            match.ActivityObjects.AddRange(cards);
            match.prefabPair = pairPrefab;
            match.pairContainer = content;
            match.correctColor = new Color32(0, 200, 0, 255);
            Start();
            Engine.Run(1.1f);   // the cards move in
            return (match, board, content, cards);
        }

        [Fact]
        public void MatchFormsPairsThatFlyIntoTheContainerAndAreRebuiltFromTheSave()
        {
            // Hiding and showing the container's panel must leave Content at scale 0.7.
            var (match, board, content, cards) = MatchScene();
            content.transform.parent.parent.gameObject.SetActive(false);   // its panel hidden and shown
            content.transform.parent.parent.gameObject.SetActive(true);
            Assert.Equal(0.7f, content.transform.localScale.x, 3);
            var cover = cards[3].transform.GetChild(1);   // a tilted card turns on hover and smoothly back on exit
            cards[3].GetComponent<Single>().rotateEffect = true;
            cover.eulerAngles = new Vector3(10, 0, 0);
            // After 0.4 seconds of hover, the cover has turned to y = 90 and kept its x tilt of
            // 10.
            PointerHost.Enter(cards[3]);
            Engine.Run(0.4f);
            Assert.Equal(10f, cover.eulerAngles.x, 1);
            Assert.Equal(90f, cover.eulerAngles.y, 1);
            // 0.05 seconds after the pointer leaves, y is somewhere between 10 and 80, so it turns
            // back smoothly rather than jumping.
            PointerHost.Exit(cards[3]);
            Engine.Run(0.05f);
            Assert.InRange(cover.eulerAngles.y, 10f, 80f);
            Engine.Run(0.4f);
            // Both lists are sorted by x, so each card's startPosition must match where it
            // actually sits after moving in.
            var starts = cards.Select(c => c.GetComponent<Single>().startPosition).OrderBy(v => v.x);
            Assert.Equal(cards.Select(c => c.transform.localPosition).OrderBy(v => v.x), starts);

            // One and two are both primary, so clicking two after one is refused.
            PointerHost.Click(cards[0]);
            var at = cards[2].transform.localPosition;
            PointerHost.Click(cards[2]);                  // a second primary card shakes
            Engine.Frame();
            Assert.NotEqual(at, cards[2].transform.localPosition);
            Assert.Same(board.transform, cards[2].transform.parent);
            // Ena completes pair 1. Both cards go under one new Pair object, which then flies into
            // Content.
            PointerHost.Click(cards[1]);
            var pair = cards[0].transform.parent.gameObject;
            Assert.Same(pair.transform, cards[1].transform.parent);
            Engine.Run(1.1f);
            Assert.Same(content.transform, pair.transform.parent);
            // The pair is marked correct, takes correctColor, and the score becomes 1.
            Assert.True(pair.GetComponent<Pair>().IsCorrect);
            Assert.Equal(match.correctColor, (Color32)pair.GetComponent<Image>().color);
            Assert.Equal(1, SD.activityData.score);
            PointerHost.Click(pair);                     // a matched pair stays
            Assert.Same(content.transform, pair.transform.parent);

            // Two is opened and then clicked again.
            cards[2].GetComponent<Single>().rotateEffect = true;
            PointerHost.Click(cards[2]);
            PointerHost.Click(cards[2]);                  // clicking the open card again takes it out
            Assert.Same(board.transform, cards[2].transform.parent);
            Assert.Equal(0f, cards[2].transform.GetChild(1).eulerAngles.y);   // and turns it face up

            // Restart must bring every card back to the board and the score to 0. The 1.1-second
            // run lets them move back.
            Engine.Run(1f);
            Restart();
            Engine.Run(1.1f);
            Assert.All(cards, c => Assert.Same(board.transform, c.transform.parent));
            Assert.Equal(0, SD.activityData.score);

            // Dio then two form pair 2, with the non-primary card clicked first, before the scene
            // is left.
            PointerHost.Click(cards[3]);
            PointerHost.Click(cards[2]);
            Engine.Run(1.1f);
            Leave();
            (match, board, content, cards) = MatchScene();
            // The rebuild must put two and dio together in a pair inside Content, leave one on the
            // board, and restore a score of 1.
            Assert.Same(content.transform, cards[2].transform.parent.parent);
            Assert.Same(cards[2].transform.parent, cards[3].transform.parent);
            Assert.Same(board.transform, cards[0].transform.parent);
            Assert.Equal(1, SD.activityData.score);
        }
    
        // ---------------- multiple choice ----------------

        private SwitchPanel Switcher()
        {
            // A knob prefab: Knob > Button (Image, Button, empty label). The tests reach its
            // buttons as navPanel.GetChild(i).GetChild(0).
            var assets = Make("Assets");
            var knob = UI("Knob", assets.transform);
            Label(UI("Button", knob.transform, typeof(Image), typeof(Button)), "");
            var sp = Make("SwitchPanel", Root.transform, typeof(SwitchPanel)).GetComponent<SwitchPanel>();
            sp.navPanel = UI("Nav", Root.transform);
            sp.knob = knob;
            // A fresh Sprite, so tests can tell by reference whether a knob shows the correct
            // sprite.
            sp.knobCorrect = new Sprite();
            return sp;
        }

        (MChoice mc, SwitchPanel sp, GameObject[] panels) MChoiceScene()
        {
            // Two question panels give a total of 2.
            Scene("MC", 2);
            var sp = Switcher();
            var panels = new[] { "q1", "q2" }.Select(q =>
            {
                var panel = UI(q, Root.transform, typeof(CanvasGroup), typeof(McPanel));
                // Each panel has three answers at y = 0, 50 and 100. Only answer 0 is true.
                for (int i = 0; i < 3; i++)
                {
                    var a = UI(q + "a" + i, panel.transform, typeof(Answer));
                    a.GetComponent<Answer>().IsTrue = i == 0;
                    a.transform.localPosition = new Vector3(0, 50 * i, 0);
                }
                return panel;
            }).ToArray();
            // The ShakeEffect is added to onRestartEffects, so Restart shakes the answers.
            var mc = Make("MChoice", Root.transform, typeof(MChoice), typeof(ShakeEffect)).GetComponent<MChoice>();
            mc.ActivityObjects.AddRange(panels);
            mc.onRestartEffects.Add(mc.GetComponent<ShakeEffect>());
            Start();
            return (mc, sp, panels);
        }

        [Fact]
        public void MultipleChoiceLocksTheTrueAnswersPanelColoursItsKnobAndRestoresIt()
        {
            var (mc, sp, panels) = MChoiceScene();
            // Only the first panel shows at the start.
            Assert.True(panels[0].activeSelf);
            Assert.False(panels[1].activeSelf);
            // The y values are sorted, so the answers may be reordered but must keep their three
            // positions.
            Assert.Equal(new[] { 0f, 50f, 100f }, panels[0].transform.Cast<Transform>().Select(a => a.localPosition.y).OrderBy(y => y));

            // Answer 2 is wrong. iTween.Count(target) prunes destroyed tweens and counts those
            // left on that answer, so exactly one tween, the shake, must be running.
            PointerHost.Click(panels[0].transform.GetChild(2).gameObject);
            Assert.Equal(1, iTween.Count(panels[0].transform.GetChild(2).gameObject));   // the wrong answer shakes
            Assert.Equal(0, SD.activityData.score);

            // The true answer marks the panel Correct, stops it taking input, and raises the score
            // to 1.
            PointerHost.Click(panels[0].transform.GetChild(0).gameObject);
            Assert.Equal(ActivityObjectState.Correct, panels[0].GetComponent<McPanel>().state);
            Assert.False(panels[0].GetComponent<CanvasGroup>().blocksRaycasts);
            Assert.Equal(1, SD.activityData.score);
            // CheckEvent sets isChecked and gives knob 0 the correct sprite.
            EventManager.Instance.Dispatch(new CheckEvent());
            Assert.True(SD.activityData.isChecked);
            var knobs = sp.navPanel.transform;
            Assert.Same(sp.knobCorrect, knobs.GetChild(0).GetComponentInChildren<Image>().sprite);

            // Clicking knob 1's button switches the panels over.
            PointerHost.Click(knobs.GetChild(1).GetChild(0).gameObject);
            Assert.True(panels[1].activeSelf);
            Assert.False(panels[0].activeSelf);

            // Restart must unlock panel 0, reset the score, show panel 0 again, and take the
            // correct sprite off its knob.
            Restart();
            Assert.Equal(ActivityObjectState.Normal, panels[0].GetComponent<McPanel>().state);
            Assert.True(panels[0].GetComponent<CanvasGroup>().blocksRaycasts);
            Assert.Equal(0, SD.activityData.score);
            Assert.True(panels[0].activeSelf);
            Assert.NotSame(sp.knobCorrect, knobs.GetChild(0).GetComponentInChildren<Image>().sprite);
            Engine.Run(1f);   // the answers shake in place while the panel scales in
            Assert.Equal(new[] { 0f, 50f, 100f }, panels[0].transform.Cast<Transform>().Select(a => a.localPosition.y).OrderBy(y => y));

            // Q2 is answered right before leaving. The rebuild must restore its Correct state, the
            // pressed answer, the knob sprite and a score of 1.
            PointerHost.Click(knobs.GetChild(1).GetChild(0).gameObject);
            PointerHost.Click(panels[1].transform.GetChild(0).gameObject);
            Leave();
            (mc, sp, panels) = MChoiceScene();
            Assert.Equal(ActivityObjectState.Correct, panels[1].GetComponent<McPanel>().state);
            Assert.True(panels[1].transform.GetChild(0).GetComponent<Answer>().IsPressed);
            Assert.Same(sp.knobCorrect, sp.navPanel.transform.GetChild(1).GetComponentInChildren<Image>().sprite);
            Assert.Equal(1, SD.activityData.score);
        }
    
        // ---------------- word search ----------------

        static void Set(object o, string field, object value) =>
            o.GetType().GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(o, value);

        /// <summary>
        /// Every cell shares these two sprites, so Back() can be compared by reference. Each cell
        /// gets its own selected sprite.
        /// </summary>
        readonly Sprite normal = new Sprite(), correct = new Sprite();

        (WordSearch ws, GameObject block, GameObject[] cells, GameObject[] words) WordSearchScene()
        {
            // Two words give a total of 2.
            Scene("WS", 2);
            var grid = UI("Grid", Root.transform, typeof(LetterGrid));
            grid.GetComponent<LetterGrid>().gridSize = new Vector2(3, 3);
            //  column x = i / 3, row y = i % 3:  CAT down cells 0,1,2;  TOE down cells 2,5,8 (sharing the T)
            var letters = new[] { "C", "A", "T", "", "", "O", "", "", "E" };
            var cells = letters.Select((l, i) =>
            {
                var cell = UI("Cell" + i, grid.transform, typeof(Image), typeof(LetterPress));
                var lp = cell.GetComponent<LetterPress>();
                // Set writes private fields by reflection. GetField gives null for a misspelled
                // name, so Set would then throw.
                Set(lp, "letterImage", UI("Back", cell.transform, typeof(Image)).GetComponent<Image>());
                Set(lp, "letterText", Label(cell, l));
                lp.normalSprite = normal;
                lp.selectedSprite = new Sprite();
                lp.correctSprite = correct;
                return cell;
            }).ToArray();
            // Presses start on the BlockGrid, which is tied to the grid's RectTransform.
            var block = UI("BlockGrid", Root.transform, typeof(CanvasGroup), typeof(BlockGrid));
            Set(block.GetComponent<BlockGrid>(), "letterGrid", grid.GetComponent<RectTransform>());
            var list = UI("Words", Root.transform);
            // Each word entry holds its answer in WordText.correct and starts with an empty label
            // that shows the word once found.
            var words = new[] { "CAT", "TOE" }.Select(w =>
            {
                var word = UI(w, list.transform, typeof(Image), typeof(WordText));
                word.GetComponent<WordText>().correct = w;
                Label(word, "");
                return word;
            }).ToArray();
            var ws = Make("WordSearch", Root.transform, typeof(WordSearch)).GetComponent<WordSearch>();
            ws.LetterList.AddRange(cells);
            ws.ActivityObjects.AddRange(words);
            Start();
            return (ws, block, cells, words);
        }

        /// <summary>
        /// A press on the block, an entry into each cell in turn, then a release on the last one,
        /// as a finger dragged across the letters does. path must not be empty.
        /// </summary>
        static void Select(GameObject block, params GameObject[] path)
        {
            PointerHost.Down(block);
            foreach (var cell in path) PointerHost.Enter(cell);
            PointerHost.Up(path[path.Length - 1]);
        }

        /// <summary>
        /// The sprite on the cell's Back image shows whether it is normal or correct.
        /// </summary>
        static Sprite Back(GameObject cell) => cell.transform.Find("Back").GetComponent<Image>().sprite;

        [Fact]
        public void WordSearchFindsWordsAlongALineAndRestoresFoundOnes()
        {
            var (ws, block, cells, words) = WordSearchScene();
            // The three blank cells are filled too, so every cell shows exactly one letter.
            Assert.All(cells, c => Assert.Equal(1, Text(c).Length));
            // The first word is selected at the start.
            Assert.Equal(ws.selectedWordColor, (Color32)words[0].GetComponent<Image>().color);

            // Clicking TOE selects it and deselects CAT.
            PointerHost.Click(words[1]);
            Assert.Equal(ws.selectedWordColor, (Color32)words[1].GetComponent<Image>().color);
            Assert.Equal(ws.normalWordColor, (Color32)words[0].GetComponent<Image>().color);

            Select(block, cells[5], cells[4]);          // a wrong pair of letters clears
            Assert.Equal("", Text(words[1]));
            Assert.Empty(words[1].GetComponent<WordText>().currentWord);

            // Cells 2, 5 and 8 are column x = 0, 1, 2 on row y = 2, giving T, O, E. TOE is found,
            // its entry is disabled, the score becomes 1, and the selection moves back to CAT.
            Select(block, cells[2], cells[5], cells[8]);
            Assert.Equal("TOE", Text(words[1]));
            Assert.False(words[1].GetComponent<WordText>().enabled);
            Assert.Equal(1, SD.activityData.score);
            Assert.Equal(ws.selectedWordColor, (Color32)words[0].GetComponent<Image>().color);
            // One second later, the shared O has the correct sprite.
            Engine.Run(1f);
            Assert.Same(correct, Back(cells[5]));

            Select(block, cells[5]);                    // a tap on one letter keeps the found word's colours
            Assert.True(cells[5].GetComponent<LetterPress>().colored);
            Assert.Same(correct, Back(cells[5]));

            // The rebuild must restore TOE's label, its disabled entry and its correct letters,
            // while leaving C unmarked.
            Leave();
            (ws, block, cells, words) = WordSearchScene();
            Assert.False(words[1].GetComponent<WordText>().enabled);
            Assert.Equal("TOE", Text(words[1]));
            Assert.Same(correct, Back(cells[8]));
            Assert.Same(normal, Back(cells[0]));
            // C, A, T down column 0 then finds the second word, for a score of 2.
            Select(block, cells[0], cells[1], cells[2]);
            Assert.Equal(2, SD.activityData.score);
            Assert.False(words[0].GetComponent<WordText>().enabled);
        }
    
        // ---------------- hangman ----------------

        [Fact]
        public void HangmanRevealsTheSelectedLetterOneTileAtATimeAndScoresSolvedPanels()
        {
            // Two word panels give a total of 2.
            Scene("Hang", 2);
            var sp = Switcher();
            var assets = Make("Assets");
            var letter = UI("Letter", assets.transform, typeof(Image), typeof(HangLetter));
            letter.GetComponent<HangLetter>().letterText = Label(letter, "");
            var star = UI("Star", assets.transform, typeof(HangStar));
            star.GetComponent<HangStar>().starText = Label(star, "");
            // The panel prefab holds a Stars row with three slots and a Letters row. Its private
            // prefab and parent fields are set by reflection.
            var panel = UI("Panel", assets.transform, typeof(HangPanel));
            var starPanel = UI("Stars", panel.transform);
            for (int i = 0; i < 3; i++) UI("Slot" + i, starPanel.transform);
            var hp = panel.GetComponent<HangPanel>();
            Set(hp, "starPrefab", star);
            Set(hp, "letterPrefab", letter);
            Set(hp, "starPanel", starPanel.transform);
            Set(hp, "letterPanel", UI("Letters", panel.transform).transform);
            var person = Make("HangPerson", Root.transform, typeof(HangPerson)).GetComponent<HangPerson>();
            // A fresh save, so the person starts with nothing solved.
            person.Save = new HangPersonSave();
            // The letters lists are the stars offered for each word, in order. Book offers o, o, k
            // and cat offers x, c.
            person.words.Add(new HangWord { word = "book", indexes = new List<int> { 2, 3 }, letters = new List<string> { "o", "o", "k" } });
            person.words.Add(new HangWord { word = "cat", indexes = new List<int> { 1 }, letters = new List<string> { "x", "c" } });
            Set(person, "panelPrefab", panel);
            Set(person, "panelParent", UI("Panels", Root.transform).transform);
            Start();

            var book = person.ActivityObjects[0].GetComponent<HangPanel>();
            HangLetter Slot(HangPanel p, int i) => p.letters[i].GetComponent<HangLetter>();
            // Only the first panel shows. Its letters spell book, slot 0 is solved, and slot 1 is
            // hidden and selected.
            Assert.True(book.gameObject.activeSelf);
            Assert.False(person.ActivityObjects[1].activeSelf);
            Assert.Equal("book", string.Concat(book.letters.Select(l => l.GetComponent<HangLetter>().letterText.text)));
            Assert.False(Slot(book, 1).letterText.enabled);
            Assert.True(Slot(book, 0).isSolved);
            Assert.True(Slot(book, 1).isSelected);
            Assert.Equal("k", book.stars[2].GetComponent<HangStar>().starText.text);

            // Star 2 holds k, which is not the selected slot's letter, so the selection stays.
            PointerHost.Click(book.stars[2]);            // not the selected letter
            Assert.True(Slot(book, 1).isSelected);
            // An o reveals slot 1 and hides its star, and the selection moves on to slot 2.
            PointerHost.Click(book.stars[0]);
            Assert.True(Slot(book, 1).letterText.enabled);
            Assert.False(book.stars[0].activeSelf);
            Assert.False(Slot(book, 2).isSolved);        // one tile reveals one letter
            Assert.True(Slot(book, 2).isSelected);
            // The second o completes book. The panel is Correct, the score is 1, and knob 0 shows
            // the correct sprite.
            PointerHost.Click(book.stars[1]);
            Assert.Equal(ActivityObjectState.Correct, book.state);
            Assert.Equal(1, SD.activityData.score);
            Assert.Same(sp.knobCorrect, sp.navPanel.transform.GetChild(0).GetComponentInChildren<Image>().sprite);

            PointerHost.Click(sp.navPanel.transform.GetChild(1).GetChild(0).gameObject);
            var cat = person.ActivityObjects[1].GetComponent<HangPanel>();
            Assert.True(Slot(cat, 0).isSelected);
            // In cat, star 1 holds c, which solves the selected slot 0 and raises the score to 2.
            PointerHost.Click(cat.stars[1]);
            Assert.Equal(ActivityObjectState.Correct, cat.state);
            Assert.Equal(2, SD.activityData.score);
        }
    }
}
