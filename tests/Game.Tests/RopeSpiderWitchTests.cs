/*
 * Covers the frog rope, spider and witch games, plus a way back to the first scene shared by the
 * game managers. Each test assembles its scene from empty objects, prefabs kept under a "Prefabs"
 * root, and sprites created on the fly. It then plays the game: mouse state goes through Input,
 * pointer events through PointerHost, and collider or mouse callbacks are sent directly with
 * SendMessage. Timing is checked by running game seconds with Engine.Run and reading the state
 * that tweens and coroutines leave behind. The last two tests tween two values through a custom
 * DOTween plugin and make every listed manager's RestartOle load build index 0.
 */
using System.Linq;
using DG.Tweening;
using lib;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.MiniGameTests;

namespace Game.Tests
{
    /// <summary>The frog rope, spider and witch games, the DOTween custom plugin and the games' way back to the menu.</summary>
    public class RopeSpiderWitchTests : EngineTest
    {
        /// <summary>
        /// Places a MainCamera-tagged camera ten units back on the z axis, facing the z 0 plane
        /// where the games' objects sit. WorldToScreenPoint on it then gives the pixel under each
        /// rope link, rope end or spider.
        /// </summary>
        static Camera Cam(Transform root)
        {
            var cam = Add<Camera>("Camera", root);
            cam.tag = "MainCamera"; cam.transform.position = new Vector3(0, 0, -10);
            return cam;
        }

