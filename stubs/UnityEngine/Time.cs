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
        public static float unscaledDeltaTime { get; private set; }
        public static float smoothDeltaTime => deltaTime;
        public static float time => (float)s_time;
        public static float unscaledTime => (float)s_unscaledTime;
        public static float realtimeSinceStartup => (float)s_unscaledTime;
        public static double timeAsDouble => s_time;
        public static float timeSinceLevelLoad => (float)(s_time - s_levelLoad);
        public static float fixedTime => (float)s_time;
        public static float fixedUnscaledTime => (float)s_unscaledTime;
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        public static int frameCount { get; private set; }
        public static bool inFixedTimeStep => false;
        internal static double s_levelLoad;

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            s_time += deltaTime;
            s_unscaledTime += dt;
            frameCount++;
        }

        internal static void HostReset()
        {
            s_time = s_unscaledTime = s_levelLoad = 0;
            deltaTime = unscaledDeltaTime = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
            frameCount = 0;
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
        LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
    }

    public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }

    public static class Application
    {
        static string s_persistent;
        /// <summary>Host flag: set by Quit().</summary>
        public static bool QuitCalled { get; set; }
        /// <summary>Host record: the URLs passed to OpenURL, in order.</summary>
        public static readonly System.Collections.Generic.List<string> OpenedURLs = new System.Collections.Generic.List<string>();

        public static void Quit() { QuitCalled = true; }
        public static void Quit(int exitCode) { QuitCalled = true; }
        public static void OpenURL(string url) { OpenedURLs.Add(url); }

        /// <summary>Host-settable. Default: a fresh folder for this process under the temp folder.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (s_persistent == null)
                    s_persistent = Path.Combine(Path.GetTempPath(), "unity-standin-" + Environment.ProcessId);
                Directory.CreateDirectory(s_persistent);
                return s_persistent;
            }
            set { s_persistent = value; PlayerPrefs.HostReset(); }
        }
        public static string dataPath { get; set; } = AppContext.BaseDirectory.TrimEnd('/', '\\');
        public static string streamingAssetsPath => Path.Combine(dataPath, "StreamingAssets");
        public static string temporaryCachePath => Path.GetTempPath();
        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.Normal;
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static bool isPlaying => true;
        public static bool isEditor => false;
        public static bool isMobilePlatform => platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer;
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; } = -1;
        public static string version { get; set; } = "1.0";
        public static string productName { get; set; } = "";
        public static string companyName { get; set; } = "";
        public static string identifier { get; set; } = "";

        internal static void HostReset() { QuitCalled = false; OpenedURLs.Clear(); }
    }

    public static class Debug
    {
        /// <summary>Host: where log lines go (default Console.Out; null silences).</summary>
        public static TextWriter HostLog = Console.Out;
        public static bool isDebugBuild => true;

        static void Write(string level, object message)
        {
            var w = HostLog;
            if (w == null) return;
            w.WriteLine(level == null ? (message?.ToString() ?? "Null") : level + ": " + (message?.ToString() ?? "Null"));
        }
        public static void Log(object message) => Write(null, message);
        public static void Log(object message, Object context) => Write(null, message);
        public static void LogFormat(string format, params object[] args) => Write(null, string.Format(format, args));
        public static void LogWarning(object message) => Write("Warning", message);
        public static void LogWarning(object message, Object context) => Write("Warning", message);
        public static void LogWarningFormat(string format, params object[] args) => Write("Warning", string.Format(format, args));
        public static void LogError(object message) => Write("Error", message);
        public static void LogError(object message, Object context) => Write("Error", message);
        public static void LogErrorFormat(string format, params object[] args) => Write("Error", string.Format(format, args));
        public static void LogException(Exception exception) => Write("Exception", exception);
        public static void LogException(Exception exception, Object context) => Write("Exception", exception);
        public static void Assert(bool condition) { if (!condition) Write("Assert", "Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) Write("Assert", message); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f) { }
        public static void Break() { }
    }
}
