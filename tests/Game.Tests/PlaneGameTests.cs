/*
 * Tests the plane quiz scene by building it by hand in Open and then driving it through the test
 * host. Frames and timed runs, Input axes and keys, pointer events and direct OnTriggerEnter
 * messages move it along, and the tests assert on UI text, panel states, fuel, weapons and saved
 * progress. Open fills the shared fields root, manager, plane, sd and bulletPrefab, so Open or
 * OpenAtBoss must run before any helper such as Shoot, Labelled or Score. Progress is saved under
 * the key "L22Plane"; tests read it back after destroying root, and OpenAtBoss writes it first so
 * the scene resumes at the boss.
 */
using System.Linq;
using lib;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The plane quiz scene: questions, targets, flight, boss and menu buttons.</summary>
    public class PlaneGameTests : EngineTest
    {
        /// <summary>
        /// Scene root built by Open; tests destroy it and run a frame before loading the saved
        /// progress.
        /// </summary>
        GameObject root;
        PlaneGameManager manager;
        PlaneController plane;
        /// <summary>
        /// Scene data whose activityData score and completion flag the quiz test checks after each
        /// correct hit.
        /// </summary>
        SceneData sd;
        /// <summary>
        /// Player bullet template; Bullet() clones it for every simulated hit, and the rocket
        /// weapon is a clone of it.
        /// </summary>
        GameObject bulletPrefab;

        /// <summary>
        /// Builds a non-looping particle system lasting 0.5 s, used for every explosion, trail,
        /// shield, heal and fire effect the components are given.
        /// </summary>
        static ParticleSystem Fx(Transform parent, string name)
        {
            var ps = Make(name, parent).AddComponent<ParticleSystem>();
            var main = ps.main; main.loop = false; main.duration = 0.5f;
            return ps;
        }

        /// <summary>
        /// Creates a named child at (x, 0, z) carrying a tag, so objects such as the canvas can
        /// later be found by tag, as the boss test does with RootCanvas.
        /// </summary>
        static GameObject Tagged(string name, Transform parent, string tag, float x = 0, float z = 0)
        {
            var go = Make(name, parent);
            go.tag = tag;
            go.transform.position = new Vector3(x, 0, z);
            return go;
        }

        /// <summary>Builds the scene's objects under an inactive root, as the scene holds them, and activates it.</summary>
        void Open(string[] questions, string[] answers, string images = "")
        {
            // Templates sit under their own Prefabs object outside root, and the scene components
            // only hold references to them.
            var prefabs = Make("Prefabs");
            bulletPrefab = Make("Bullet", prefabs.transform, typeof(SphereCollider));
            bulletPrefab.tag = "Bullet";
            var bc = bulletPrefab.AddComponent<BulletController>();
            // A damage of 4 against the boss's maxHealth of 8 means two unshielded hits defeat it,
            // and a fireRate of 4 gives the 4 bullets the flight test expects from one second of
            // holding Jump.
            bc.bulletSpeed = 100; bc.damage = 4; bc.fireRate = 4;
            bc.explosion = Fx(bulletPrefab.transform, "Explosion"); bc.trail = Fx(bulletPrefab.transform, "Trail");
            bc.explosionAudio = bulletPrefab.AddComponent<AudioSource>();
            // The rocket differs from the bullet only by fireRate 1 and an icon sprite; it is
            // index 1 in plane.weapons.
            var rocket = Object.Instantiate(bulletPrefab, prefabs.transform);
            rocket.GetComponent<BulletController>().fireRate = 1;
            rocket.GetComponent<BulletController>().icon = Sprite.Create(null, new Rect(0, 0, 1, 1), Vector2.zero);

            var eb = Make("EnemyBullet", prefabs.transform, typeof(SphereCollider)).AddComponent<EnemyBullet>();
            eb.explosion = Fx(eb.transform, "Explosion"); eb.trail = Fx(eb.transform, "Trail");
            eb.explosionAudio = eb.gameObject.AddComponent<AudioSource>();
            var fuel = Make("Fuel", prefabs.transform, typeof(MeshRenderer)).AddComponent<FuelSpawnable>();
            fuel.movementSpeed = 5; fuel.healFX = Fx(prefabs.transform, "Heal").gameObject; fuel.part = Fx(fuel.transform, "Part");

            var target = Make("Target", prefabs.transform, typeof(BoxCollider)).AddComponent<Target>();
            target.tag = "Target";
            target.healthBar = Make("Health", target.transform).AddComponent<Image>();
            target.fuelSpawn = fuel.gameObject;
            target.body = Make("Body", target.transform);
            target.label = Make("Label", target.transform, typeof(Text));
            target.explosionFx = Fx(target.transform, "Explosion");
            target.explosionFx.gameObject.AddComponent<AudioSource>();
            target.shield = Fx(target.transform, "Shield");
            target.bullet = eb.gameObject;
            target.gunPoint = Make("GunPoint", target.transform);

            var boss = Make("Boss", prefabs.transform, typeof(Rigidbody)).AddComponent<BossController>();
            // The boss test uses a maxHealth of 8 for the two-hit kill, and the patrol test relies
            // on the boss leaving once its timer of 10 runs out.
            boss.movementSpeed = 18; boss.timer = 10; boss.maxHealth = 8;
            boss.healthBar = Make("Health", boss.transform).AddComponent<Image>();
            boss.fireFx = Fx(boss.transform, "Fire"); boss.shield = Fx(boss.transform, "Shield");
            boss.explosionFx = Fx(boss.transform, "Explosion");
            boss.explosionFx.gameObject.AddComponent<AudioSource>();

            // Everything from here goes under root, which is activated only at the end, after
            // every field is assigned.
            root = Make("Scene");
            sd = Make("SceneData", root.transform).AddComponent<SceneData>();
            // The lesson and scene IDs together give the save key "L22Plane" that the tests load
            // and seed.
            sd.lessonID = "L22"; sd.sceneID = "Plane"; sd.enableSave = true;
            var data = Make("Data", root.transform).AddComponent<MultipleChoiceData>();
            // With the default empty images string no question is an image question; the image
            // test passes "0,1". Each question gets its own sprite, in order.
            data.questionsWithImages = images; data.questions = questions; data.answers = answers;
            data.exerciseImages = questions.Select(q => Sprite.Create(null, new Rect(0, 0, 1, 1), Vector2.zero)).ToArray();
            // In this layout "right" is on negative x: the spawn limit R is at -10 and L at 10,
            // and the plane and spawner limits below follow the same sign.
            Tagged("Flee", root.transform, "FleeObject", 0, 100);
            Tagged("LimitR", root.transform, "LimitRSpawn", -10);
            Tagged("LimitL", root.transform, "LimitLSpawn", 10);

            var audioGo = Make("Audio", root.transform);
            var audio = audioGo.AddComponent<AudioManager_Plane>();
            audio.Audio_SFX = audioGo.AddComponent<AudioSource>(); audio.Audio_Enviroment = audioGo.AddComponent<AudioSource>();
            audio.Audio_Ui = audioGo.AddComponent<AudioSource>(); audio.Audio_Movement = audioGo.AddComponent<AudioSource>();
            audio.Audio_Alarm = audioGo.AddComponent<AudioSource>();
            audio.Alarm = AudioClip.Create("alarm", 44100, 1, 44100, false);

            var canvas = Tagged("Canvas", root.transform, "RootCanvas");
            var hud = Make("HUD", canvas.transform);
            var timer = Make("Timer", canvas.transform);
            // Timer is the canvas's child at index 1, after HUD, and the boss test finds it with
            // GetChild(1), so adding a canvas child before it breaks that lookup.
            Make("Text", Make("Fill", timer.transform, typeof(Image)).transform, typeof(Text));

            var managerGo = Tagged("Manager", root.transform, "GameManager");
            manager = managerGo.AddComponent<PlaneGameManager>();
            manager.audioManager = audio;
            manager.questionPanel = Make("QuestionPanel", canvas.transform, typeof(Animator));
            manager.questionText = Make("QuestionText", manager.questionPanel.transform, typeof(Text));
            manager.questionText.GetComponent<RectTransform>().sizeDelta = new Vector2(2000, 100);
            manager.questionNumber = Make("Number", manager.questionPanel.transform, typeof(Text));
            manager.questionImagePanel = Make("ImagePanel", canvas.transform);
            Make("Image", Make("Frame", manager.questionImagePanel.transform).transform, typeof(Image));
            manager.scoreNumber = Make("Score", hud.transform, typeof(Text));
            manager.continuePanel = Make("Continue", canvas.transform);
            manager.bossPanel = Make("BossPanel", canvas.transform);
            manager.bossImage = Make("BossImage", manager.bossPanel.transform).AddComponent<Image>();
            manager.boss = boss.gameObject;
            manager.finalPanel = Make("Final", canvas.transform);
            manager.finalPanelScore = Make("FinalScore", manager.finalPanel.transform).AddComponent<Text>();
            // The results row templates are inactive children of Rows. The tests read the final
            // rows through that parent, so rows made from these templates must land beside them.
            var entry = Make("Entry", Make("Rows", manager.finalPanel.transform).transform);
            var row = entry.AddComponent<QuestionContainer>();
            row.questionText = Make("Text", entry.transform).AddComponent<Text>();
            row.number = Make("No", entry.transform).AddComponent<Text>();
            row.correctSign = Make("Tick", entry.transform); row.seperator = Make("Line", entry.transform);
            entry.SetActive(false);
            manager.resultsEntry = entry;
            var imageEntry = Make("ImageEntry", entry.transform.parent);
            var imageRow = imageEntry.AddComponent<ImageContainer>();
            imageRow.number = Make("No", imageEntry.transform).AddComponent<Text>();
            imageRow.image = Make("Picture", imageEntry.transform).AddComponent<Image>();
            imageRow.answer = Make("Answer", imageEntry.transform).AddComponent<Text>();
            imageRow.correctSign = Make("Tick", imageEntry.transform).AddComponent<Image>();
            imageRow.seperator = Make("Line", imageEntry.transform);
            imageEntry.SetActive(false);
            manager.resultsImageEntry = imageEntry;
            manager.playerLostPanel = Make("Lost", canvas.transform);
            manager.startPanel = Make("Start", canvas.transform);
            // Only the HUD is registered as a gameplay item.
            manager.gamePlayItems = new[] { hud };
            // Every panel starts hidden so each activeSelf check shows only what the manager
            // turned on.
            foreach (var p in new[] { manager.continuePanel, manager.bossPanel, manager.finalPanel, manager.playerLostPanel, manager.startPanel })
                p.SetActive(false);

            var planeGo = Tagged("Plane", root.transform, "Player");
            // The kinematic body and box collider give the plane the collider that the fuel test
            // passes in trigger messages.
            planeGo.AddComponent<BoxCollider>(); planeGo.AddComponent<Rigidbody>().isKinematic = true;
            plane = planeGo.AddComponent<PlaneController>();
            // Fuel 100 is the starting value the fuel tests subtract from; fuel burns about 1 per
            // second, two enemy hits cost 25 in all, and a pickup restores 10.
            plane.moveSpeed = 10; plane.fuel = 100;
            plane.fuelImage = Make("FuelBar", hud.transform).AddComponent<Image>();
            plane.weaponImage = Make("Weapon", hud.transform).AddComponent<Image>();
            // The plane is clamped between x -5 and 5; holding Horizontal at 1 for 2 s at speed 10
            // would travel 20 units but stops near -5.
            plane.rightLimit = Make("R", root.transform).transform; plane.rightLimit.position = new Vector3(-5, 0, 0);
            plane.leftLimit = Make("L", root.transform).transform; plane.leftLimit.position = new Vector3(5, 0, 0);
            plane.anim = planeGo.AddComponent<Animator>();
            plane.weapons = new[] { bulletPrefab, rocket };
            plane.shootPoint = Make("ShootPoint", planeGo.transform);
            plane.manager = manager;
            plane.ctrlText = Make("CtrlText", hud.transform);
            manager.plane = plane;

            // Targets spawn from z -50 and head for points at x -3 and 3, z 20.
            var spawner = Make("Spawner", root.transform).AddComponent<TargetSpawner>();
            spawner.transform.position = new Vector3(0, 0, -50);
            spawner.target = target.gameObject; spawner.manager = manager;
            spawner.rightLimit = Make("SR", root.transform).transform; spawner.rightLimit.position = new Vector3(-8, 0, 0);
            spawner.leftLimit = Make("SL", root.transform).transform; spawner.leftLimit.position = new Vector3(8, 0, 0);
            spawner.rightTarget = Make("TR", root.transform).transform; spawner.rightTarget.position = new Vector3(-3, 0, 20);
            spawner.leftTarget = Make("TL", root.transform).transform; spawner.leftTarget.position = new Vector3(3, 0, 20);
            manager.targetSpawner = spawner;

            root.SetActive(true);
            // One frame lets the scene's startup run, so the start panel and the first question
            // are in place before any assertion.
            Engine.Frame();
        }

        /// <summary>
        /// Each answer string is "correct#wrong". Tests score by shooting the first word, such as
        /// "am" or "are", and treat the second, such as "is" for question 1, as the wrong target.
        /// </summary>
        static readonly string[] Questions = { "I _ a boy.", "They _ happy.", "He _ ten.", "We _ here." };
        static readonly string[] Answers = { "am#is", "are#is", "is#are", "are#am" };

        static Target[] Targets() => Object.FindObjectsOfType<Target>();
        /// <summary>
        /// Single throws unless exactly one live target carries the word, so a duplicate or missing
        /// label fails the test here.
        /// </summary>
        static Target Labelled(string word) => Targets().Single(t => t.label.GetComponent<Text>().text == word);

        /// <summary>
        /// Clones and activates a fresh bullet whose collider is passed as the trigger argument, as
        /// a real hit would supply.
        /// </summary>
        Collider Bullet()
        {
            var b = Object.Instantiate(bulletPrefab);
            b.SetActive(true);
            return b.GetComponent<Collider>();
        }

        /// <summary>
        /// Skips physics by sending OnTriggerEnter straight to the hit object, once per count, with
        /// a new bullet each time.
        /// </summary>
        void Shoot(Component c, int times = 1)
        {
            for (int i = 0; i < times; i++) c.gameObject.SendMessage("OnTriggerEnter", Bullet());
        }

        /// <summary>
        /// HUD score text, in the form "correct / total".
        /// </summary>
        string Score => manager.scoreNumber.GetComponent<Text>().text;

        [Fact]
        public void QuizShowsBlanksSpawnsLabelledTargetsScoresAndEndsOnTheResults()
        {
            // Two questions keep the run short: answering both reaches the final panel.
            Open(Questions.Take(2).ToArray(), Answers.Take(2).ToArray());
            Assert.True(manager.startPanel.activeSelf);
            var question = manager.questionText.GetComponent<Text>().text;
            Assert.StartsWith("I ____", question);
            Assert.EndsWith(" a boy. ", question);
            Assert.Equal("1.", manager.questionNumber.GetComponent<Text>().text);

            // After 1.1 s the start panel is gone and exactly two targets exist, one per option of
            // question 1.
            Engine.Run(1.1f);
            Assert.False(manager.startPanel.activeSelf);
            Assert.Equal(new[] { "am", "is" }, Targets().Select(t => t.label.GetComponent<Text>().text).OrderBy(s => s));

            // A wrong hit raises the target's shield, fires one enemy bullet back and writes the
            // chosen word into the answer slot without scoring.
            var wrong = Labelled("is");
            Shoot(wrong);
            Assert.True(wrong.shield.isPlaying);
            Assert.Single(Object.FindObjectsOfType<EnemyBullet>());
            Assert.Equal("is", manager.AnswersTextList[0].text);

            // The correct hit replaces the answer with "am", opens the continue panel and scores 1
            // of 2.
            Shoot(Labelled("am"));
            Assert.Equal("am", manager.AnswersTextList[0].text);
            Assert.True(manager.continuePanel.activeSelf);
            Assert.Equal("1 / 2", Score);
            Assert.Equal(1, sd.activityData.score);

            // NextQuestion needs the 2.2 s run before the continue panel closes and question 2's
            // number and targets appear.
            manager.NextQuestion();
            Engine.Run(2.2f);
            Assert.False(manager.continuePanel.activeSelf);
            Assert.Equal("2.", manager.questionNumber.GetComponent<Text>().text);
            Shoot(Labelled("are"));
            Assert.Equal("2 / 2", Score);
            Assert.True(sd.activityData.isCompleted);

            // NextQuestion after the last question shows the final panel within one frame instead
            // of another question.
            manager.NextQuestion();
            Engine.Frame();
            Assert.True(manager.finalPanel.activeSelf);
            Assert.Equal("2 / 2", manager.finalPanelScore.text);
            var rows = manager.resultsEntry.transform.parent.GetComponentsInChildren<QuestionContainer>();
            Assert.Equal(new[] { "1.", "2." }, rows.Select(r => r.number.text));
            // The second results row shows the filled-in answer "are" in the first child of its
            // question text.
            Assert.Equal("are", rows[1].questionText.transform.GetChild(0).GetComponent<Text>().text);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void ImageQuestionsShowTheirPictureAndTheResultsListImageRows()
        {
            // Indices "0,1" mark both questions as image questions, so the text becomes a numbered
            // prompt and the first sprite is shown.
            Open(new[] { "*What is it?", "What colour is it?" }, new[] { "cat#dog", "red#blue" }, "0,1");
            var data = Object.FindObjectOfType<MultipleChoiceData>();
            Assert.Equal("Question 1 ", manager.questionText.GetComponent<Text>().text);
            Assert.True(manager.questionImagePanel.activeSelf);
            Assert.Same(data.exerciseImages[0], manager.questionImagePanel.GetComponentInChildren<Image>().sprite);
            // Inactive children are included and then filtered to active ones, which drops the
            // hidden template row.
            var rows = manager.resultsImageEntry.transform.parent.GetComponentsInChildren<ImageContainer>(true).Where(r => r.gameObject.activeSelf).ToArray();
            // Each image row shows the first option of its answer, and the second row shows the
            // second sprite with its separator on.
            Assert.Equal(new[] { "cat", "red" }, rows.Select(r => r.answer.text));
            Assert.Same(data.exerciseImages[1], rows[1].image.sprite);
            Assert.True(rows[1].seperator.activeSelf);
        }

        [Fact]
        public void ProgressIsSavedPerLessonAndSceneAndResumed()
        {
            // Answers question 1, moves on, then destroys the scene so its progress is written.
            Open(Questions, Answers);
            Engine.Run(2.1f);
            Shoot(Labelled("am"));
            manager.NextQuestion();
            Object.Destroy(root);
            Engine.Frame();

            // The plane's progress is read through SoccerSave: gamePlayState is set and indexing 1
            // points at question 2.
            var save = new SoccerSave();
            SaveLoadManager.Instance.Load("L22Plane", save);
            Assert.True(save.gamePlayState);
            Assert.Equal(1, save.indexing);

            // Reopening resumes: no start panel, question "2." and score "1 / 4" carried over.
            Open(Questions, Answers);
            Assert.False(manager.startPanel.activeSelf);
            Engine.Run(1.1f);
            Assert.Equal("2.", manager.questionNumber.GetComponent<Text>().text);
            Assert.Equal("1 / 4", Score);
        }

        [Fact]
        public void PlaneMovesWithinLimitsFiresSwitchesWeaponsAndBurnsFuel()
        {
            Open(Questions, Answers);
            Engine.Run(1.1f);
            // Holding right for 2 s moves the plane to x -5 and no further, giving the -5 to -4.5
            // range.
            Input.SetAxis("Horizontal", 1);
            Engine.Run(2f);
            Input.SetAxis("Horizontal", 0);
            Assert.InRange(plane.transform.position.x, -5f, -4.5f);

            // moveDirection -1 moves toward positive x; holding it for 0.5 s at speed 10 takes the
            // plane from -5 to about 0, and after release it stays put.
            var right = Make("RightArrow", root.transform).AddComponent<MoveByMousePlane>();
            right.planeController = plane; right.moveDirection = -1;
            PointerHost.Down(right.gameObject);
            Engine.Run(0.5f);
            PointerHost.Up(right.gameObject);
            float x = plane.transform.position.x;
            Engine.Run(0.5f);
            Assert.Equal(x, plane.transform.position.x);
            Assert.InRange(x, -0.5f, 0.5f);

            // Counts only active bullets, so the inactive template clones are not counted.
            int Bullets() => Object.FindObjectsOfType<BulletController>().Count(b => b.gameObject.activeInHierarchy);
            int before = Bullets();
            // One second of Jump at fireRate 4 adds 4 bullets; ShootByMouse then adds exactly one
            // more.
            Input.SetAxis("Jump", 1);
            Engine.Run(1f);
            Input.SetAxis("Jump", 0);
            Assert.Equal(before + 4, Bullets());

            plane.ShootByMouse();
            Engine.Run(1f);
            Assert.Equal(before + 5, Bullets());

            // AddWeapon selects the rocket at index 1; Left Control then moves to index 0 when two
            // weapons are owned.
            plane.AddWeapon();
            Assert.Equal(1, plane.weaponCurrent);
            Input.SetKey(KeyCode.LeftControl, true);
            Engine.Frame();
            Assert.Equal(0, plane.weaponCurrent);

            // One second of flight burns 1 fuel, compared to 2 decimal places.
            float fuel = plane.fuel;
            Engine.Run(1f);
            Assert.Equal(fuel - 1, plane.fuel, 2);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void HitsCostFuelPickupsAddItAndEmptyFuelLosesTheGame()
        {
            Open(Questions, Answers);
            Engine.Run(1.1f);
            var planeCollider = plane.GetComponent<Collider>();
            // An enemy bullet is cloned from a live target's bullet reference and hit against the
            // plane twice, costing 25 in total.
            var enemy = Object.Instantiate(Targets()[0].bullet);
            enemy.SetActive(true);
            float fuel = plane.fuel;
            enemy.SendMessage("OnTriggerEnter", planeCollider);
            enemy.SendMessage("OnTriggerEnter", planeCollider);
            Assert.Equal(fuel - 25, plane.fuel, 2);

            // The fuel pickup from the same target restores 10, leaving the plane 15 below where
            // it started.
            var pickup = Object.Instantiate(Targets()[0].fuelSpawn);
            pickup.SetActive(true);
            pickup.SendMessage("OnTriggerEnter", planeCollider);
            Assert.Equal(fuel - 15, plane.fuel, 2);

            // Losing 500 fuel, more than the plane holds, shows the lost panel and disables the
            // plane after one frame.
            plane.LoseFuel(500);
            Engine.Frame();
            Assert.True(manager.playerLostPanel.activeSelf);
            Assert.False(plane.enabled);

            // Restarting hides the lost panel, re-enables the plane, refills fuel to within 2 of
            // maxFuel and spawns two targets again.
            manager.RestartClick();
            Engine.Run(1.1f);
            Assert.False(manager.playerLostPanel.activeSelf);
            Assert.True(plane.enabled);
            Assert.InRange(plane.fuel, plane.maxFuel - 2, plane.maxFuel);
            Assert.Equal(2, Targets().Length);
            Assert.Empty(Engine.Errors);
        }

        void OpenAtBoss(int weapons = 1)
        {
            // Seeds a save at indexing 3 with gameplay in progress, so Open resumes at the boss;
            // weapons sets how many weapons the plane owns.
            SaveLoadManager.Instance.Save("L22Plane", new SoccerSave { gamePlayState = true, indexing = 3, availablePower = 100, weaponsOwned = weapons });
            Open(Questions, Answers);
        }

        [Fact]
        public void BossDescendsShieldsAndHitsDefeatItForANewWeapon()
        {
            OpenAtBoss();
            var boss = Object.FindObjectOfType<BossController>();
            Assert.NotNull(boss);
            // During the boss the target spawner is inactive.
            Assert.False(manager.targetSpawner.gameObject.activeSelf);
            // After 3.7 s the boss has come down to y 2.
            Engine.Run(3.7f);
            Assert.Equal(2, boss.transform.position.y, 2);
            Shoot(boss, 2);   // shielded: no damage
            Engine.Run(2.1f);
            // The timer shows once the shield phase ends, about 2.1 s after the boss arrives.
            var timer = GameObject.FindWithTag("RootCanvas").transform.GetChild(1).gameObject;
            Assert.True(timer.activeSelf);

            // Two 4-damage hits exhaust the 8 health; 0.6 s later the boss object is destroyed,
            // which Unity's bool conversion reports as false.
            Shoot(boss, 2);
            Engine.Run(0.6f);
            Assert.False(boss);
            Assert.True(manager.bossPanel.activeSelf);
            Assert.True(manager.continuePanel.activeSelf);
            // Beating the boss grants a second weapon and opens both the boss panel and the
            // continue panel.
            Assert.Equal(2, plane.weaponsOwned);

            manager.NextQuestion();
            Engine.Run(1.1f);
            Assert.Equal("4.", manager.questionNumber.GetComponent<Text>().text);
            Object.Destroy(root);
            Engine.Frame();
            var save = new SoccerSave();
            SaveLoadManager.Instance.Load("L22Plane", save);
            // The save records that the boss was engaged and that two weapons are owned.
            Assert.True(save.bossEngaged);
            Assert.Equal(2, save.weaponsOwned);
        }

        [Fact]
        public void BossPatrolsBetweenTheLimitsAndLeavesWhenTimeIsUp()
        {
            OpenAtBoss();
            var boss = Object.FindObjectOfType<BossController>();
            float min = 0, max = 0;
            // Runs up to 60 * 14 frames while the boss exists, recording x only below y 3 so the
            // descent is left out.
            for (int i = 0; i < 60 * 14 && boss; i++)
            {
                Engine.Frame();
                if (boss && boss.transform.position.y < 3)
                {
                    min = Mathf.Min(min, boss.transform.position.x);
                    max = Mathf.Max(max, boss.transform.position.x);
                }
            }
            // The patrol reaches between 8 and 10 on one side and mirrors it on the other within
            // one decimal.
            Assert.InRange(max, 8f, 10f);
            Assert.Equal(-max, min, 1);
            // With its timer over and no hits, the boss leaves: it is gone, the continue panel
            // shows and the boss panel is hidden.
            Engine.Run(5f);
            Assert.False(boss);
            Assert.True(manager.continuePanel.activeSelf);
            Assert.False(manager.bossPanel.activeSelf);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void FullRestartAfterTheEndStartsOverWithTheAlarmWorking()
        {
            // A one-question run reaches the final panel after a single correct hit.
            Open(Questions.Take(1).ToArray(), Answers.Take(1).ToArray());
            Engine.Run(2.1f);
            Shoot(Labelled("am"));
            manager.NextQuestion();
            Engine.Frame();
            Assert.True(manager.finalPanel.activeSelf);

            // A full restart clears the final panel and resets the score to "0 / 1".
            manager.RestartClick();
            Engine.Run(1.1f);
            Assert.False(manager.finalPanel.activeSelf);
            Assert.Equal("0 / 1", Score);
            // With the alarm flag set and fuel at 10, one frame starts the alarm source playing
            // after the restart.
            manager.playEnergyAlarmSound = true;
            plane.fuel = 10;
            Engine.Frame();
            Assert.True(manager.audioManager.Audio_Alarm.isPlaying);
        }

        [Fact]
        public void MenuButtonsToggleThePanelsReloadAndQuit()
        {
            // The host's scene list gets a "Plane" scene marked active, so the reload in
            // RestartGame has a scene to load.
            SceneManager.HostScenes.Add("Plane");
            SceneManager.HostSetActiveScene("Plane");
            Open(Questions, Answers);
            var ui = manager.gameObject.AddComponent<UIControllerPlane>();
            ui.settingsPanel = Make("Settings", root.transform);
            ui.exitPanel = Make("Exit", root.transform);
            ui.exitPanel.SetActive(false);
            // The settings panel starts active, so the first toggle hides it and the second shows
            // it again.
            ui.SwitchStateSettings();
            Assert.False(ui.settingsPanel.activeSelf);
            ui.SwitchStateSettings();
            Assert.True(ui.settingsPanel.activeSelf);
            ui.ShowExitPanel();
            Assert.True(ui.exitPanel.activeSelf);
            ui.HideExitPanel();
            Assert.False(ui.exitPanel.activeSelf);

            // RestartGame reloads the scene: after one frame the manager is destroyed and progress
            // exists under "L22Plane" in PlayerPrefs.
            ui.RestartGame();
            Engine.Frame();
            Assert.False(manager);
            Assert.True(PlayerPrefs.HasKey("L22Plane"));
            // ExitGame works from a controller with no panels assigned and ends in
            // Application.Quit.
            new GameObject("UI").AddComponent<UIControllerPlane>().ExitGame();
            Assert.True(Application.QuitCalled);
        }
    }
}
