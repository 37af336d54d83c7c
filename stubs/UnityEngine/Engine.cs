// Stand-in for the Unity engine (UnityEngine): Application, Screen, Time, Input, Event, PlayerPrefs,
// Resources and Debug. Their state is set by the host through UnityEngine.StandIn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Engine services here keep their state in in-process fields, while level loads, quitting and
    /// log output are handed to StandIn; no call here reads a real input device or changes a real
    /// display.
    /// </summary>
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Application
    {
        internal static string dataPath;
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; } = "";
        public static bool isWebPlayer { get { return false; } }

        /// <summary>The save folder the host set; by default save/ under the working directory. Created on demand.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = dataPath ?? Path.Combine(Directory.GetCurrentDirectory(), "save");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void LoadLevel(int index) { StandIn.RequestLevel(index); }
        public static void LoadLevel(string name)
        {
            int index = Array.IndexOf(StandIn.SceneNames, name);
            if (index < 0) Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
            else StandIn.RequestLevel(index);
        }
        public static void Quit() { StandIn.Quit(); }
        /// <summary>
        /// Only logs the address, whereas Unity opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1024;
        public static int height { get; private set; } = 768;
        public static bool fullScreen { get; set; }
        public static bool showCursor { get; set; } = true;
        /// <summary>
        /// A fixed list of two modes, whereas Unity reports the modes the display supports.
        /// </summary>
        public static Resolution[] resolutions { get; internal set; } =
        {
            new Resolution { width = 1024, height = 768, refreshRate = 60 },
            new Resolution { width = 1920, height = 1080, refreshRate = 60 },
        };
        /// <summary>
        /// The new size can be read back at once here; Unity applies a resolution switch only when
        /// the current frame has finished.
        /// </summary>
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
        internal static void Reset() { width = 1024; height = 768; fullScreen = false; showCursor = true; }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return down.Contains(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return up.Contains(KeyCode.Mouse0 + button); }
        public static bool anyKeyDown { get { return down.Count > 0; } }
        /// <summary>Forgets this frame's presses, as Unity does.</summary>
        public static void ResetInputAxes() { down.Clear(); up.Clear(); }
    }

    public enum EventType { MouseDown = 0, MouseUp = 1, MouseDrag = 3, KeyDown = 4, KeyUp = 5 }

    public class Event
    {
        public static Event current { get; internal set; }
        public EventType type;
        public KeyCode keyCode;
        public bool isKey { get { return type == EventType.KeyDown || type == EventType.KeyUp; } }
        public bool isMouse { get { return type == EventType.MouseDown || type == EventType.MouseUp || type == EventType.MouseDrag; } }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this dictionary for the life of the process, whereas Unity keeps
        /// them on disk between runs.
        /// </summary>
        internal static readonly Dictionary<string, object> store = new Dictionary<string, object>();
        public static bool HasKey(string key) { return store.ContainsKey(key); }
        public static void DeleteAll() { store.Clear(); }
        public static void SetString(string key, string value) { store[key] = value; }
        public static string GetString(string key) { object v; return store.TryGetValue(key, out v) && v is string ? (string)v : ""; }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        internal static readonly Dictionary<string, Type> kinds = new Dictionary<string, Type>();
        internal static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();

        /// <summary>The prefab the host registered for the path, else a blank placeholder of the kind
        /// registered for the path (or its folder), else null, as for a missing resource.</summary>
        public static Object Load(string path)
        {
            if (path == null) return null;
            Object found;
            if (prefabs.TryGetValue(path, out found) && found) return found;
            if (placeholders.TryGetValue(path, out found) && found) return found;
            Type kind = null;
            for (string p = path; kind == null && p.Length > 0; p = p.Contains("/") ? p.Substring(0, p.LastIndexOf('/')) : "")
                kinds.TryGetValue(p, out kind);
            if (kind == null) return null;
            string shortName = path.Substring(path.LastIndexOf('/') + 1);
            if (kind == typeof(GameObject))
            {
                GameObject blank = new GameObject(shortName);
                StandIn.MakeTemplate(blank);
                found = blank;
            }
            else
            {
                found = (Object)Activator.CreateInstance(kind);
                found.name = shortName;
            }
            placeholders[path] = found;
            return found;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { StandIn.Output.WriteLine(message); }
        /// <summary>
        /// Writes to the same output as Log with nothing marking it as an error, whereas Unity
        /// flags it as an error in its log.
        /// </summary>
        public static void LogError(object message) { StandIn.Output.WriteLine(message); }
    }

    /// <summary>Unity's key codes, with Unity's member names (key bindings are saved by name).</summary>
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Ampersand = 38, Quote = 39, LeftParen = 40,
        RightParen = 41, Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
        LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadPeriod = 266, KeypadDivide = 267, KeypadMultiply = 268, KeypadMinus = 269, KeypadPlus = 270,
        KeypadEnter = 271, KeypadEquals = 272,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279,
        PageUp = 280, PageDown = 281,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
        Numlock = 300, CapsLock = 301, ScrollLock = 302, RightShift = 303, LeftShift = 304, RightControl = 305,
        LeftControl = 306, RightAlt = 307, LeftAlt = 308, RightApple = 309, LeftApple = 310, LeftWindows = 311,
        RightWindows = 312, AltGr = 313, Help = 315, Print = 316, SysReq = 317, Break = 318, Menu = 319,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
    }
}
