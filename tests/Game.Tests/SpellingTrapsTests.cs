/*
 * Builds the spelling-traps activity for lesson L1 from hand-made prefabs and checks play on its
 * first two words. OpenSpellingTraps registers the word clips under an asset bundle path and fills
 * the prefabs' private fields through UnscrambleTests.Set. It then starts the scene and adds the
 * button listeners the game's objects need. Shown and Star read back what the player sees: the
 * word with hidden letters as underscores, and the star showing a given letter.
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
    /// <summary>The spelling-traps activity over the lesson's vocabulary (src/Data/Assets/ILikeJuniorBVocabulary.xml).</summary>
    public class SpellingTrapsTests : EngineTest
    {
        static SpellingTraps OpenSpellingTraps()
        {
            SaveLoadManager.Instance.lessonID = "L1";
            var prefabs = Make("Prefabs").transform;
            var clips = Make("AudioClipsContainer", prefabs);
            // Each clip lasts one second (44100 samples at 44100 Hz), which is why the test later
            // waits 1.1 s for the dog clip to end.
            foreach (var id in new[] { "L1W2", "L1W3", "L1GW2" })
                Make(id, clips.transform, typeof(AudioSource)).GetComponent<AudioSource>().clip = AudioClip.Create(id, 44100, 1, 44100, false);
            AssetBundle.Register("Assets/assets", "AudioClipsContainer", clips);

            var character = Make("Char", prefabs, typeof(Text), typeof(SpellingChar));
            Make("Highlight", Make("Sprite", character.transform, typeof(Image)).transform, typeof(Image));
            // Visible letters are black and hidden ones clear; Shown tells them apart by alpha.
            UnscrambleTests.Set(character.GetComponent<SpellingChar>(), "color", Color.black);
            UnscrambleTests.Set(character.GetComponent<SpellingChar>(), "transparentColor", Color.clear);

            var container = Make("Container", prefabs, typeof(RectTransform), typeof(SpellingContainer));
            Make("Background", container.transform, typeof(Image));
            var word = Make("EnglishWord", container.transform, typeof(RectTransform));
            var popup = Make("EnglishWordPopup", container.transform, typeof(RectTransform));
            Make("GreekTranslation", container.transform, typeof(Text));
            var stars = Enumerable.Range(0, 3).Select(i => Make("Star" + i, container.transform, typeof(Image), typeof(Button), typeof(Animator), typeof(CanvasGroup), typeof(SpellingStar))).ToArray();
            foreach (var s in stars) Make("Letter", s.transform, typeof(Text));
            Make("Sound", container.transform, typeof(Image), typeof(Button));
            var c = container.GetComponent<SpellingContainer>();
            UnscrambleTests.Set(c, "characterPrefab", character);
            UnscrambleTests.Set(c, "stars", stars);
            UnscrambleTests.Set(c, "englishWord", word);
            UnscrambleTests.Set(c, "englishWordPopup", popup);

            var root = Make("Scene").transform;
            Make("FindAndPlayClip", root, typeof(FindAndPlayClip));
            var traps = Make("SpellingTraps", root, typeof(AudioSource), typeof(SpellingTraps)).GetComponent<SpellingTraps>();
            // These extra letters supply the wrong stars: "cat" gets x and z beside its missing a.
            traps.extraLetters = "x,z,q,w,v";
            UnscrambleTests.Set(traps, "spellingContainerPrefab", container);
            UnscrambleTests.Set(traps, "spellingTrapPanel", Make("Words", traps.transform).transform);
            var panel = traps.spellingSwitchPanel = Make("SwitchPanel", traps.transform, typeof(SpellingSwitchPanel)).GetComponent<SpellingSwitchPanel>();
            panel.navPanel = Make("Nav", traps.transform);
            panel.knob = Make("Knob", prefabs);
            Make("Button", panel.knob.transform, typeof(Image), typeof(Button));
            Make("Label", panel.knob.transform, typeof(TextMeshProUGUI));
            panel.knobNormal = new Sprite(); panel.knobSelected = new Sprite(); panel.knobCorrect = new Sprite();

            root.gameObject.SetActive(true);
            Engine.Frame();
            // The buttons' inspector listeners: a star calls its OnClick, the sound button plays the word.
            foreach (var w in traps.spellingObjects)
            {
                // The listeners go on after the first frame because spellingObjects holds the word
                // containers only once the scene has started.
                foreach (var s in w.GetComponentsInChildren<SpellingStar>(true)) s.GetComponent<Button>().onClick.AddListener(s.OnClick);
                w.transform.Find("Sound").GetComponent<Button>().onClick.AddListener(w.GetComponent<SpellingContainer>().PlayCurrentWordSound);
            }
            return traps;
        }

        /// <summary>
        /// Writes the word character by character, with "_" for any character whose text colour has
        /// alpha 0.
        /// </summary>
        static string Shown(SpellingContainer c) =>
            string.Concat(c.characters.Select(ch => ch.GetComponent<Text>().color.a > 0 ? ch.GetComponent<Text>().text : "_"));

        /// <summary>
        /// First throws if no active star in the container shows that letter.
        /// </summary>
        static GameObject Star(SpellingContainer c, string letter) =>
            c.GetComponentsInChildren<SpellingStar>().First(s => s.character == letter).gameObject;

        [Fact]
        public void TappingTheTrappedLettersFinishesTheWordAndTheSoundShowsItWhole()
        {
            var traps = OpenSpellingTraps();
            var panel = traps.spellingSwitchPanel;
            Assert.Equal(new[] { "cat", "dog", "book" }, traps.spellingTrapsWords.Select(w => w.wordText));
            var cat = traps.spellingObjects[0].GetComponent<SpellingContainer>();
            // "cat" hides its middle letter. Its three stars carry the answer a and the traps x
            // and z, sorted here with a first.
            Assert.Equal("c_t", Shown(cat));
            Assert.Equal(new[] { "a", "x", "z" }, cat.GetComponentsInChildren<SpellingStar>().Select(s => s.character).OrderBy(l => l != "a").ThenBy(l => l));

            PointerHost.Click(Star(cat, "x"));   // wrong star shakes
            // Exactly one iTween runs on the wrong star, and the word does not change.
            Assert.Equal(1, iTween.Count(Star(cat, "x")));
            Assert.Equal("c_t", Shown(cat));
            PointerHost.Click(Star(cat, "a"));
            Assert.Equal("cat", Shown(cat));
            // The right star completes the word, marks it Correct, and gives knob 0 the correct
            // sprite.
            Assert.Equal(ActivityObjectState.Correct, cat.currentWord.state);
            Assert.Same(panel.knobCorrect, panel.navPanel.transform.GetChild(0).GetComponentInChildren<Image>().sprite);
            cat.SendMessage("ResetWord");   // the word starts again, its popup holds one copy
            Engine.Frame();
            Assert.Equal("c_t", Shown(cat));
            Assert.Equal(3, cat.transform.Find("EnglishWordPopup").childCount);

            PointerHost.Click(panel.navPanel.transform.GetChild(1).GetChild(0).gameObject);   // knob 2: the next word
            var dog = traps.spellingObjects[1].GetComponent<SpellingContainer>();
            Assert.True(dog.gameObject.activeSelf);
            Assert.False(cat.gameObject.activeSelf);
            // "dog" hides both consonants, leaving only the o visible.
            Assert.Equal("_o_", Shown(dog));

            // The sound button plays clip L1W3 and shows the word popup in place of the word until
            // the one-second clip has ended.
            PointerHost.Click(dog.transform.Find("Sound").gameObject);
            Assert.Equal("L1W3", traps.audioSource.clip.name);
            Assert.True(traps.audioSource.isPlaying);
            Assert.True(dog.transform.Find("EnglishWordPopup").gameObject.activeSelf);
            Assert.False(dog.transform.Find("EnglishWord").gameObject.activeSelf);
            Engine.Run(1.1f);   // the clip's length
            Assert.False(dog.transform.Find("EnglishWordPopup").gameObject.activeSelf);
            Assert.True(dog.transform.Find("EnglishWord").gameObject.activeSelf);
            // Neither word nor any click may log an engine error.
            Assert.Empty(Engine.Errors);
        }
    }
}
