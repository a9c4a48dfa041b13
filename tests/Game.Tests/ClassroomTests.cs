using System;
using System.Collections.Generic;
using System.Linq;
using lib;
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
        protected GameObject Root;
        protected SceneData SD;

        protected void Scene(string sceneID, int total)
        {
            Root = Make("Scene");
            SD = Make("SceneData", Root.transform, typeof(SceneData)).GetComponent<SceneData>();
            SD.lessonID = "L1";
            SD.sceneID = sceneID;
            SD.enableSave = true;
            SD.activityData.totalScore = total;
        }

        protected static GameObject UI(string name, Transform parent, params Type[] components) =>
            Make(name, parent, new[] { typeof(RectTransform) }.Concat(components).ToArray());

        protected static TextMeshProUGUI Label(GameObject go, string text)
        {
            var t = UI("Text", go.transform, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
            t.text = text;
            return t;
        }

        protected static string Text(GameObject go) => go.GetComponentInChildren<TextMeshProUGUI>().text;

        protected void Start()
        {
            Root.SetActive(true);
            Engine.Frame();
        }

        /// <summary>Leaves the scene (saves run in OnDestroy) and starts afresh, as the next load does.</summary>
        protected void Leave()
        {
            UnityEngine.Object.Destroy(Root);
            Engine.Frame();
            Engine.Reset();
        }

        protected static void Restart() => EventManager.Instance.Dispatch(new RestartEvent());

        // ---------------- drag and drop ----------------

        (DragDrop dd, GameObject start, GameObject[] tiles, GameObject[] slots) DragDropScene()
        {
            Scene("DD", 2);
            var canvas = UI("Canvas", Root.transform);
            var start = UI("Start", canvas.transform);
            var tiles = new[] { ("apple", 1), ("boy", 2), ("cat", 3) }.Select(p =>
            {
                var t = UI(p.Item1, start.transform, typeof(CanvasGroup), typeof(Drag));
                t.GetComponent<Drag>().PairId = p.Item2;
                Label(t, p.Item1);
                return t;
            }).ToArray();
            var slots = new[] { 1, 2 }.Select(i =>
            {
                var s = UI("Slot" + i, canvas.transform, typeof(CanvasGroup), typeof(lib.Drop));
                s.GetComponent<lib.Drop>().PairId = i;
                s.GetComponent<lib.Drop>().capitalize = i == 1;
                return s;
            }).ToArray();
            var dd = Make("DragDrop", Root.transform, typeof(DragDrop)).GetComponent<DragDrop>();
            Start();
            return (dd, start, tiles, slots);
        }

        [Fact]
        public void DragDropLocksRightTilesReturnsWrongOnesRestartsAndRestores()
        {
            var (dd, start, tiles, slots) = DragDropScene();
            Assert.Equal(3, dd.dragsList.Count);

            PointerHost.Drag(tiles[0], slots[0], Vector2.zero);
            Assert.Same(slots[0].transform, tiles[0].transform.parent);
            Assert.Equal("Apple", Text(tiles[0]));
            Assert.False(slots[0].GetComponent<CanvasGroup>().blocksRaycasts);
            Assert.Equal(1, SD.activityData.score);

            int at = tiles[2].transform.GetSiblingIndex();
            PointerHost.Drag(tiles[2], slots[1], Vector2.zero);
            Assert.Same(start.transform, tiles[2].transform.parent);
            Assert.Equal(at, tiles[2].transform.GetSiblingIndex());
            Assert.Equal(0, slots[1].transform.childCount);
            Assert.Equal(1, SD.activityData.score);

            Restart();
            Engine.Frame();
            Assert.All(tiles, t => Assert.Same(start.transform, t.transform.parent));
            Assert.Equal(3, start.transform.childCount);   // the placeholder is gone
            Assert.Equal("apple", Text(tiles[0]));
            Assert.Equal(0, SD.activityData.score);

            PointerHost.Drag(tiles[1], slots[1], Vector2.zero);
            Leave();
            (dd, start, tiles, slots) = DragDropScene();
            Assert.Same(slots[1].transform, tiles[1].transform.parent);
            Assert.Equal(ActivityObjectState.Correct, tiles[1].GetComponent<Drag>().state);
            Assert.Equal(1, SD.activityData.score);
        }
    }
}