        [Fact]
        public void FrogRopeCutsDropTheBallIntoBoxesThatFeedOrCrashTheFrog()
        {
            var prefabs = Make("Prefabs").transform;
            var root = Make("Frog").transform;
            var sd = Add<SceneData>("SD", root);
            // Five questions and a total score of 5 produce the "n / 5" score text. Lesson L1 and
            // scene Frog also make up the save key that is read at the end.
            sd.activityData.totalScore = 5; sd.lessonID = "L1"; sd.sceneID = "Frog"; sd.enableSave = true;
            var cam = Cam(root);
            var score = Add<ActivityControls>("Controls", root); score.scoreText = Add<Text>("Score", root);
            var cutter = Add<RopeCutter>("Cutter", root); cutter.enabled = false;
            var mc = Add<MChoiceFrog>("Activity", root);
            // Question q marks answer q % 2 as true, so Q0 is answered with rope 0 and Q1 with
            // rope 1.
            mc.ActivityObjects = Enumerable.Range(0, 5).Select(q =>
            {
                var panel = Add<McPanelFrog>("Q" + q, mc.transform, typeof(RectTransform), typeof(CanvasGroup));
                panel.answersTextList = Enumerable.Range(0, 2).Select(a => Add<Answer>("A" + a, panel.transform)).ToList();
                panel.answersTextList.ForEach(a => Add<TMPro.TextMeshProUGUI>("Text", a.transform));
                panel.answersTextList[q % 2].IsTrue = true;
                return panel.gameObject;
            }).ToList();
            var sw = Add<SwitchPanelFrog>("Switch", root);
            sw.navPanel = Make("Nav", root); sw.knob = Make("Knob", prefabs); sw.knobCorrect = new Sprite();
            Make("Face", sw.knob.transform, typeof(Image), typeof(Button)); Add<TMPro.TextMeshProUGUI>("Number", sw.knob.transform);

            // Each rope prefab carries a link tagged Link_i two units above its origin and a ball
            // tagged Ball. The test then expects one rope copy under each of the two positions, at
            // x -2 and x 2.
            var gm = Add<GameManager_Rope>("Ropes", mc.transform);
            gm.RopesPrefab = new[] { 0, 1 }.Select(i =>
            {
                var rope = Make("Rope" + i, prefabs);
                var link = Make("Link", rope.transform, typeof(SpriteRenderer), typeof(BoxCollider2D));
                link.tag = "Link_" + i; link.transform.localPosition = new Vector3(0, 2, 0);
                Make("Ball", rope.transform, typeof(SpriteRenderer), typeof(CircleCollider2D)).tag = "Ball";
                return rope;
            }).ToArray();
            gm.Position = new[] { -2, 2 }.Select(x => { var p = Make("Pos", gm.transform); p.transform.position = new Vector3(x, 0, 0); return p.transform; }).ToArray();
            gm.Frog = new[] { 0, 1 }.Select(i =>
            {
                var frog = Make("Frog" + i, root, typeof(Animator));
                var body = Make("Body", frog.transform, typeof(CircleCollider2D), typeof(PolygonCollider2D));
                // Each frog's crash marker starts hidden; the wrong-drop check later expects it
                // shown.
                Off(Make("Crash", body.transform));
                return frog;
            }).ToArray();
            gm.Check_img = Off(Make("Check", root, typeof(Image))); gm.Correct_img = new Sprite(); gm.Wrong_img = new Sprite();
            gm.RopeCut = cutter.gameObject; gm.Mask = Make("Mask", root);
            // Only the first of the two scissors starts active.
            gm.Scissor = new[] { Make("Scissor0", root), Off(Make("Scissor1", root)) };
            var boxes = new[] { 0, 1 }.Select(i => Add<CheckAnswer>("Trigger", Make("Box_" + i, mc.transform).transform)).ToArray();
            foreach (var b in boxes) b.RopeCutter = cutter.gameObject;
            var info = Add<InfoButtonFrog>("Info", root); info.GameManagerRope = gm;
            Add<TMPro.TextMeshProUGUI>("Title", Make("Bubble", info.transform).transform);
            root.gameObject.SetActive(true);
            Engine.Frame();

            Assert.False(Cursor.visible);   // the scissor hint of a first visit
            // After just over four seconds the intro is over: the cutter is enabled, the system
            // cursor is back and the mask is hidden.
            Engine.Run(4.1f);
            Assert.True(cutter.enabled && Cursor.visible);
            Assert.False(gm.Mask.activeSelf);

            // The rope shown at position i is the first child of that position object.
            GameObject Rope(int i) => gm.Position[i].GetChild(0).gameObject;
            // Presses the mouse on the link's screen point for a single frame, which must cut the
            // rope. The link is then destroyed, and Unity's overloaded equality reports it as
            // null.
            void Cut(int i)
            {
                var link = Rope(i).transform.Find("Link");
                Input.SetMousePosition(cam.WorldToScreenPoint(link.position));
                Input.SetMouseButton(0, true);
                Engine.Frame();
                Input.SetMouseButton(0, false);
                Assert.True(link == null);
            }
            // Simulates the ball landing by sending OnTriggerEnter2D straight to the box, with the
            // ball's collider as the argument.
            void Fall(int rope, int box) => boxes[box].gameObject.SendMessage("OnTriggerEnter2D", Rope(rope).transform.Find("Ball").GetComponent<Collider2D>());

            // Rope 0 into box 0 is right for Q0: the frog feeds, the cutter object hides, and the
            // score reads 1 / 5. Within 0.3 s the check shows the correct sprite and knob 0 takes
            // the correct sprite.
            Cut(0); Fall(0, 0);
            Assert.True(gm.Frog[0].GetComponent<Animator>().GetBool("feeding"));
            Assert.False(cutter.gameObject.activeSelf);
            Assert.Equal("1 / 5", score.scoreText.text);
            Engine.Run(0.3f);
            Assert.Same(gm.Correct_img, gm.Check_img.GetComponent<Image>().sprite);
            var knobs = sw.navPanel.transform.Cast<Transform>().ToArray();
            Assert.Same(sw.knobCorrect, knobs[0].GetComponentInChildren<Image>().sprite);

            // Clicking knob 1's first child opens Q1 and brings the cutter back.
            PointerHost.Click(knobs[1].GetChild(0).gameObject);
            Engine.Frame();
            Assert.True(mc.ActivityObjects[1].activeSelf);
            Assert.True(cutter.gameObject.activeSelf);
            // Rope 0 is wrong for Q1: frog 0 crashes, its crash marker shows and the score stays
            // at 1 / 5. After 1.3 s the cutter is active again for another try.
            Cut(0); Fall(0, 0);
            Assert.True(gm.Frog[0].GetComponent<Animator>().GetBool("headcrash"));
            Assert.True(gm.Frog[0].transform.GetChild(0).GetChild(0).gameObject.activeSelf);
            Assert.Equal("1 / 5", score.scoreText.text);
            Engine.Run(1.3f);
            Assert.True(cutter.gameObject.activeSelf);

            // The save is read after the scene is destroyed and a frame has run. Under the key
            // "L1Frog" it must mark only Q0 as correct, with Q1's wrong drop counted as not
            // correct.
            Object.Destroy(root.gameObject);
            Engine.Frame();
            var save = new MChoiceSave();
            SaveLoadManager.Instance.Load("L1Frog", save);
            Assert.Equal(new[] { true, false, false, false, false }, save.sentences.Select(s => s.isCorrect));
        }

