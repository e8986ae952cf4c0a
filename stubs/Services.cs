// Stand-in for the Unity engine's services (Time, Screen, Input, GUI, PlayerPrefs, Application,
// TouchScreenKeyboard): written from what the game's scripts call. The host feeds input and reads what the GUI
// drew through Engine; preferences are stored for real in a plain text file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale { get; set; } = 1;
        public static float deltaTime { get; private set; }
        /// <summary>
        /// Returns the raw step with no smoothing over past frames, unlike the engine.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }

        internal static void Advance(float step)
        {
            // Grows only by the step the host passes in, not by wall-clock time as in the engine,
            // so it is unaffected by timeScale but not real time.
            realtimeSinceStartup += step;
            deltaTime = step * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            timeScale = 1;
            deltaTime = time = realtimeSinceStartup = 0;
        }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1024;
        public static int height { get; internal set; } = 768;
    }

    public enum KeyCode { Escape, JoystickButton0, JoystickButton1, JoystickButton7, JoystickButton11 }

    public struct Touch
    {
        public Vector2 position;
        public int fingerId;
    }

    public static class Input
    {
        internal static readonly Dictionary<string, float> heldAxes = new Dictionary<string, float>();
        internal static Dictionary<string, float> nextAxes = new Dictionary<string, float>();
        static Dictionary<string, float> frameAxes = new Dictionary<string, float>();
        internal static HashSet<string> nextKeys = new HashSet<string>();
        static HashSet<string> keysDown = new HashSet<string>(), keysUp = new HashSet<string>();
        internal static List<Touch> nextTouches = new List<Touch>();
        static List<Touch> touches = new List<Touch>();

        // A key is down in the frame it is pressed and up in the next; touches and tapped axes last one frame.
        internal static void BeginFrame()
        {
            keysUp = keysDown;
            keysDown = nextKeys;
            nextKeys = new HashSet<string>();
            frameAxes = nextAxes;
            nextAxes = new Dictionary<string, float>();
            touches = nextTouches;
            nextTouches = new List<Touch>();
        }

        internal static void Reset()
        {
            heldAxes.Clear();
            nextAxes.Clear();
            frameAxes.Clear();
            nextKeys.Clear();
            keysDown.Clear();
            keysUp.Clear();
            nextTouches.Clear();
            touches.Clear();
        }

        /// <summary>
        /// The value comes back as the host fed it, with no smoothing, sensitivity or dead zone
        /// such as the engine's input settings apply.
        /// </summary>
        public static float GetAxis(string axisName) =>
            frameAxes.TryGetValue(axisName, out var v) || heldAxes.TryGetValue(axisName, out v) ? v : 0;

        public static bool GetKeyDown(KeyCode key) => GetKeyDown(key.ToString());
        /// <summary>
        /// An unknown key name simply gives false here, where the engine's string overload throws.
        /// </summary>
        public static bool GetKeyDown(string name) => keysDown.Contains(name.ToLowerInvariant());
        public static bool GetKeyUp(KeyCode key) => GetKeyUp(key.ToString());
        public static bool GetKeyUp(string name) => keysUp.Contains(name.ToLowerInvariant());
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        public static void LoadLevel(string name) => Engine.pendingLevel = name;
        public static void Quit() => Engine.quitRequested = true;

        public static void OpenURL(string url)
        {
            // The URL is recorded and printed, not opened in a browser as in the engine.
            Engine.OpenedUrls.Add(url);
            Engine.Print("open " + url);
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        // One "kind|key|value" line a key, kinds i, f and s.
        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null && loadedFrom == Engine.PrefsPath) return values;
                loadedFrom = Engine.PrefsPath;
                values = new Dictionary<string, string>();
                if (File.Exists(loadedFrom))
                    foreach (var line in File.ReadAllLines(loadedFrom))
                    {
                        var parts = line.Split('|', 3);
                        if (parts.Length == 3) values[parts[0] + "|" + parts[1]] = parts[2].Replace("\\n", "\n").Replace("\\\\", "\\");
                    }
                return values;
            }
        }

        static string Get(string kind, string key) => Values.TryGetValue(kind + "|" + key, out var v) ? v : null;

        // The menu stores some values on every frame: the file is written only when one changes.
        static void Set(string kind, string key, string value)
        {
            if (Get(kind, key) == value) return;
            Values.Remove("i|" + key);
            Values.Remove("f|" + key);
            Values.Remove("s|" + key);
            Values[kind + "|" + key] = value;
            // Unlike the engine, which writes preferences on Save or on quit, every change is
            // written to the file at once.
            File.WriteAllLines(loadedFrom, Values.Select(p => p.Key + "|" + p.Value.Replace("\\", "\\\\").Replace("\n", "\\n")));
        }

        public static int GetInt(string key, int defaultValue) => Get("i", key) is string v ? int.Parse(v) : defaultValue;
        public static float GetFloat(string key, float defaultValue) =>
            Get("f", key) is string v ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : defaultValue;
        public static string GetString(string key, string defaultValue) => Get("s", key) ?? defaultValue;
        public static void SetInt(string key, int value) => Set("i", key, value.ToString());
        public static void SetFloat(string key, float value) => Set("f", key, value.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set("s", key, value);
    }

    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor;
    }

    public class GUIStyle
    {
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
        public GUIStyleState focused = new GUIStyleState();
        public GUIStyleState active = new GUIStyleState();
    }

    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    // What one GUI call drew in a frame, for the host to print.
    public class GUIDrawn
    {
        public string Kind;
        public string Text;
        public Color Color;
        public Rect Position;
        public int Depth;
    }

    public static class GUI
    {
        public static Color color { get; set; } = Color.white;
        public static int depth { get; set; }

        internal static List<GUIDrawn> frame = new List<GUIDrawn>();

        static void Draw(string kind, Rect position, string text) =>
            frame.Add(new GUIDrawn { Kind = kind, Text = text, Color = color, Position = position, Depth = depth });

        /// <summary>
        /// The style is ignored here and in Box; only kind, text, colour, rectangle and depth are
        /// recorded, nothing is rendered.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) => Draw("label", position, text);
        public static void Box(Rect position, string text, GUIStyle style) => Draw("box", position, text);
        public static void DrawTexture(Rect position, Texture image) => Draw("texture", position, image == null ? "" : image.name);
        /// <summary>
        /// The scale mode is ignored.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) => DrawTexture(position, image);
        /// <summary>
        /// Empty here: no control gets the name, so nothing can later be focused by it as in the
        /// engine.
        /// </summary>
        public static void SetNextControlName(string name) { }

        public static bool Button(Rect position, string text) => Button(position, text, null);

        // True once, in the frame after the host clicked a button with this text.
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Draw("button", position, text);
            if (Engine.click != text) return false;
            Engine.click = null;
            return true;
        }

        public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
        {
            // Text the host typed replaces the whole field, cut to maxLength, instead of being
            // edited at a caret as in the engine.
            if (Engine.typed != null)
            {
                text = Engine.typed.Length > maxLength ? Engine.typed.Substring(0, maxLength) : Engine.typed;
                Engine.typed = null;
            }
            Draw("field", position, text);
            return text;
        }
    }

    // The device's on-screen keyboard: what the host types goes into the one that is open.
    public class TouchScreenKeyboard
    {
        internal static TouchScreenKeyboard current;
        public string text = "";

        /// <summary>
        /// No keyboard is shown; the new instance just becomes current, replacing any earlier one.
        /// </summary>
        public static TouchScreenKeyboard Open(string text) => current = new TouchScreenKeyboard { text = text };
    }
}
