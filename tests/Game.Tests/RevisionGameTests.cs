/*
 * Drives the revision mini-games inside the test engine. Each test builds a scene from bare
 * GameObjects, wires the components' fields by hand, activates the root, then advances time with
 * Engine.Frame or with Engine.Run for game seconds. Scenes that carry SceneData with a lesson and
 * scene id let the tests check that an intro plays only on a lesson's first visit. Instruction
 * sets a lesson through SaveLoadManager and reads back the text a FixInfo component writes.
 * Dispose clears that lesson id afterwards.
 */
using System.Reflection;
using lib;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The other revision games' start and input, lesson instructions and scene helpers.</summary>
    public class RevisionGameTests : EngineTest
    {
        /// <summary>
        /// Instruction leaves SaveLoadManager.Instance.lessonID set to the last lesson it used.
        /// Clearing it before the base teardown keeps later tests from starting in that lesson.
        /// </summary>
        public override void Dispose()
        {
            SaveLoadManager.Instance.lessonID = null;
            base.Dispose();
        }

        /// <summary>
        /// Returns a root that holds only a SceneData with saving enabled. Callers add the game
        /// objects under it and activate the root only once everything is wired.
        /// </summary>
        static GameObject Scene(string lesson, string scene)
        {
            var root = Make("Scene");
            var sd = Make("SceneData", root.transform).AddComponent<SceneData>();
            sd.lessonID = lesson; sd.sceneID = scene; sd.enableSave = true;
            return root;
        }

        /// <summary>
        /// Unity's Destroy takes effect at the end of the frame, so one frame runs before
        /// returning. That way the closed scene's objects are gone before the next scene is built.
        /// </summary>
        static void Close(GameObject root)
        {
            Object.Destroy(root);
            Engine.Frame();
        }

        /// <summary>
        /// Opens the air hockey scene for a lesson and runs one frame. By then StartAirManager has
        /// chosen between the idle intro and the main game, ready for the caller's checks.
        /// </summary>
        static StartAirManager OpenAir(string lesson)
        {
            var root = Scene(lesson, "AirHockey");
            var start = Make("Start", root.transform).AddComponent<StartAirManager>();
            start.IdleGame = Make("Idle", root.transform);
            start.MainGame = Make("Main", root.transform);
            start.Canvas_MainGame = Make("Canvas", root.transform);
            start.airHockeyManager = Make("Manager", root.transform).AddComponent<AirHockeyManager>();
            root.SetActive(true);
            Engine.Frame();
            return start;
        }

        [Fact]
        public void AirHockeyHoldsTheIntroOnTheFirstPlayOfALessonOnly()
        {
            // On the first visit to L5 the idle intro shows and the main game stays hidden.
            // Running 2.1 s is enough for the intro to hand over to the main game, its canvas and
            // a started manager.
            var air = OpenAir("L5");
            Assert.True(air.IdleGame.activeSelf);
            Assert.False(air.MainGame.activeSelf);
            Engine.Run(2.1f);
            Assert.True(air.MainGame.activeSelf && air.Canvas_MainGame.activeSelf && !air.IdleGame.activeSelf);
            Assert.True(air.airHockeyManager.gameStarted);
            Close(air.transform.root.gameObject);

            // A second visit to L5 in the same test skips the intro: the main game is active and
            // started after the first frame.
            air = OpenAir("L5");
            Assert.True(air.MainGame.activeSelf);
            Assert.True(air.airHockeyManager.gameStarted);
            Close(air.transform.root.gameObject);

            // A different lesson counts as a first visit again, so L6 keeps the main game hidden
            // behind the intro.
            air = OpenAir("L6");
            Assert.False(air.MainGame.activeSelf);
        }

        [Fact]
        public void ClawAndWhackStartTheirIntroAndSkipItOnLaterPlays()
        {
            // Play 0 is each game's first visit in L7 and play 1 is a repeat. The logo and start
            // UI checks therefore expect the intro only when play is 0, and both paths must end in
            // the same gameplay state.
            for (int play = 0; play < 2; play++)
            {
                var root = Scene("L7", "Claw");
                var claw = Make("Claw", root.transform).AddComponent<ClawNaviGation>();
                var start = claw.startClawManager = Make("Start", root.transform).AddComponent<StartClawManager>();
                start.MyIdleCam = Make("Idle", root.transform); start.MyGameOverCam = Make("Over", root.transform);
                start.MyGameUI = Make("UI", root.transform); start.MyLogo = Make("Logo", root.transform);
                start.clawNaviGation = claw;
                root.SetActive(true);
                Engine.Frame();
                Assert.Equal(play == 0, start.MyLogo.activeSelf);
                // Claw needs just over two seconds to swap its logo for the game UI and the idle
                // camera. On the repeat visit that state is simply already there.
                Engine.Run(2.1f);
                Assert.True(start.MyGameUI.activeSelf && start.MyIdleCam.activeSelf && !start.MyLogo.activeSelf);
                Close(root);

                root = Scene("L7", "Whack");
                var spawner = Make("Spawner", root.transform).AddComponent<SpawnerWhack>();
                var whack = spawner.startManagerWhack = Make("Start", root.transform).AddComponent<StartManagerWhack>();
                whack.Vcam_GameOver = Make("Over", root.transform); whack.Vcam_GamePlay = Make("Play", root.transform);
                whack.StartGameUI = Make("StartUI", root.transform); whack.MainGameUI = Make("MainUI", root.transform);
                whack.spawnerWhack = spawner;
                root.SetActive(true);
                // A half time scale is set before the first frame, and the check that follows
                // requires the whack start to put Time.timeScale back to 1.
                Time.timeScale = 0.5f;
                Engine.Frame();
                Assert.Equal(1f, Time.timeScale);
                Assert.Equal(play == 0, whack.StartGameUI.activeSelf);
                // Whack's intro is shorter than claw's: 1.1 s is enough for its main UI and
                // gameplay camera to take over from the start UI.
                Engine.Run(1.1f);
                Assert.True(whack.MainGameUI.activeSelf && whack.Vcam_GamePlay.activeSelf && !whack.StartGameUI.activeSelf);
                Close(root);
            }
            // None of the four scene openings may log an engine error.
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void HeldArrowsMoveTheCatAndAHeldHammerHits()
        {
            // Worked numbers: the cat starts at x 0 and the held right arrow moves it about 3
            // units a second, so after 0.5 s it is at 1.5. Another second would carry it to 4.5,
            // but the right limit at x 2 stops it between 1.9 and 2.
            var root = Make("Scene");
            var cat = Make("Cat", root.transform).AddComponent<CatController>();
            cat.leftLimit = Make("L", root.transform).transform; cat.leftLimit.position = new Vector3(-2, 0, 0);
            cat.rightLimit = Make("R", root.transform).transform; cat.rightLimit.position = new Vector3(2, 0, 0);
            var arrow = Make("Right", root.transform).AddComponent<MoveByMouseCat>();
            arrow.catController = cat; arrow.moveDirection = 1;
            var hammer = Make("Hammer", root.transform, typeof(Animator)).AddComponent<Hammer>();
            hammer.anim = hammer.GetComponent<Animator>();
            var press = Make("HammerButton", root.transform).AddComponent<HitByMouseWhack>();
            press.hammer = hammer;
            root.SetActive(true);

            PointerHost.Down(arrow.gameObject);
            Engine.Run(0.5f);
            Assert.Equal(1.5f, cat.transform.position.x, 1);
            Engine.Run(1f);
            Assert.InRange(cat.transform.position.x, 1.9f, 2f);
            // After release the direction is flipped to -1, yet the cat must not move in the next
            // half second. Motion happens only while the arrow is held.
            PointerHost.Up(arrow.gameObject);
            arrow.moveDirection = -1;
            float x = cat.transform.position.x;
            Engine.Run(0.5f);
            Assert.Equal(x, cat.transform.position.x);

            // The hammer's Animator bool "hit" follows the pointer: it is set one frame after the
            // press and cleared one frame after the release.
            PointerHost.Down(press.gameObject);
            Engine.Frame();
            Assert.True(hammer.anim.GetBool("hit"));
            PointerHost.Up(press.gameObject);
            Engine.Frame();
            Assert.False(hammer.anim.GetBool("hit"));
        }

        /// <summary>
        /// Resets the engine, sets the lesson, and runs a component of type T over a text that
        /// starts as "scene". It returns that text after one frame. T's text field is private, so
        /// it is set through reflection; a type without that field makes GetField return null and
        /// SetValue throw.
        /// </summary>
        static string Instruction<T>(string lesson) where T : MonoBehaviour
        {
            Engine.Reset();
            SaveLoadManager.Instance.lessonID = lesson;
            var root = Make("Scene");
            var text = Make("Text", root.transform).AddComponent<TextMeshProUGUI>();
            text.text = "scene";
            var fix = Make("Fix", root.transform).AddComponent<T>();
            typeof(T).GetField("text", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(fix, text);
            root.SetActive(true);
            Engine.Frame();
            return text.text;
        }

        [Fact]
        public void ListedLessonsGetTheirInstructionAndOthersKeepTheScenes()
        {
            // Each type rewrites the text only for the lessons it lists. Any other lesson, such as
            // L7 for the basket or L3 for the kitty, leaves "scene" unchanged.
            const string Choose = "Look, read and choose.";
            Assert.Equal(Choose, Instruction<FixInfoBasket>("L13"));
            Assert.Equal(Choose, Instruction<FixInfoCastle>("L7"));
            Assert.Equal("Read and find\nthe letter.", Instruction<FixInfoKitty>("L34"));
            Assert.Equal(Choose, Instruction<FixInfoPlane>("L22"));
            Assert.Equal(Choose, Instruction<FixInfoSoccer>("L31"));
            Assert.Equal("scene", Instruction<FixInfoBasket>("L7"));
            Assert.Equal("scene", Instruction<FixInfoKitty>("L3"));
            Assert.Equal("scene", Instruction<FixInfoPlane>("L2"));
        }

        [Fact]
        public void SceneHelpersDestroyDragFollowAndFadeTheShadow()
        {
            var root = Make("Scene");
            // Tagging the camera MainCamera gives the scene a main camera for the drag's screen
            // and world positions.
            Make("Camera", root.transform, typeof(Camera)).tag = "MainCamera";
            var destroyer = Make("Destroyer", root.transform, typeof(Destroyer));
            var bulletWall = Make("Wall", root.transform, typeof(BulletDestroyer));
            var drag = Make("Drag", root.transform, typeof(DragTarget));
            drag.transform.position = new Vector3(1, 1, 5);
            var target = Make("Target", root.transform);
            var follower = Make("Follower", root.transform).AddComponent<Follow>();
            follower.target = target.transform;
            var element = Make("Element", root.transform, typeof(RectTransform));
            element.GetComponent<RectTransform>().sizeDelta = new Vector2(50, 100);
            var shadow = Make("Shadow", root.transform, typeof(Image)).AddComponent<ShadowFollow>();
            typeof(ShadowFollow).GetField("objectToFollow", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(shadow, element.transform);
            root.SetActive(true);
            Engine.Frame();

            var box = Make("Box", root.transform, typeof(BoxCollider));
            var bullet = Make("Bullet", root.transform, typeof(BoxCollider));
            bullet.tag = "Bullet";
            // BulletDestroyer removes only the collider tagged Bullet, so the plain box survives
            // it; Destroyer then removes the box whatever its tag. Each result is read after a
            // frame because Destroy is deferred, and a destroyed object converts to false.
            bulletWall.SendMessage("OnTriggerEnter", box.GetComponent<Collider>());
            bulletWall.SendMessage("OnTriggerEnter", bullet.GetComponent<Collider>());
            Engine.Frame();
            Assert.True(box);
            Assert.False(bullet);
            destroyer.SendMessage("OnTriggerEnter", box.GetComponent<Collider>());
            Engine.Frame();
            Assert.False(box);

            // Worked numbers for the drag: the object sits at (1,1,5) and is pressed at pixel
            // (1068,648). The mouse then moves by (+108,-108) pixels, and the object moves by
            // (+1,-1) to (2,0,5), so the grab offset and depth 5 are both kept.
            Input.SetMousePosition(new Vector3(960 + 108, 540 + 108, 0));
            drag.SendMessage("OnMouseDown");
            Input.SetMousePosition(new Vector3(960 + 216, 540, 0));
            drag.SendMessage("OnMouseDrag");
            Assert.Equal(new Vector3(2, 0, 5), drag.transform.position);

            // Running 2.1 s is enough for the follower to land exactly on the target's new
            // position.
            target.transform.position = new Vector3(4, 0, 0);
            Engine.Run(2.1f);
            Assert.Equal(new Vector3(4, 0, 0), follower.transform.position);

            // The shadow takes the element's x of 30 after one frame and shows at half opacity.
            element.transform.position = new Vector3(30, 150, 0);
            Engine.Frame();
            Assert.Equal(30, shadow.transform.position.x);
            Assert.Equal(0.5f, shadow.GetComponent<Image>().color.a, 2);
        }
    }
}
