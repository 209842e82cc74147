// Stand-in for the game engine's value types and static services (Vector3, Color, Mathf,
// Random, Time, Screen, Application, SystemInfo, Debug, Resources, GUI). Plain values; the
// services log what a device would do.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public float sqrMagnitude { get { return x * x + y * y + z * z; } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-10f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object o) { return o is Vector3 v && v == this; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color green { get { return new Color(0, 1, 0); } }
        public static Color blue { get { return new Color(0, 0, 1); } }
        public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }
        public static Color cyan { get { return new Color(0, 1, 1); } }
        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
        public static bool operator ==(Color x, Color y) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
        public static bool operator !=(Color x, Color y) { return !(x == y); }
        public override bool Equals(object o) { return o is Color c && c == this; }
        public override int GetHashCode() { return r.GetHashCode() ^ g.GetHashCode() ^ b.GetHashCode(); }
        /// <summary>
        /// Known colours print by name here, such as red, while Unity prints every colour as RGBA
        /// values.
        /// </summary>
        public override string ToString()
        {
            foreach (var p in new[] { "white", "red", "green", "blue", "yellow", "cyan", "gray" })
                if ((Color)typeof(Color).GetProperty(p).GetValue(null) == this) return p;
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F2}, {1:F2}, {2:F2}, {3:F2})", r, g, b, a);
        }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;
        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
        public static float Abs(float f) { return Math.Abs(f); }
    }

    public static class Random
    {
        /// <summary>The engine's generator; the host or a test may seed it.</summary>
        public static System.Random Source = new System.Random();
        public static float Range(float min, float max) { return min + (float)Source.NextDouble() * (max - min); }
        public static int Range(int min, int max) { return max <= min ? min : Source.Next(min, max); }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale = 1f;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int sleepTimeout = SleepTimeout.SystemSetting;
        /// <summary>
        /// A fixed 640 by 1136 screen here, while Unity reports the real screen size.
        /// </summary>
        public static int width = 640, height = 1136;
    }

    public enum RuntimePlatform { WindowsEditor, IPhonePlayer, Android, OSXEditor, LinuxPlayer }

    public enum SystemLanguage { English, Russian, Unknown }

    public static class Application
    {
        public static bool isPlaying = true;
        /// <summary>
        /// Fixed at Android here whatever machine runs it, while Unity reports the platform the
        /// player runs on.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.Android;
        /// <summary>Set by the host (--language); by default the machine's culture.</summary>
        public static SystemLanguage systemLanguage =
            CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ru" ? SystemLanguage.Russian : SystemLanguage.English;
        public static string persistentDataPath = System.IO.Path.GetTempPath();
        public static readonly List<string> OpenedUrls = new List<string>();

        /// <summary>
        /// Only records and logs the address here, while Unity opens it.
        /// </summary>
        public static void OpenURL(string url)
        {
            OpenedUrls.Add(url);
            Debug.Log("OpenURL " + url);
        }
        /// <summary>
        /// Only logs and sets Engine.QuitRequested here, leaving the stop to whatever reads that
        /// flag, while Unity's Quit closes the player.
        /// </summary>
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.QuitRequested = true;
        }
        public static void LoadLevel(string name)
        {
            Debug.Log("LoadLevel " + name);
            Engine.RequestLevel(name);
        }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get
            {
                using (var sha = System.Security.Cryptography.SHA1.Create())
                    return Convert.ToHexString(sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant();
            }
        }
    }

    public static class Debug
    {
        /// <summary>Development build flag; the host sets it with --development.</summary>
        public static bool isDebugBuild;
        /// <summary>Every log line, for the log outputs that listen.</summary>
        public static event Action<string> Logged;
        public static System.IO.TextWriter Output = Console.Error;

        static void Write(string level, object message)
        {
            string line = level + Convert.ToString(message, CultureInfo.InvariantCulture);
            Output.WriteLine(line);
            Logged?.Invoke(line);
        }
        public static void Log(object message) { Write("", message); }
        public static void LogWarning(object message) { Write("warning: ", message); }
        public static void LogError(object message) { Write("error: ", message); }
    }

    public static class Resources
    {
        public static void UnloadUnusedAssets() { }
    }

    public static class Social
    {
        public static void ShowAchievementsUI() { Debug.Log("Social: achievements UI"); }
    }

    public class GUIStyleState { public Color textColor; }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public GUIStyle() { }
        /// <summary>
        /// Copies only the normal text colour, while Unity's copy constructor copies the whole
        /// style.
        /// </summary>
        public GUIStyle(GUIStyle other) { normal.textColor = other.normal.textColor; }
    }

    public class GUISkin { public GUIStyle label = new GUIStyle(); }

    public static class GUI
    {
        internal static readonly List<string> drawn = new List<string>();
        public static GUISkin skin = new GUISkin();
        /// <summary>
        /// Only records the text, ignoring position and style, while Unity draws the label.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) { drawn.Add(text); }
    }

    public static class GUILayout
    {
        public static void Label(string text) { GUI.drawn.Add(text); }
    }
}
