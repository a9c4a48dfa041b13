/*
 * Builds a duck shooting scene by hand and plays it through whole rounds, checking lives, scores,
 * bonus targets, the save file and restarts. Open wires every field DuckTheScript reads, under one
 * root that stays inactive until the end, so the components wake together on one frame as in a
 * loaded scene. Each test then moves time on with Engine.Run or Engine.Frame and sends collisions
 * through Hit. It looks items up by name with Item and reads the asked word through Word. The save
 * test calls Open twice in one test, so the second scene reads what the first wrote to the test's
 * data folder.
 */
using System.Collections.Generic;
using System.Linq;
using lib;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The duck shooting scene: items on moving targets, lives, bonus targets, saves and restarts.</summary>
    public class DuckGameTests : EngineTest
    {
        /// <summary>
        /// Item names; their order gives the indices saved in foundedObjectsID, cat being 0.
        /// </summary>
        static readonly string[] Words = { "cat", "dog", "egg" };
        GameObject root;
        DuckTheScript duck;
        SceneData sd;

        static GameObject Panel(string name, Transform parent, float width)
        {
            var go = Make(name, parent, typeof(RectTransform), typeof(HorizontalLayoutGroup));
            go.GetComponent<RectTransform>().sizeDelta = new Vector2(width, 50);
            return go;
        }

        /// <summary>
        /// A found-item slot whose Founded text and image point at its own children; the tests read
        /// the first slot's text to see which word was found.
        /// </summary>
        static GameObject Slot(string name, Transform parent)
        {
            var go = Make(name, parent, typeof(RectTransform));
            go.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
            var f = go.AddComponent<Founded>();
            f.text = Make("Text", go.transform).AddComponent<Text>();
            f.image = Make("Image", go.transform).AddComponent<Image>();
            return go;
        }

        /// <summary>
        /// Builds a bonus target with a hidden 100-point health slider and an explosion child. Its
        /// fields are set by reflection, so T needs public fields named countEnergy, MyHealthSlider
        /// and MyExplose; GetField returns null for a missing one and SetValue then throws.
        /// </summary>
        static T Bonus<T>(string name, Transform parent) where T : Component
        {
            var go = Make(name, parent);
            var slider = Make("Health", go.transform);
            slider.AddComponent<Slider>().maxValue = 100;
            slider.SetActive(false);
            var b = go.AddComponent<T>();
            typeof(T).GetField("countEnergy").SetValue(b, 100);
            typeof(T).GetField("MyHealthSlider").SetValue(b, slider);
            typeof(T).GetField("MyExplose").SetValue(b, Make("Explosion", go.transform, typeof(ParticleSystem)));
            return b;
        }

        /// <summary>
        /// Prefabs live under a second root that is never activated, so the item and slot templates
        /// never run their own code.
        /// </summary>
        void Open()
        {
            var prefabs = Make("Prefabs");
            var data = ScriptableObject.CreateInstance<UIAnd3DLoader>();
            data.MyItemNames = Words;
            // One prefab per word in MyItemNames order, each with its own new Material whose
            // mainTexture the first test reads back.
            data.MyItem3D = Words.Select(w => Make(w, prefabs.transform, typeof(MeshRenderer))).ToArray();
            foreach (var m in data.MyItem3D) m.GetComponent<MeshRenderer>().material = new Material();
            data.MyItemUI = Words.Select(w => Sprite.Create(null, new Rect(0, 0, 1, 1), Vector2.zero)).ToArray();

            root = Make("Scene");
            sd = Make("SceneData", root.transform).AddComponent<SceneData>();
            // enableSave is on; the save test relies on it to find its state again after
            // reopening.
            sd.lessonID = "L2"; sd.sceneID = "Duck"; sd.enableSave = true;
            var audioGo = Make("Audio", root.transform);
            var audio = audioGo.AddComponent<AudioManager_ShootDown>();
            audio.Audio_SFX = audioGo.AddComponent<AudioSource>(); audio.Audio_Enviroment = audioGo.AddComponent<AudioSource>();
            Make("Random", root.transform, typeof(RandomDuck));
            Make("Gun", root.transform, typeof(GunScript)).GetComponent<GunScript>().AimPoint = root.transform;
            Make("Projectile", root.transform, typeof(Projectille));

            var start = Make("StartManager", root.transform).AddComponent<StartManager>();
            start.Vcam_Idle = Make("VcamIdle", root.transform); start.Vcam_GamePlay = Make("VcamPlay", root.transform);
            start.Duck3D = Make("Duck3D", root.transform); start.UI_GamePlay = Make("UIPlay", root.transform);
            start.WordTextContainer = Make("WordBox", root.transform);
            // These start hidden; the tests let 2.1 s of run time pass before they expect aiming
            // and a saved gamePlayState.
            foreach (var g in new[] { start.Vcam_GamePlay, start.Duck3D, start.UI_GamePlay, start.WordTextContainer }) g.SetActive(false);

            duck = Make("Duck", root.transform).AddComponent<DuckTheScript>();
            duck.startManager = start;
            duck.Data = data;
            duck.Vcam_Idle = start.Vcam_Idle; duck.Vcam_GamePlay = start.Vcam_GamePlay;
            duck.Vcam_GameOver = Make("VcamOver", root.transform);
            duck.DuckGameScene = start.Duck3D;
            duck.Canvas_GameStart = Make("CanvasStart", root.transform);
            duck.Canvas_GamePlay = start.UI_GamePlay;
            duck.Canvas_GameOver = Make("CanvasOver", root.transform);
            duck.ItemContainer = Enumerable.Range(0, 5).Select(i => Make("Container" + i, root.transform)).ToArray();
            duck.SpawnPos = Make("Spawn", root.transform);
            duck.EndPos = Make("End", root.transform);
            // EndPos lies 20 units along x from SpawnPos at the origin; four seconds in, the first
            // container has left SpawnPos.
            duck.EndPos.transform.position = new Vector3(20, 0, 0);
            var targets = new List<GameObject>();
            // Four targets for three words, so one target carries no item. Each has a 150-point
            // Health slider and a hidden XxX child that a wrong hit switches on.
            for (int i = 0; i < 4; i++)
            {
                var t = Make("Target" + i, root.transform);
                Make("Health", t.transform).AddComponent<Slider>().maxValue = 150;
                Make("XxX", t.transform).SetActive(false);
                targets.Add(t);
            }
            duck.MyList = targets;
            // A separate list holding the same four targets, so changes to MyList leave this one
            // as it was.
            duck.MyListBackup = new List<GameObject>(targets);
            duck.PoolObjects = Make("Pool", root.transform);
            duck.WordText = Make("Word", start.WordTextContainer.transform, typeof(Text));
            duck.UI_HeartCounter = Make("Hearts", root.transform).AddComponent<Text>();
            duck.MyWinParticle = Make("WinFx", root.transform);
            duck.MyScale = Vector3.one;
            duck.CrackTextures = new Texture[] { new Texture2D(1, 1), new Texture2D(1, 1) };
            duck.DefaultTexture = new Texture2D(1, 1);
            duck.foundedObjects = Panel("Found", root.transform, 1000);
            duck.foundedObjectPrefab = Slot("Slot", prefabs.transform);
            duck.foundedFinalObjectPrefab = Slot("FinalSlot", prefabs.transform);
            duck.WinPanel = Make("Win", root.transform);
            Panel("Row", duck.WinPanel.transform, 800);
            duck.LosePanel = Make("Lose", root.transform);
            duck.WinPanel.SetActive(false); duck.LosePanel.SetActive(false);
            duck.ScoreText = Make("Score", root.transform).AddComponent<Text>();
            duck.Trajectory = Make("Trajectory", root.transform);
            duck.rabbit = Bonus<Rabbit>("Rabbit", root.transform).gameObject;
            duck.turtle = Bonus<Turtle>("Turtle", root.transform).gameObject;
            // Three life bottles built as Heart bonuses, making five bonus targets together with
            // the rabbit and turtle.
            duck.lifeBottles = Enumerable.Range(0, 3).Select(i => Bonus<Heart>("Bottle" + i, root.transform).gameObject).ToList();

            root.SetActive(true);
            // One frame lets every component wake and start, which puts the three items on targets
            // before any test looks.
            Engine.Frame();
        }

        string Word => duck.WordText.GetComponent<Text>().text;
        /// <summary>
        /// Single throws when no NameID, or more than one, carries the name.
        /// </summary>
        NameID Item(string name) => Object.FindObjectsOfType<NameID>().Single(n => n.MyItemName == name);

        /// <summary>
        /// SendMessage reaches every component with an OnCollisionEnter, passing a collision with
        /// the object itself; the tests send three for an item and two for a bonus.
        /// </summary>
        static void Hit(Component c, int times = 1)
        {
            for (int i = 0; i < times; i++) c.gameObject.SendMessage("OnCollisionEnter", new Collision(c.gameObject));
        }

        [Fact]
        public void ItemsRideTheTargetsAndTheNamedOneScoresWhileOthersCostLives()
        {
            Open();
            Assert.Equal(3, Object.FindObjectsOfType<NameID>().Length);
            Assert.All(Object.FindObjectsOfType<NameID>(), n => Assert.StartsWith("Target", n.transform.parent.name));
            Engine.Run(2.1f);
            Assert.True(GunScript.MyVars.CanAim);
            Assert.True(duck.Save.gamePlayState);
            Assert.Equal("cat", Word);
            Engine.Run(2f);
            Assert.NotEqual(duck.SpawnPos.transform.position, duck.ItemContainer[0].transform.position);

            // Dog while cat is asked is a wrong hit: lives go from 3 to 2 and XxX shows at once,
            // but the crack texture only after the next frame.
            var dog = Item("dog");
            Hit(dog);
            Assert.Equal(2, duck.DuckLives);
            Assert.Equal("2", duck.UI_HeartCounter.text);
            Assert.True(dog.XxX.activeSelf);
            Engine.Frame();
            Texture Look(NameID n) => n.GetComponent<MeshRenderer>().material.mainTexture;
            Assert.Same(duck.CrackTextures[0], Look(dog));

            // Three hits on the asked item score it: 1 of 3, cat in the first slot, index 0 saved
            // and dog asked next; a frame later the dog's crack is back to the default texture.
            Hit(Item("cat"), 3);
            Assert.Equal("1 / 3", duck.ScoreText.text);
            Assert.Equal("cat", duck.foundedObjects.transform.GetChild(0).GetComponent<Founded>().text.text);
            Assert.Equal(new[] { 0 }, duck.Save.foundedObjectsID);
            Assert.Equal("dog", Word);
            Engine.Frame();
            Assert.Same(duck.DefaultTexture, Look(dog));

            // Finding the last two words wins, completing the activity with score 3.
            Hit(Item("dog"), 3);
            Hit(Item("egg"), 3);
            Assert.True(duck.WinPanel.activeSelf);
            Assert.True(sd.activityData.isCompleted);
            Assert.Equal(3, sd.activityData.score);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void BottlesGiveALifeTheTurtleSlowsTimeTheTargetChangesTheWord()
        {
            Open();
            Engine.Run(2.1f);
            // Hitting each bottle twice leaves 4 lives and saves ID 3; the turtle then saves 5 and
            // halves timeScale, which is back to 1 after 5.1 s, and the rabbit saves 4.
            foreach (var bottle in duck.lifeBottles) Hit(bottle.transform, 2);
            Assert.Equal(4, duck.DuckLives);
            Assert.Contains(3, duck.Save.foundedObjectsID);

            Hit(duck.turtle.transform, 2);
            Assert.Equal(0.5f, Time.timeScale);
            Assert.Contains(5, duck.Save.foundedObjectsID);
            Engine.Run(5.1f);
            Assert.Equal(1f, Time.timeScale);

            Hit(duck.rabbit.transform, 2);
            Assert.Contains(4, duck.Save.foundedObjectsID);

            // A hit on a TargetScript changes the asked word to dog and sets RandomIndex to 1,
            // dog's index in Words.
            var target = Make("Target", root.transform, typeof(Animator)).AddComponent<TargetScript>();
            Hit(target);
            Assert.Equal("dog", Word);
            Assert.Equal(1, Projectille.MyVars.RandomIndex);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void FoundItemsLivesAndFirstPlayAreSavedAndRestored()
        {
            Open();
            Engine.Run(2.1f);
            // Find cat, lose a life on egg and take the rabbit, then remove the scene with a frame
            // so Open can build it again.
            Hit(Item("cat"), 3);
            Hit(Item("egg"));
            Hit(duck.rabbit.transform, 2);
            Object.Destroy(root);
            Engine.Frame();

            // This Open reads the save from the same data folder: two lives, rabbit hidden, only
            // dog and egg left with two items placed, and cat already in the found row.
            Open();
            Assert.Equal(2, duck.DuckLives);
            Assert.Equal("2", duck.UI_HeartCounter.text);
            Assert.False(duck.rabbit.activeSelf);
            Assert.Equal(new[] { "dog", "egg" }, duck.MyWordsList);
            Assert.Equal(2, Object.FindObjectsOfType<NameID>().Length);
            Assert.Equal("cat", duck.foundedObjects.transform.GetChild(0).GetComponent<Founded>().text.text);
            // One frame is enough here for aiming and the next word, where a fresh start needed
            // 2.1 s.
            Engine.Frame();
            Assert.True(GunScript.MyVars.CanAim);
            Assert.Equal("dog", Word);
        }

        [Fact]
        public void LosingShowsTheLoseScreenAndRestartsGiveThreeLivesOrANewRound()
        {
            Open();
            Engine.Run(2.1f);
            // Three hits on dog, the wrong item, lose the game.
            Hit(Item("dog"), 3);
            Assert.True(duck.LosePanel.activeSelf);
            Assert.True(duck.GameOvers);

            // After a loss RestartAll brings back three lives and the trajectory within 1.1 s.
            duck.RestartAll();
            Engine.Run(1.1f);
            Assert.False(duck.LosePanel.activeSelf);
            Assert.Equal("3", duck.UI_HeartCounter.text);
            Assert.True(duck.Trajectory.activeSelf);

            foreach (var w in Words) Hit(Item(w), 3);
            Assert.True(duck.WinPanel.activeSelf);
            // After a win RestartAll starts a new round: score 0 / 3, an empty saved list, three
            // items placed, every target's rotation reset and cat asked first.
            duck.RestartAll();
            Engine.Run(2.1f);
            Assert.False(duck.WinPanel.activeSelf);
            Assert.Equal("0 / 3", duck.ScoreText.text);
            Assert.Empty(duck.Save.foundedObjectsID);
            Assert.Equal(3, Object.FindObjectsOfType<NameID>().Length);
            Assert.All(duck.MyList, t => Assert.Equal(Quaternion.identity, t.transform.rotation));
            Assert.Equal("cat", Word);
            Assert.Empty(Engine.Errors);
        }
        [Fact]
        public void TheRegionAimsTheCubeFollowsThePointerAndClicksFireBalls()
        {
            Open();
            // Open builds no camera, so one tagged MainCamera is added for the pointer steps.
            Make("Camera", root.transform, typeof(Camera)).tag = "MainCamera";
            // The ball template sits under its own inactive root; a click clones it as
            // Sphere(Clone).
            var ball = Make("Sphere", Make("Balls").transform, typeof(SphereCollider), typeof(Rigidbody), typeof(DestroyerScript));
            var gun = Projectille.MyVars;
            gun.Balls = new[] { ball }; gun.ShootPoint = root.transform; gun.ShootForce = 10;
            gun.cursorTexture = new Texture2D(8, 8);
            var region = Make("Region", root.transform).AddComponent<MouseRegion>();
            var cube = Make("Cube", root.transform).AddComponent<MouseFollowCube>();

            PointerHost.Enter(region.gameObject);
            Assert.True(GunScript.MyVars.CanAim);
            Assert.Same(gun.cursorTexture, Cursor.CurrentTexture);
            // 108 pixels right of 960,540 puts the following cube at x 1, to two decimals, after a
            // frame.
            Input.SetMousePosition(new Vector3(960 + 108, 540, 0));
            Engine.Frame();
            Assert.Equal(1, cube.transform.position.x, 2);

            // A press held for one frame fires one clone moving at 0,0,10, ShootForce along z.
            Input.SetMouseButton(0, true);
            Engine.Frame();
            Input.SetMouseButton(0, false);
            var shot = GameObject.Find("Sphere(Clone)");
            Assert.Equal(new Vector3(0, 0, 10), shot.GetComponent<Rigidbody>().velocity);
            // The shell with ImpactForce 1 changes the shot's velocity. The shot's own collision
            // then disables its collider, and 2.1 s later it is destroyed, so Unity's bool check
            // reads false.
            var shell = Make("Shell", root.transform).AddComponent<KouvaScript>();
            shell.ImpactForce = 1;
            shot.transform.position = new Vector3(0, 0, 5);
            shell.OnCollisionEnter(new Collision(shot));
            Assert.NotEqual(new Vector3(0, 0, 10), shot.GetComponent<Rigidbody>().velocity);
            shot.SendMessage("OnCollisionEnter", new Collision(shell.gameObject));
            Assert.False(shot.GetComponent<SphereCollider>().enabled);
            Engine.Run(2.1f);
            Assert.False(shot);

            PointerHost.Exit(region.gameObject);
            Assert.False(GunScript.MyVars.CanAim);
            Assert.Null(Cursor.CurrentTexture);

            // Hovering a DuckItem pauses the duck animator and leaving restores speed 1; a click
            // blocks aiming and plays Gun_shoot, and aiming returns within 0.6 s.
            var item = Make("Item", root.transform).AddComponent<DuckItem>();
            item.DuckGun = Make("DuckGun", root.transform, typeof(Animator));
            item.DuckAnimator = Make("DuckAnim", root.transform, typeof(Animator));
            item.OnMouseEnter();
            Assert.Equal(0, item.DuckAnimator.GetComponent<Animator>().speed);
            item.OnMouseExit();
            Assert.Equal(1, item.DuckAnimator.GetComponent<Animator>().speed);
            item.OnMouseDown();
            Assert.False(GunScript.MyVars.CanAim);
            Assert.Equal("Gun_shoot", item.DuckGun.GetComponent<Animator>().CurrentState);
            Engine.Run(0.6f);
            Assert.True(GunScript.MyVars.CanAim);
            Assert.Empty(Engine.Errors);
        }
    }
}
