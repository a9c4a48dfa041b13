using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Base of every test class: a fresh engine (no objects, time at zero) and an empty PlayerPrefs
    /// folder, as on a first start of the program.
    /// </summary>
    public abstract class EngineTest : IDisposable
    {
        protected readonly string DataDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

        protected EngineTest()
        {
            Directory.CreateDirectory(DataDir);
            Application.persistentDataPath = DataDir;
            Engine.Reset();
            // A new start of the program also starts its lazily created singletons afresh (the event
            // bus would otherwise keep the listeners of the last test's objects).
            foreach (var t in new[] { typeof(lib.EventManager), typeof(SaveLoadManager), typeof(MainSettings), typeof(lib.AssetBundleLoader) })
                t.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        /// <summary>
        /// Builds a GameObject with the given components under a parent; without a parent it is an
        /// inactive root, so nothing under it wakes until the test activates it, as a scene loads.
        /// </summary>
        protected static GameObject Make(string name, Transform parent = null, params Type[] components)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            else go.SetActive(false);
            foreach (var t in components) go.AddComponent(t);
            return go;
        }

        public virtual void Dispose()
        {
            Engine.Reset();
            try { Directory.Delete(DataDir, true); } catch (IOException) { }
        }
    }
}