        [Fact]
        public void SpiderFixesMatchedRopeEndsLowersAndLandsAfterSix()
        {
            var root = Make("Spider").transform;
            var cam = Cam(root);
            var gm = Add<GameManager_Spider>("GM", root);
            gm.SpiderMan = Make("SpiderMan", root, typeof(Animator), typeof(LineRenderer)); gm.Bg = Make("Bg", root);
            gm.MyScore = Make("Score", root, typeof(Text)); gm.GameComplete = Make("Complete", root, typeof(CanvasGroup));
            gm.Hearts = Add<ParticleSystem>("Hearts", root); Off(gm.Hearts.gameObject); gm.line_end = Off(Make("LineEnd", root));
            // Spiders 0 to 2 are type 0 and spiders 3 to 5 are type 1 (i / 3). They are spaced 2
            // units apart from x -5 to 5 at y -3, and the rope ends take the same types in slots
            // above at y 3.
            var spiders = Enumerable.Range(0, 6).Select(i => Add<Drop_Circle>("Mini" + i, root, typeof(CircleCollider2D))).ToArray();
            for (int i = 0; i < 6; i++) { spiders[i].typeOfItem = (Drag_rope.Name)(i / 3); spiders[i].transform.position = new Vector3(2 * i - 5, -3, 0); }
            gm.Mini_Spiders = spiders.Select(s => s.gameObject).ToArray();
            var gd = Add<GenerateDrags>("Drags", root);
            gd.TotalItems = 6; gd.DragsContainer_Pos = Make("Container", root).transform;
            gd.Drag_Pos = Enumerable.Range(0, 6).Select(i => { var p = Make("Pos" + i, root); p.transform.position = new Vector3(2 * i - 5, 3, 0); return p.transform; }).ToArray();
            var ends = Enumerable.Range(0, 6).Select(i => Add<Drag_rope>("End" + i, gd.DragsContainer_Pos, typeof(Rigidbody2D), typeof(CircleCollider2D))).ToArray();
            foreach (var e in ends)
            {
                e.typeOfItem = (Drag_rope.Name)(System.Array.IndexOf(ends, e) / 3);
                e.Label = Make("Label", e.transform, typeof(SpriteRenderer)); e.Check_img = Off(Make("Check", e.transform, typeof(SpriteRenderer)));
                e.Correct = new Sprite(); e.Wrong = new Sprite(); e.endPos = Make("Home", root).transform;
                // The rope ends start inactive; after the start the test expects them named in a
                // fixed order.
                Off(e.gameObject);
            }
            gd.Drag_item = ends.Select(e => e.gameObject).ToArray();
            gd.ItemNames_Text = ends.Select(e => Add<TextMesh>("Name", e.transform)).ToArray();
            root.gameObject.SetActive(true);
            // After 1.6 s the spider man has come down to local y -4.15.
            Engine.Run(1.6f);
            Assert.Equal(-4.15f, gm.SpiderMan.transform.localPosition.y, 3);
            Assert.Equal(new[] { "Triangle", "Circle", "Square", "Zero", "Eleven", "Five" }, gd.ItemNames_Text.Select(t => t.text));

            // Plays one mouse drag from a rope end to a spider. Input holds the mouse state, each
            // callback is sent by hand in press, move and release order, and a frame runs before
            // each step.
            void DragTo(Drag_rope end, Drop_Circle spider)
            {
                Input.SetMousePosition(cam.WorldToScreenPoint(end.transform.position)); Input.SetMouseButton(0, true);
                Engine.Frame(); end.SendMessage("OnMouseDown");
                Input.SetMousePosition(cam.WorldToScreenPoint(spider.transform.position));
                Engine.Frame(); end.SendMessage("OnMouseDrag"); spider.SendMessage("OnMouseOver");
                Input.SetMouseButton(0, false);
                Engine.Frame(); end.SendMessage("OnMouseUp"); spider.SendMessage("OnMouseExit");
            }

            // End 0 is type 0 and spider 5 is type 1, so the drop is wrong and the Wrong sprite
            // shows. Within 1.1 s the end is back at its home position with its collider enabled
            // again.
            DragTo(ends[0], spiders[5]);
            Assert.True(ends[0].Check_img.activeSelf);
            Assert.Same(ends[0].Wrong, ends[0].Check_img.GetComponent<SpriteRenderer>().sprite);
            Engine.Run(1.1f);
            Assert.Equal(ends[0].endPos.position, ends[0].transform.position);   // back home
            Assert.True(ends[0].GetComponent<Collider2D>().enabled);

            // Each right match raises the score to i + 1 out of 6 and snaps the end onto the
            // spider. It also disables the end's collider and colours its label orange for type 0
            // or blue for type 1. All spider colliders stay off during the move and come back
            // after 1.6 s.
            for (int i = 0; i < 6; i++)
            {
                DragTo(ends[i], spiders[i]);
                Assert.Equal(i + 1 + "/6", gm.MyScore.GetComponent<Text>().text);
                Assert.True(Vector3.Distance(spiders[i].transform.position, ends[i].transform.position) < 1e-3f);
                Assert.False(ends[i].GetComponent<Collider2D>().enabled);
                Assert.Equal(i < 3 ? new Color32(255, 115, 0, 255) : new Color32(0, 88, 255, 255), (Color32)ends[i].Label.GetComponent<SpriteRenderer>().color);
                Assert.All(spiders, s => Assert.False(s.GetComponent<Collider2D>().enabled));
                Engine.Run(1.6f);
                // Worked numbers: each match lowers the spider man by 8, so the first puts him at
                // -4.15 - 8 = -12.15 and the fifth at -44.15. The sixth match is left unchecked
                // here because the landing follows it.
                if (i < 5) Assert.Equal(-4.15f - 8 * (i + 1), gm.SpiderMan.transform.localPosition.y, 3);
                Assert.All(spiders, s => Assert.True(s.GetComponent<Collider2D>().enabled));
            }
            // The finish comes in stages: the line end shows at once, the hearts after 2.5 s more,
            // and the complete panel is fully faded in 3.6 s after that.
            Assert.True(gm.line_end.activeSelf);
            Engine.Run(2.5f);
            Assert.True(gm.Hearts.gameObject.activeSelf);
            Engine.Run(3.6f);
            Assert.Equal(1f, gm.GameComplete.GetComponent<CanvasGroup>().alpha, 2);
        }

