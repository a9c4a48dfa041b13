/*
 * Plays the irregular verbs table through clicks and timed steps. A row's Play button sounds its
 * forms in turn with a moving highlight, a cell's text sounds that form alone, and eye buttons
 * hide one text or a whole column. The row prefab and the sound clips wait under the inactive
 * Prefabs root, and the clips reach the manager through a registered asset bundle. The clip loaded
 * on the manager's AudioSource shows what played.
 */
using System.Linq;
using lib;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The irregular verbs table (src/Data/Assets/IrregularVerbs.xml) with its sounds and show/hide toggles.</summary>
    public class IrregularVerbsTests : EngineTest
    {
        /// <summary>
        /// A verb cell: lib.Type points at its Text and Highlight children, the Text carries
        /// PlaySoundClick so a click on it plays that cell, and the Eye's ToggleVisible switches
        /// that Text on and off. The empty child is named after the column.
        /// </summary>
        static GameObject Cell(Transform row, string column)
        {
            var cell = Make(column + "Cell", row, typeof(Image), typeof(lib.Type));
            var text = Make("Text", cell.transform, typeof(Text), typeof(PlaySoundClick));
            var highlight = Make("Highlight", cell.transform, typeof(Image));
            Make(column, cell.transform);
            Make("Eye", cell.transform, typeof(Image), typeof(ToggleVisible)).GetComponent<ToggleVisible>().text = text.GetComponent<Text>();
            cell.GetComponent<lib.Type>().text = text.GetComponent<Text>();
            cell.GetComponent<lib.Type>().highlight = highlight;
            return cell;
        }

        [Fact]
        public void ARowPlaysItsCellsInOrderACellPlaysItselfAndTextsHide()
        {
            var prefabs = Make("Prefabs").transform;
            var sounds = Make("IrregularSounds", prefabs);
            // Each clip is 22050 samples at 44100 Hz, half a second long, so the 0.52 s run below
            // is just past the end of the first.
            foreach (var n in new[] { "GO", "WENT", "GONE", "READ_I", "READ", "EAT", "ATE", "EATEN" })
                Make(n, sounds.transform, typeof(AudioSource)).GetComponent<AudioSource>().clip = AudioClip.Create(n, 22050, 1, 44100, false);
            AssetBundle.Register("Assets/assets", "IrregularSounds", sounds);

            // The row prefab sits under the inactive Prefabs root; once loaded, Table holds one
            // row with a Verb for each verb: go, read and eat, in that order.
            var row = Make("Verb", prefabs, typeof(Verb));
            var verb = row.GetComponent<Verb>();
            verb.greekText = Make("Greek", row.transform, typeof(Text)).GetComponent<Text>();
            Make("Play", row.transform, typeof(Image), typeof(PlayRow));
            verb.infinitive = Cell(row.transform, "Infinitive").GetComponent<lib.Type>().text;
            verb.past = Cell(row.transform, "Past").GetComponent<lib.Type>().text;
            verb.pastParticiple = Cell(row.transform, "PastParticiple").GetComponent<lib.Type>().text;

            var root = Make("Scene").transform;
            var manager = Make("IrregularVerbsManager", root, typeof(AudioSource), typeof(IrregularVerbsManager)).GetComponent<IrregularVerbsManager>();
            manager.prefabVerb = row;
            manager.container = Make("Table", root).transform;
            manager.highlightColor = Color.yellow;
            manager.showAllInfinitive = Make("ShowInfinitive", root, typeof(Image), typeof(ToggleVisibleAll));
            manager.showAllPast = Make("ShowPast", root, typeof(Image), typeof(ToggleVisibleAll));
            manager.showAllPastParticiple = Make("ShowPastParticiple", root, typeof(Image), typeof(ToggleVisibleAll));
            root.gameObject.SetActive(true);
            Engine.Frames(2);   // the sounds bundle loads

            var rows = manager.container.Cast<Transform>().Select(t => t.GetComponent<Verb>()).ToArray();
            Assert.Equal(new[] { "go", "read", "eat" }, rows.Select(v => v.infinitive.text));
            Assert.Equal("gone", rows[0].pastParticiple.text);
            var audio = manager.GetComponent<AudioSource>();

            // Playing the read row starts with READ_I and a yellow infinitive highlight; half a
            // second on, READ plays and the highlight moves to the past cell.
            PointerHost.Click(rows[1].transform.Find("Play").gameObject);   // "read" row
            Assert.Equal("READ_I", audio.clip.name);
            Assert.Equal(Color.yellow, rows[1].transform.Find("InfinitiveCell/Highlight").GetComponent<Image>().color);
            Engine.Run(0.52f);
            Assert.Equal("READ", audio.clip.name);
            Assert.Equal(Color.white, rows[1].transform.Find("InfinitiveCell/Highlight").GetComponent<Image>().color);
            Assert.Equal(Color.yellow, rows[1].transform.Find("PastCell/Highlight").GetComponent<Image>().color);

            // Clicking one cell plays only its clip, and 1.2 s later ATE is still the loaded clip.
            PointerHost.Click(rows[2].transform.Find("PastCell/Text").gameObject);   // one cell
            Assert.Equal("ATE", audio.clip.name);
            Engine.Run(1.2f);
            Assert.Equal("ATE", audio.clip.name);   // the row's queue was replaced

            // An Eye toggles just its own Text; the column toggle hides and then shows the past
            // participle in every row and leaves the past column on.
            PointerHost.Click(rows[0].transform.Find("PastCell/Eye").gameObject);
            Assert.False(rows[0].past.enabled);
            PointerHost.Click(rows[0].transform.Find("PastCell/Eye").gameObject);
            Assert.True(rows[0].past.enabled);
            PointerHost.Click(manager.showAllPastParticiple);
            Assert.All(rows, v => Assert.False(v.pastParticiple.enabled));
            Assert.All(rows, v => Assert.True(v.past.enabled));
            PointerHost.Click(manager.showAllPastParticiple);
            Assert.All(rows, v => Assert.True(v.pastParticiple.enabled));
            Assert.Empty(Engine.Errors);
        }
    }
}
