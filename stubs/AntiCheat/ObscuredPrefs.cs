// Stand-in for the anti-cheat kit's ObscuredPrefs and SpeedHackDetector. The prefs store
// through the engine's PlayerPrefs (no encryption is re-created); the detector compares two
// wall clocks and calls back only when one runs faster than the other.
using System;
using System.Diagnostics;
using System.Globalization;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
        public static int GetInt(string key, int defaultValue = 0) { return PlayerPrefs.GetInt(key, defaultValue); }
        public static void SetFloat(string key, float value) { PlayerPrefs.SetFloat(key, value); }
        public static float GetFloat(string key, float defaultValue = 0f) { return PlayerPrefs.GetFloat(key, defaultValue); }
        public static void SetDouble(string key, double value) { PlayerPrefs.SetString(key, value.ToString("R", CultureInfo.InvariantCulture)); }
        public static double GetDouble(string key, double defaultValue = 0)
        {
            return PlayerPrefs.HasKey(key) ? double.Parse(PlayerPrefs.GetString(key), CultureInfo.InvariantCulture) : defaultValue;
        }
        public static void SetBool(string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }
        public static bool GetBool(string key, bool defaultValue = false) { return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) != 0 : defaultValue; }
        public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }
        public static string GetString(string key, string defaultValue = "") { return PlayerPrefs.GetString(key, defaultValue); }
        public static void DeleteKey(string key) { PlayerPrefs.DeleteKey(key); }
        public static void Save() { PlayerPrefs.Save(); }
    }
}

namespace CodeStage.AntiCheat.Detectors
{
    public class SpeedHackDetector : MonoBehaviour
    {
        Action callback;
        float interval;
        int allowedFalsePositives, falsePositives;
        float nextCheck;
        readonly Stopwatch ticks = Stopwatch.StartNew();
        readonly DateTime startedAt = DateTime.UtcNow;

        /// <summary>
        /// Each call here creates a new detector object with its own callback, so two calls give
        /// two detectors that each check and call back on their own. The kit's detector instead
        /// keeps a single instance and reuses it when detection is started again.
        /// </summary>
        public static void StartDetection(Action callback, float interval, int maxFalsePositives)
        {
            var go = new GameObject("SpeedHackDetector");
            var d = go.AddComponent<SpeedHackDetector>();
            d.callback = callback;
            d.interval = interval;
            d.allowedFalsePositives = maxFalsePositives;
        }

        void Update()
        {
            if (Time.realtimeSinceStartup < nextCheck) return;
            nextCheck = Time.realtimeSinceStartup + interval;
            double monotonic = ticks.Elapsed.TotalSeconds, wall = (DateTime.UtcNow - startedAt).TotalSeconds;
            if (Math.Abs(monotonic - wall) > 1 && ++falsePositives > allowedFalsePositives && callback != null) callback();
        }
    }
}
