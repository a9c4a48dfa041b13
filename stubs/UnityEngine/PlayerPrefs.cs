// Plain stand-in of Unity's PlayerPrefs for running the scripts without the engine: the values live in
// "playerprefs.json" under Application.persistentDataPath, written on every change, read back after Engine.Reset.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> s_values;

        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");

        static Dictionary<string, object> Values
        {
            get
            {
                if (s_values != null) return s_values;
                s_values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                {
                    using var doc = JsonDocument.Parse(File.ReadAllText(FilePath));
                    foreach (var p in doc.RootElement.EnumerateObject())
                    {
                        var v = p.Value;
                        string kind = v.GetProperty("t").GetString();
                        var val = v.GetProperty("v");
                        s_values[p.Name] = kind == "i" ? val.GetInt32() : kind == "f" ? val.GetSingle() : (object)val.GetString();
                    }
                }
                return s_values;
            }
        }

        static void Write()
        {
            using var stream = File.Create(FilePath);
            using var w = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true });
            w.WriteStartObject();
            foreach (var kv in s_values)
            {
                w.WriteStartObject(kv.Key);
                switch (kv.Value)
                {
                    case int i: w.WriteString("t", "i"); w.WriteNumber("v", i); break;
                    case float f: w.WriteString("t", "f"); w.WriteNumber("v", f); break;
                    default: w.WriteString("t", "s"); w.WriteString("v", (string)kv.Value); break;
                }
                w.WriteEndObject();
            }
            w.WriteEndObject();
        }

        /// <summary>
        /// The file is rewritten on every change; Unity keeps changes in memory until Save is
        /// called or the application quits.
        /// </summary>
        static void Set(string key, object value) { Values[key] = value; Write(); }

        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) { if (Values.Remove(key)) Write(); }
        public static void Save() { if (s_values != null) Write(); }

        // Forget the cache so the next access reads the file (as after a restart).
        internal static void HostReset() { s_values = null; }
    }
}
