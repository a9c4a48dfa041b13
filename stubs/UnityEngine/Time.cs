// Plain stand-in of Unity's Time, Application and Debug for running the scripts without the engine.
// Time advances only through Engine.Frame; "real" time is the unscaled frame time.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        internal static double s_time, s_unscaledTime;
        public static float deltaTime { get; private set; }
        public static float time => (float)s_time;
        public static float realtimeSinceStartup => (float)s_unscaledTime;
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            deltaTime = dt * timeScale;
            s_time += deltaTime;
            s_unscaledTime += dt;
            frameCount++;
        }

        internal static void HostReset()
        {
            s_time = s_unscaledTime = 0;
            deltaTime = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
            frameCount = 0;
        }
    }

    public enum ThreadPriority { Normal = 2, High = 4 }

    public static class Application
    {
        static string s_persistent;
        /// <summary>Host flag: set by Quit().</summary>
        public static bool QuitCalled { get; set; }

        public static void Quit() { QuitCalled = true; }

        /// <summary>Host-settable. Default: one folder under the temp folder for every start of one program, named after its entry assembly.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (s_persistent == null)
                    s_persistent = Path.Combine(Path.GetTempPath(), "unity-standin-" + System.Reflection.Assembly.GetEntryAssembly()?.GetName().Name);
                Directory.CreateDirectory(s_persistent);
                return s_persistent;
            }
            set { s_persistent = value; PlayerPrefs.HostReset(); }
        }
        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.Normal;

        internal static void HostReset() { QuitCalled = false; }
    }

    public static class Debug
    {
        /// <summary>Host: where log lines go (default Console.Out; null silences).</summary>
        public static TextWriter HostLog = Console.Out;

        static void Write(string level, object message)
        {
            var w = HostLog;
            if (w == null) return;
            w.WriteLine(level == null ? (message?.ToString() ?? "Null") : level + ": " + (message?.ToString() ?? "Null"));
        }
        public static void Log(object message) => Write(null, message);
        public static void Log(object message, Object context) => Write(null, message);
        public static void LogWarning(object message) => Write("Warning", message);
        public static void LogError(object message) => Write("Error", message);
        public static void LogException(Exception exception) => Write("Exception", exception);
    }
}
