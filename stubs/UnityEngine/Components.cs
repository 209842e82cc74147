// Stand-in for the game engine's built-in components and services the scripts use: camera,
// colliders and raycasts, renderers, sound, animation, particles, input, player prefs, WWW and
// the coroutine yield instructions. Nothing is drawn or heard; plays are logged.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float depth;
        /// <summary>
        /// The ray starts at the screen point itself and always points along +z; Unity's projects
        /// the point through the camera.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 point) { return new Ray(point, new Vector3(0, 0, 1)); }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
    }

    /// <summary>Colliders have no shape here: a ray hits the first active, enabled one in the mask.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
        {
            // The ray's direction and the distance are ignored, and the hit is the first match in
            // component order; Unity's returns the nearest collider the ray meets within the
            // distance.
            var c = Engine.ActiveComponents().OfType<Collider>()
                .FirstOrDefault(x => x.enabled && (layerMask & (1 << x.gameObject.layer)) != 0);
            hit = new RaycastHit { collider = c, point = ray.origin };
            return c != null;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class AudioClip : Object
    {
        public float length = 1f;
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f, time;
        float startedAt = float.NegativeInfinity;
        /// <summary>
        /// Pitch and time have no effect: a sound counts as playing for clip.length seconds of real
        /// time after Play, while Unity's follows the actual playback.
        /// </summary>
        public bool isPlaying { get { return clip != null && Time.realtimeSinceStartup - startedAt < clip.length; } }
        public void Play()
        {
            startedAt = Time.realtimeSinceStartup;
            Debug.Log("audio: " + name + " plays " + (clip != null ? clip.name : "its sound"));
        }
        public void Stop() { startedAt = float.NegativeInfinity; }
    }

    public class AnimationClip : Object { }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// The flag stays true until Stop; in Unity, isPlaying turns false once a non-looping clip
        /// ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, int> Integers = new Dictionary<string, int>();
        public readonly List<string> Triggers = new List<string>();
        public void SetTrigger(string trigger) { Triggers.Add(trigger); }
        public void SetInteger(string key, int value) { Integers[key] = value; }
    }

    public class ParticleEmitter : Component
    {
        public int Emitted { get; private set; }
        public void Emit() { Emitted++; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { None, Escape }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    /// <summary>Input the host injects; it lasts one frame.</summary>
    public static class Input
    {
        static readonly List<Touch> touches = new List<Touch>();
        static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int i) { return touches[i]; }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
        public static void InjectTouch(Vector2 position) { touches.Add(new Touch { phase = TouchPhase.Began, position = position }); }
        public static void InjectKey(KeyCode key) { keysUp.Add(key); }
        internal static void EndFrame()
        {
            touches.Clear();
            keysUp.Clear();
        }
    }

    /// <summary>Player prefs kept in one file whose path the host sets.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static string path;

        /// <summary>Points the prefs at a file and loads it (a missing file is an empty save).</summary>
        public static void Open(string file)
        {
            path = file;
            values.Clear();
            if (!File.Exists(file)) return;
            foreach (var line in File.ReadAllLines(file))
            {
                int tab = line.IndexOf('\t');
                if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
            }
        }
        public static void Save()
        {
            if (path != null) File.WriteAllLines(path, values.Select(kv => kv.Key + "\t" + kv.Value));
        }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void SetInt(string key, int value) { values[key] = value.ToString(CultureInfo.InvariantCulture); }
        public static int GetInt(string key, int defaultValue = 0)
        {
            // A whole number stored with SetString is read back here; Unity keeps each key's type
            // and gives defaultValue for a key of another type.
            return values.TryGetValue(key, out var v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i) ? i : defaultValue;
        }
        public static void SetFloat(string key, float value) { values[key] = value.ToString("R", CultureInfo.InvariantCulture); }
        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return values.TryGetValue(key, out var v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : defaultValue;
        }
        public static void SetString(string key, string value) { values[key] = value; }
        public static string GetString(string key, string defaultValue = "")
        {
            return values.TryGetValue(key, out var v) ? v : defaultValue;
        }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>An HTTP GET; a coroutine that yields it resumes once the answer is in.</summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<string> request;
        string _error;
        public string url { get; }

        public WWW(string url)
        {
            this.url = url;
            request = client.GetStringAsync(url);
        }
        public bool isDone { get { return request.IsCompleted; } }
        public string text { get { return request.IsCompletedSuccessfully ? request.Result : string.Empty; } }
        public string error
        {
            get
            {
                if (!request.IsCompleted || request.IsCompletedSuccessfully) return null;
                return _error ?? (_error = request.Exception.GetBaseException().Message);
            }
        }
        internal void Wait()
        {
            try { request.Wait(TimeSpan.FromSeconds(10)); } catch (AggregateException) { }
        }
    }
}