        [Fact]
        public void WitchSortsItemsIntoGroupsAndTurnsTheCatIntoTheGirl()
        {
            var root = Make("Witch").transform;
            var gm = Add<GameManager_Witch>("GM", root);
            gm.Correct = new Sprite(); gm.Wrong = new Sprite();
            // Each item sits in its own holder, and each holder under a new List object. Item i
            // gets type i % 2 (0,1,0,1,0), keeps its holder as first parent, and has a home
            // position 5 units from the previous one.
            gm.SlotsOfItems = Enumerable.Range(0, 5).Select(i => Make("Holder" + i, Make("List", root).transform)).ToArray();
            gm.Items = gm.SlotsOfItems.Select(h => Make("Item", h.transform, typeof(RectTransform), typeof(Image), typeof(Button), typeof(CanvasGroup), typeof(Drag_Witch))).ToArray();
            gm.ItemNames_Text = gm.Items.Select(i => Add<Text>("Name", i.transform)).ToArray();
            for (int i = 0; i < 5; i++)
            {
                var d = gm.Items[i].GetComponent<Drag_Witch>();
                d.typeOfItem = (Drag_Witch.Name)(i % 2); d.FirstParent = gm.SlotsOfItems[i].transform; d.FirstPosition = new Vector3(5 * i, 0); d.DraggingArea = root;
            }
            // Slot i accepts items of type i. Both slots hold the two group objects that receive
            // the placed items.
            var groups = new[] { Make("Group0", root), Make("Group1", root) };
            var drops = new[] { 0, 1 }.Select(i =>
            {
                var d = Add<Drop_Witch>("Slot" + i, root, typeof(CanvasGroup));
                d.typeOfItem = (Drag_Witch.Name)i; d.theseis_0 = groups[0]; d.theseis_1 = groups[1];
                d.Check_img = Off(Make("Check", d.transform, typeof(Image)));
                d.Correct_Slot = Add<ParticleSystem>("Slot", d.transform); d.Correct_Clouds = Add<ParticleSystem>("Clouds", d.transform);
                Off(d.Correct_Slot.gameObject); Off(d.Correct_Clouds.gameObject);
                return d;
            }).ToArray();
            gm.Slots = drops.Select(d => d.gameObject).ToArray();
            gm.Clouds_Particles = Add<ParticleSystem>("Clouds", root); Off(gm.Clouds_Particles.gameObject);
            gm.CAT = Make("Cat", root); gm.GIRL = Off(Make("Girl", root));
            gm.GameComplete = Make("Complete", root, typeof(CanvasGroup)); gm.GameComplete.GetComponent<CanvasGroup>().alpha = 0;
            root.gameObject.SetActive(true);
            Engine.Frame();
            // After one frame the game has named the five items in this order.
            Assert.Equal(new[] { "Key", "Table", "Chair", "Door", "Car" }, gm.ItemNames_Text.Select(t => t.text));

            // Item 0 is type 0, so slot 1 rejects it and the item turns red. After 1.6 s it is
            // back in its holder and white again.
            PointerHost.Drag(gm.Items[0], gm.Slots[1], Vector2.zero);
            Assert.Equal(Color.red, gm.Items[0].GetComponent<Image>().color);
            Engine.Run(1.6f);
            Assert.Same(gm.SlotsOfItems[0].transform, gm.Items[0].transform.parent);
            Assert.Equal(Color.white, gm.Items[0].GetComponent<Image>().color);

            for (int i = 0; i < 5; i++)
            {
                // A right drop shows the Correct sprite at once and the slot's clouds within 1.1
                // s. About 0.7 s later the item sits in its type's group, with its image off and
                // its group alpha at 1.
                PointerHost.Drag(gm.Items[i], gm.Slots[i % 2], Vector2.zero);
                Assert.Same(gm.Correct, drops[i % 2].Check_img.GetComponent<Image>().sprite);
                Engine.Run(1.1f);
                Assert.True(drops[i % 2].Correct_Clouds.gameObject.activeSelf);
                Assert.Equal(1, gm.Items[i].GetComponent<CanvasGroup>().DOKill());   // one fade out per drop
                Engine.Run(0.7f);
                Assert.Same(groups[i % 2].transform, gm.Items[i].transform.parent);
                Assert.False(gm.Items[i].GetComponent<Image>().enabled);
                Assert.Equal(1f, gm.Items[i].GetComponent<CanvasGroup>().alpha);   // the fade in ends last
            }
            // After the five drops slot 0 is hidden. About 1.5 s later the girl and the clouds
            // replace the cat, and 4.1 s after that the complete panel has faded in.
            Assert.False(gm.Slots[0].activeSelf);
            Engine.Run(1.5f);
            Assert.True(gm.GIRL.activeSelf && gm.Clouds_Particles.gameObject.activeSelf);
            Assert.False(gm.CAT.activeSelf);
            Engine.Run(4.1f);
            Assert.Equal(1f, gm.GameComplete.GetComponent<CanvasGroup>().alpha, 2);
        }

