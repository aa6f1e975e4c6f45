// Stand-in for the Unity engine's value types and static services (UnityEngine): vectors, colours,
// Time, Input, Random, Debug, PlayerPrefs, Application and the GUI label calls. Only the members the
// game calls, with the behaviour it relies on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static float Distance(Vector2 a, Vector2 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        public static Vector3 LerpUnclamped(Vector3 a, Vector3 b, float t) => a + (b - a) * t;
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red => new Color(1, 0, 0);
        public static Color white => new Color(1, 1, 1);
    }

    public enum KeyCode { None, Escape }
    public enum FontStyle { Normal, Bold }

    public static class Time
    {
        public const float frameLength = 1f / 60f;
        public static float timeScale = 1;
        /// <summary>
        /// deltaTime here is a fixed sixtieth of a second times timeScale, while Unity measures the
        /// real length of the last frame.
        /// </summary>
        public static float deltaTime => frameLength * timeScale;
        public static float unscaledDeltaTime => frameLength;
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    /// <summary>The host sets these for one frame (StandIn.Frame clears the one-frame flags).</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        internal static bool mouseUp, escapeDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
        public static bool GetKeyDown(KeyCode key) => key == KeyCode.Escape && escapeDown;
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static void InitState(int seed) { rng = new System.Random(seed); }
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
    }

    public static class Debug
    {
        public static void Log(object message) => StandIn.Print(message?.ToString());
        public static void LogError(object message) => StandIn.Print("Error: " + message);
    }

    public static class Application
    {
        public static int targetFrameRate;
    }

    /// <summary>Int values kept in PlayerPrefs.txt in the working directory, one "key=value" a line.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, int>();
                    if (File.Exists(FileName))
                        foreach (var line in File.ReadAllLines(FileName))
                        {
                            int eq = line.LastIndexOf('=');
                            if (eq > 0 && int.TryParse(line.Substring(eq + 1), out int v)) values[line.Substring(0, eq)] = v;
                        }
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int v) ? v : defaultValue;
        /// <summary>
        /// SetInt rewrites the whole file at once in this stub, while Unity keeps the change in
        /// memory until Save is called or the app quits.
        /// </summary>
        public static void SetInt(string key, int value) { Values[key] = value; Save(); }
        public static void DeleteAll() { values = new Dictionary<string, int>(); Save(); }
        public static void Save() => File.WriteAllLines(FileName, Values.Select(kv => kv.Key + "=" + kv.Value));
    }

    public class GUIStyleState { public Color textColor; }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public int fontSize;
        public FontStyle fontStyle;
    }

    public static class GUILayout
    {
        /// <summary>
        /// The style is ignored and the text is only recorded in StandIn.labels, while Unity draws
        /// the label on screen.
        /// </summary>
        public static void Label(string text, GUIStyle style = null) => StandIn.labels.Add(text);
    }
}
