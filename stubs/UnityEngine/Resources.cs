// Plain stand-in of Unity's Resources, TextAsset and AssetBundle for running the scripts without the engine.
// Resources read files from the host folder Resources.HostPath; bundles return what the host registered.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        byte[] m_bytes;
        internal TextAsset(string name, byte[] bytes) { this.name = name; m_bytes = bytes; }
        public string text
        {
            get
            {
                var b = m_bytes;
                return b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? Encoding.UTF8.GetString(b, 3, b.Length - 3) : Encoding.UTF8.GetString(b);
            }
        }
        public override string ToString() => text;
    }

    public static class Resources
    {
        static readonly string[] s_textExtensions = { ".txt", ".srt", ".xml", ".json", ".bytes", ".csv", ".html", ".htm", ".yaml", ".fnt" };
        static string s_hostPath;

        /// <summary>Host: the folder standing for the project's Resources folders (default src/Data/Resources,
        /// searched upwards from the assembly's folder and the current folder).</summary>
        public static string HostPath
        {
            get { return s_hostPath ??= FindDefault(); }
            set { s_hostPath = value; }
        }

        static string FindDefault()
        {
            foreach (var start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
                for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
                {
                    var p = Path.Combine(d.FullName, "src", "Data", "Resources");
                    if (Directory.Exists(p)) return p;
                }
            return Path.Combine(Directory.GetCurrentDirectory(), "src", "Data", "Resources");
        }

        static Object LoadFile(string file)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            // Only files with these text extensions load, and always as a TextAsset; Unity's
            // Resources.Load also loads textures, prefabs, audio and other asset types, which give
            // null here.
            if (Array.IndexOf(s_textExtensions, ext) < 0) return null;
            return new TextAsset(Path.GetFileNameWithoutExtension(file), File.ReadAllBytes(file));
        }

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (string.IsNullOrEmpty(path)) return null;
            string full = Path.Combine(HostPath, path.Replace('\\', '/'));
            string dir = Path.GetDirectoryName(full), name = Path.GetFileName(full);
            if (!Directory.Exists(dir)) return null;
            foreach (var f in Directory.GetFiles(dir))
                if (Path.GetFileNameWithoutExtension(f) == name)
                {
                    var o = LoadFile(f);
                    if (o != null && systemTypeInstance.IsInstanceOfType(o)) return o;
                }
            return null;
        }
    }

    public class AssetBundle : Object
    {
        static readonly Dictionary<string, List<(string name, Object asset)>> s_registry = new Dictionary<string, List<(string, Object)>>();
        static readonly List<AssetBundle> s_loaded = new List<AssetBundle>();
        string m_path;
        List<(string name, Object asset)> m_assets;

        /// <summary>Host: puts an asset under that name into the bundle at that path (a name ending in ".unity" is a scene).</summary>
        public static void Register(string bundlePath, string assetName, Object asset)
        {
            if (!s_registry.TryGetValue(bundlePath, out var l)) s_registry[bundlePath] = l = new List<(string, Object)>();
            l.RemoveAll(e => e.name == assetName);
            l.Add((assetName, asset));
        }

        public static AssetBundle LoadFromFile(string path) => LoadFromFile(path, 0u, 0ul);
        public static AssetBundle LoadFromFile(string path, uint crc, ulong offset)
        {
            if (path == null || !s_registry.TryGetValue(path, out var assets))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            if (s_loaded.Exists(b => b.m_path == path))
            {
                Debug.LogError("The AssetBundle '" + path + "' can't be loaded because another AssetBundle with the same files is already loaded.");
                return null;
            }
            var bundle = new AssetBundle { m_path = path, m_assets = assets };
            bundle.name = Path.GetFileName(path);
            s_loaded.Add(bundle);
            return bundle;
        }
        public static void UnloadAllAssetBundles(bool unloadAllObjects)
        {
            foreach (var b in s_loaded.ToArray()) b.Unload(unloadAllObjects);
        }

        static bool Matches(string registered, string asked) =>
            string.Equals(registered, asked, StringComparison.OrdinalIgnoreCase) ||
            string.Equals(Path.GetFileNameWithoutExtension(registered), asked, StringComparison.OrdinalIgnoreCase) ||
            string.Equals(Path.GetFileName(registered), asked, StringComparison.OrdinalIgnoreCase);

        public T LoadAsset<T>(string name) where T : Object => LoadAsset(name, typeof(T)) as T;
        public Object LoadAsset(string name, Type type)
        {
            foreach (var e in m_assets)
                if (e.asset != null && Matches(e.name, name) && type.IsInstanceOfType(e.asset)) return e.asset;
            return null;
        }
        /// <summary>
        /// The argument is ignored and assets taken from the bundle stay alive; Unity, when given
        /// true, also destroys every object loaded from the bundle.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            s_loaded.Remove(this);
            m_destroyed = true;
        }
    }

    /// <summary>
    /// An empty body: Unity's request also exposes the finished bundle through its assetBundle
    /// property.
    /// </summary>
    public class AssetBundleCreateRequest : AsyncOperation
    {
    }
}
