// Stand-ins for the small kits the game calls: the sound kit (SoundManager), the analytics
// wrapper (FlurryWrapperController), the game services wrapper (GameCenter: the sign-in
// service is not rebuilt), and the two log outputs started in development builds
// (DebugHandler, EvneLor.Unity.Utils.LogOutput).
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>Groups of clips by name and one effects volume; effects play through the engine's audio log.</summary>
public static class SoundManager
{
    static readonly Dictionary<string, List<AudioClip>> groups = new Dictionary<string, List<AudioClip>>();
    static float volume = 1f;

    /// <summary>A clip of the group; a group with no clips gets a blank placeholder clip of its name.</summary>
    public static AudioClip LoadFromGroup(string group)
    {
        if (!groups.TryGetValue(group, out var clips)) groups[group] = clips = new List<AudioClip> { new AudioClip { name = group } };
        return clips[Random.Range(0, clips.Count)];
    }

    public static void PlaySFX(AudioClip clip)
    {
        Debug.Log("sfx: " + (clip != null ? clip.name : "none") + " at volume " + volume);
    }

    public static float GetVolume() { return volume; }
    public static void SetVolume(float value) { volume = value; }
}

public class FlurryWrapperController
{
    public static readonly FlurryWrapperController Instance = new FlurryWrapperController();
    public readonly List<KeyValuePair<string, Dictionary<string, string>>> Events = new List<KeyValuePair<string, Dictionary<string, string>>>();

    public void logEvent(string name, Dictionary<string, string> parameters)
    {
        Events.Add(new KeyValuePair<string, Dictionary<string, string>>(name, parameters));
        var text = new List<string>();
        foreach (var p in parameters) text.Add(p.Key + "=" + p.Value);
        Debug.Log("analytics: " + name + " " + string.Join(" ", text));
    }
}

/// <summary>The game services wrapper; signing in is not rebuilt.</summary>
public class GameCenter { }

/// <summary>Echoes the engine's log to the console.</summary>
public static class DebugHandler
{
    static bool started;
    public static void Initialize()
    {
        if (started) return;
        started = true;
        Debug.Logged += line => System.Console.Out.WriteLine("[log] " + line);
    }
}

namespace EvneLor.Unity.Utils
{
    /// <summary>Writes the engine's log to output.log in the persistent data folder.</summary>
    public static class LogOutput
    {
        static bool started;
        public static string FilePath { get { return Path.Combine(Application.persistentDataPath, "output.log"); } }
        public static void Initialize()
        {
            if (started) return;
            started = true;
            Debug.Logged += line => File.AppendAllText(FilePath, line + "\n");
        }
    }
}