        [Fact]
        public void CustomRangePluginTweensBothValuesOverFourSeconds()
        {
            // Worked numbers: the brain tweens two values from 0 and 10 to 20 and 100 over four
            // seconds, one per line. Both follow the same fraction t, as 20t and 10 + 90t, so the
            // second equals 10 + 4.5 times the first. At two seconds the first is already between
            // 10 and 20.
            var brain = Add<CustomPluginExampleBrain>("Brain", Make("Scene").transform);
            brain.txtCustomRange = Add<Text>("Text", brain.transform);
            brain.transform.parent.gameObject.SetActive(true);
            Engine.Frame();
            Assert.Equal("0\n10", brain.txtCustomRange.text);
            Engine.Run(2f);
            var mid = brain.txtCustomRange.text.Split('\n').Select(float.Parse).ToArray();
            Assert.InRange(mid[0], 10f, 20f);
            Assert.Equal(10 + mid[0] * 4.5f, mid[1], 2);
            Engine.Run(2.1f);
            Assert.Equal("20\n100", brain.txtCustomRange.text);
        }

        [Fact]
        public void RestartOleOfEachGameLoadsTheFirstScene()
        {
            // MainMenu is registered first so that it holds build index 0; Game is the scene each
            // manager starts from.
            SceneManager.HostScenes.AddRange(new[] { "MainMenu", "Game" });
            // The same restart check runs for each of the eight manager types listed.
            foreach (var t in new[] { typeof(GameManager_DD), typeof(Manager_DD), typeof(GameManager_DD_M), typeof(GameManager_Multiple),
                typeof(GameManager_Pyramid), typeof(GameManager_Rope), typeof(GameManager_Spider), typeof(GameManager_Witch) })
            {
                SceneManager.LoadScene("Game");
                Engine.Frame();
                var manager = Make("GM", null, t).GetComponent(t);
                // RestartOle is looked up and called through reflection, so one loop serves every
                // type, and the Restart button's click is what triggers it.
                Wire(new GameObject("Restart"), () => t.GetMethod("RestartOle").Invoke(manager, null));
                PointerHost.Click(GameObject.Find("Restart"));
                // Two frames give the scene load asked for by RestartOle time to finish before the
                // active scene's index is read.
                Engine.Frames(2);
                Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
            }
        }
    }
}
