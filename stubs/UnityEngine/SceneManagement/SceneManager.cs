// Plain stand-in of Unity's SceneManager and Scene (namespace UnityEngine.SceneManagement) for running the
// scripts without the engine. A scene's contents are the host's: loading destroys every object not kept with
// DontDestroyOnLoad, makes the scene active and raises sceneLoaded (at the end of the frame, as Unity does).
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0 }

    public struct Scene : IEquatable<Scene>
    {
        internal int m_handle;
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
        public bool Equals(Scene o) => m_handle == o.m_handle;
        public override bool Equals(object o) => o is Scene s && Equals(s);
        public override int GetHashCode() => m_handle;
    }

    public static class SceneManager
    {
        /// <summary>Host: scene names in build order (index = buildIndex).</summary>
        public static List<string> HostScenes = new List<string>();

        static Scene s_active;
        static int s_nextHandle = 1;
        static readonly List<(AsyncOperation op, string name, int index, LoadSceneMode mode, bool loaded)> s_pending =
            new List<(AsyncOperation, string, int, LoadSceneMode, bool)>();

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;
        public static event Action<Scene, Scene> activeSceneChanged;

        public static Scene GetActiveScene()
        {
            // Before any load, the first scene of the build is the active one.
            if (s_active.m_handle == 0)
                return new Scene { m_handle = 1, name = HostScenes.Count > 0 ? HostScenes[0] : "", buildIndex = HostScenes.Count > 0 ? 0 : -1 };
            return s_active;
        }

        /// <summary>Host: makes that scene the active one at once (no loading, nothing destroyed).</summary>
        public static void HostSetActiveScene(string name) => s_active = MakeScene(name, HostScenes.IndexOf(name));

        static Scene MakeScene(string name, int index) => new Scene { m_handle = ++s_nextHandle, name = name, buildIndex = index };

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(int sceneBuildIndex) => LoadScene(sceneBuildIndex, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => Queue(sceneName, HostScenes.IndexOf(sceneName), mode, true);
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) => Queue(NameOf(sceneBuildIndex), sceneBuildIndex, mode, true);
        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => Queue(sceneName, HostScenes.IndexOf(sceneName), mode, false);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) => Queue(NameOf(sceneBuildIndex), sceneBuildIndex, mode, false);

        static string NameOf(int index) => index >= 0 && index < HostScenes.Count ? HostScenes[index] : "";

        static AsyncOperation Queue(string name, int index, LoadSceneMode mode, bool loaded)
        {
            var op = new AsyncOperation();
            if (loaded) op.m_progress = 0.9f;
            s_pending.Add((op, name, index, mode, loaded));
            return op;
        }

        // End of each frame: a queued load finishes loading (progress 0.9); a loaded one whose activation is
        // allowed is activated (a later frame for async loads).
        internal static void ProcessPending()
        {
            for (int i = 0; i < s_pending.Count; i++)
            {
                var p = s_pending[i];
                if (!p.loaded)
                {
                    p.op.m_progress = 0.9f;
                    s_pending[i] = (p.op, p.name, p.index, p.mode, true);
                    continue;
                }
                if (!p.op.allowSceneActivation) continue;
                s_pending.RemoveAt(i--);
                Activate(p.name, p.index, p.mode);
                p.op.Complete();
            }
        }

        static void Activate(string name, int index, LoadSceneMode mode)
        {
            var scene = MakeScene(name, index);
            if (mode == LoadSceneMode.Single)
            {
                var old = GetActiveScene();
                foreach (var go in new List<GameObject>(Engine.AllObjects))
                    if (go.transform.m_parent == null && !go.m_dontDestroyOnLoad && !go.m_destroyed) Object.DestroyImmediate(go);
                s_active = scene;
                sceneUnloaded?.Invoke(old);
                activeSceneChanged?.Invoke(old, scene);
            }
            sceneLoaded?.Invoke(scene, mode);
        }

        internal static void HostReset()
        {
            s_active = default;
            s_pending.Clear();
            HostScenes.Clear();
            sceneLoaded = null; sceneUnloaded = null; activeSceneChanged = null;
        }
    }
}
