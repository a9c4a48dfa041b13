/*
 * Checks the main menu built by Program.BuildMenu: the book chosen from the command line, lesson
 * stepping, the games each lesson offers, picking a game and starting its scene. It also covers
 * the Storage save helper and version comparison. OpenMenu sets the static revision and scene
 * state before building, activates the menu root so it wakes, and replaces its arguments before
 * the first frame runs.
 */
using System;
using System.Linq;
using lib;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The main menu as the start builds it, and the storage and version helpers beside it.</summary>
    public class MainMenuTests : EngineTest
    {
        SceneManager_ OpenMenu(string book)
        {
            SceneManager_.RevisionIndex = 1;
            SceneManager_.CurrentScene = "Intro";
            var menu = Program.BuildMenu();
            menu.transform.root.gameObject.SetActive(true);
            menu.arguments = new[] { "game", book };   // the command line that Awake read
            Engine.Frame();
            return menu;
        }

        /// <summary>
        /// Names of the children under the vocabulary label's parent that have no Button or an
        /// interactable one, in child order; a game button that is not interactable drops out.
        /// </summary>
        static string[] Order(SceneManager_ menu) => menu.VocabularyLabel.transform.parent.Cast<Transform>()
            .Where(t => t.GetComponent<Button>() == null || t.GetComponent<Button>().interactable)
            .Select(t => t.name).ToArray();

        [Fact]
        public void RevisionsStepOrderAndDimTheGames()
        {
            // Book 2 is I Like Junior A; revision 1 lists Claw, Castle, AirPlane and Basket among
            // its games and cannot step back.
            var menu = OpenMenu("2");
            Assert.Equal("I Like Junior A", menu.MyCurrentBook.text);
            Assert.Equal(new[] { "Vocabulary", "Claw", "Whack", "Kitty", "Grammar", "Castle", "AirPlane", "Basket" }, Order(menu));
            Assert.False(menu.PreviousLessonBtn.interactable);

            // One step up shows lesson 2 with Duck, Soccer and AirHockey instead, colours the
            // second game button white at alpha 150 and allows stepping back.
            menu.NaviGateLessonsUp("UP");
            Assert.Equal("2", menu.MyCurrentLesson.text);
            Assert.Equal(new[] { "Vocabulary", "Duck", "Whack", "Kitty", "Grammar", "Soccer", "AirHockey", "Castle" }, Order(menu));
            Assert.Equal(new Color32(255, 255, 255, 150), (Color32)menu.MyGameButtons[1].GetComponent<Image>().color);
            Assert.True(menu.PreviousLessonBtn.interactable);

            // Eight more steps reach lesson 10, where stepping up is off; one step down gives 9
            // and turns it back on.
            for (int i = 2; i < 10; i++) menu.NaviGateLessonsUp("UP");
            Assert.False(menu.NextLessonBtn.interactable);
            menu.NaviGateLessonsUp("DOWN");
            Assert.Equal("9", menu.MyCurrentLesson.text);
            Assert.True(menu.NextLessonBtn.interactable);

            var sounds = AudioManager_MainMenu.MyVars;   // set by its first Update
            // 4410 samples at 44100 Hz make a tenth of a second, and the clip is playing on the
            // manager's own source right after the call.
            sounds.DownArrow_click = AudioClip.Create("down", 4410, 1, 44100, false);
            sounds.DownArrow_click_Play();
            Assert.Same(sounds.DownArrow_click, sounds.Audio_Source.clip);
            Assert.True(sounds.Audio_Source.isPlaying);

            Assert.Equal("Super Junior A", OpenMenu("-batchmode").MyCurrentBook.text);   // an engine flag keeps the default book
            // A book number of 7 falls back to the same default.
            Assert.Equal("Super Junior A", OpenMenu("7").MyCurrentBook.text);
        }

        [Fact]
        public void PickingAGameLocksItShowsItsInfoAndStartLoadsItsSceneAfterASecond()
        {
            var menu = OpenMenu("3");
            Assert.False(menu.StartGameBtn.interactable);
            var kitty = menu.MyGameButtons.First(b => b.name == "Kitty").GetComponent<Button>();
            var pressed = new Sprite();
            kitty.spriteState = new SpriteState { pressedSprite = pressed };

            // Picking Kitty locks its button, uses its pressed sprite as the disabled one, shows
            // only KittyInfo and enables Start; picking Duck unlocks Kitty again.
            menu.GamePick("Kitty");
            Assert.False(kitty.interactable);
            Assert.Same(pressed, kitty.spriteState.disabledSprite);
            Assert.Equal(new[] { "KittyInfo" }, menu.GameInfos.Where(i => i.activeSelf).Select(i => i.name));
            Assert.True(menu.StartGameBtn.interactable);

            menu.GamePick("Duck");
            Assert.True(kitty.interactable);

            // Both scenes are registered with the host. The Duck scene becomes active after more
            // than 0.9 s but by 1.2 s, and the lesson is recorded as Revision1.
            SceneManager.HostScenes.AddRange(new[] { "MainMenu", "Duck" });
            menu.StartGame();
            Assert.True(menu.LoadingPanel.activeSelf);
            Engine.Run(0.9f);
            Assert.NotEqual("Duck", SceneManager.GetActiveScene().name);
            Engine.Run(0.3f);
            Assert.Equal("Duck", SceneManager.GetActiveScene().name);
            Assert.Equal("Revision1", SceneManager_.CurrentLesson);
            Assert.True(menu == null);   // the menu scene is gone

            // A fresh menu's ExitGame asks the application to quit.
            OpenMenu("3").ExitGame();
            Assert.True(Application.QuitCalled);
        }

        [Serializable]
        public class Progress { public int level; public System.Collections.Generic.List<string> words = new System.Collections.Generic.List<string>(); }

        [Fact]
        public void StorageKeepsAValueAcrossARestart()
        {
            Storage.Instance.SaveData("progress", new Progress { level = 3, words = { "cat", "dog" } });
            Engine.Reset();   // the program starts again and reads its PlayerPrefs file

            // Loading fills an existing instance, overwriting level 1 with the saved 3 and filling
            // the words.
            var loaded = new Progress { level = 1 };
            Assert.True(Storage.Instance.DataSaveExists("progress"));
            Storage.Instance.LoadData("progress", loaded);
            Assert.Equal(3, loaded.level);
            Assert.Equal(new[] { "cat", "dog" }, loaded.words);

            // Without a host setting, every start of one program finds the same save folder.
            Application.persistentDataPath = null;
            Assert.Equal(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "unity-standin-" + System.Reflection.Assembly.GetEntryAssembly().GetName().Name), Application.persistentDataPath);
            Application.persistentDataPath = DataDir;

            // After DeleteData, LoadData leaves the passed object unchanged, still at level 7.
            Storage.Instance.DeleteData("progress");
            var untouched = new Progress { level = 7 };
            Storage.Instance.LoadData("progress", untouched);
            Assert.Equal(7, untouched.level);
        }

        /// <summary>
        /// The cases treat equal versions as later (1.2 against 1.2.0) and compare parts as numbers
        /// (2 is below 10). When the second part is x, the third part decides.
        /// </summary>
        [Theory]
        [InlineData("1.2", "1.2.0", true)]
        [InlineData("1.2", "1.10", false)]
        [InlineData("2.0", "1.9.9", true)]
        [InlineData("1.x.3", "1.5.2", true)]
        [InlineData("1.x.1", "1.5.2", false)]
        public void VersionIsLaterPartByPart(string v1, string v2, bool later)
        {
            Assert.Equal(later, VersionCompare.IsVersionLater(v1, v2));
        }
    }
}
