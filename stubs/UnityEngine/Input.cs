// Plain stand-in of Unity's Input, KeyCode, Cursor and Screen: input is state that the host sets between frames
// (Input.SetMousePosition, SetMouseButton, SetAxis, SetKey); "Down"/"Up" hold during the one frame after the change.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static Vector3 mouse;
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        // Held keys and mouse buttons (mouse button n is KeyCode.Mouse0 + n), and the frame count when each last changed.
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly Dictionary<KeyCode, int> changed = new Dictionary<KeyCode, int>();

        public static Vector3 mousePosition { get { return mouse; } }

        public static float GetAxis(string axisName)
        {
            float v;
            return axes.TryGetValue(axisName, out v) ? v : 0f;
        }

        // Unsmoothed axis: -1, 0 or 1 from the value the host set.
        public static float GetAxisRaw(string axisName)
        {
            float v = GetAxis(axisName);
            return v > 0f ? 1f : v < 0f ? -1f : 0f;
        }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && ChangedLastFrame(key); }

        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }

        // A change made while frame N is current (between frames or inside one) shows in frame N + 1.
        static bool ChangedLastFrame(KeyCode key)
        {
            int f;
            return changed.TryGetValue(key, out f) && Time.frameCount == f + 1;
        }

        // Host API (not Unity): set the input state the next frames see.
        public static void SetMousePosition(Vector3 position) { mouse = position; }

        public static void SetMouseButton(int button, bool down) { SetKey(KeyCode.Mouse0 + button, down); }

        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

        public static void SetKey(KeyCode key, bool down)
        {
            if (down == held.Contains(key)) return;
            if (down) held.Add(key); else held.Remove(key);
            changed[key] = Time.frameCount;
        }

        // Host API: forget all input (Engine.Reset calls it).
        public static void ResetState()
        {
            mouse = Vector3.zero;
            axes.Clear();
            held.Clear();
            changed.Clear();
            Cursor.ResetState();
        }
    }

    public enum KeyCode
    {
        RightControl = 305, LeftControl = 306,
        Mouse0 = 323
    }

    public enum CursorMode { }

    public static class Cursor
    {
        public static bool visible = true;

        // Host API (not Unity): what the last SetCursor set (null texture = the system cursor).
        public static Texture2D CurrentTexture { get; private set; }

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
        {
            CurrentTexture = texture;
        }

        internal static void ResetState()
        {
            visible = true;
            CurrentTexture = null;
        }
    }

    // Screen size in pixels: 1920x1080.
    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
    }
}
