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

        public static bool anyKey { get { return held.Count > 0; } }

        public static bool anyKeyDown
        {
            get
            {
                foreach (KeyCode k in held)
                    if (ChangedLastFrame(k)) return true;
                return false;
            }
        }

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
        public static bool GetKeyUp(KeyCode key) { return !held.Contains(key) && ChangedLastFrame(key); }

        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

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
            Screen.ResetState();
        }
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Ampersand = 38, Quote = 39,
        LeftParen = 40, RightParen = 41, Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
        LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadPeriod = 266, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        Numlock = 300, CapsLock, ScrollLock, RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        LeftCommand = 310, LeftWindows = 311, RightCommand = 309, RightWindows = 312,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
    }

    public enum CursorMode { Auto = 0, ForceSoftware = 1 }

    public enum CursorLockMode { None = 0, Locked = 1, Confined = 2 }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState = CursorLockMode.None;

        // Host API (not Unity): what the last SetCursor set (null texture = the system cursor).
        public static Texture2D CurrentTexture { get; private set; }
        public static Vector2 CurrentHotspot { get; private set; }

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
        {
            CurrentTexture = texture;
            CurrentHotspot = hotspot;
        }

        internal static void ResetState()
        {
            visible = true;
            lockState = CursorLockMode.None;
            CurrentTexture = null;
            CurrentHotspot = Vector2.zero;
        }
    }

    // Screen size in pixels; the host may set it (Unity's is read-only). Default 1920x1080.
    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;

        internal static void ResetState()
        {
            width = 1920;
            height = 1080;
        }
    }
}
