// The host's part: does what the engine's player does for this game and no more. It starts
// the scene, runs frames, takes the typed commands and prints what the game shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class Host
{
    /// <summary>One frame: 50 frames a second of game time.</summary>
    public const float Step = 0.02f;

    public SceneBuilder Scene { get; private set; }
    public bool Quit { get; private set; }

    static Dictionary<FieldInfo, object> statics;

    /// <summary>
    /// Starts the game as the player starts it: fresh statics, the save at prefsPath, the
    /// main scene, and the first frame.
    /// </summary>
    public Host(string prefsPath, string server = null, string language = null, bool development = false)
    {
        Engine.Reset();
        RestoreStatics();
        PlayerPrefs.Open(prefsPath);
        Localization.Reload();
        Debug.isDebugBuild = development;
        if (language != null) Application.systemLanguage = Enum.TryParse(language, true, out SystemLanguage known) ? known : SystemLanguage.Unknown;
        if (server != null)
        {
            if (!server.EndsWith("/")) server += "/";
            gConstants.urlTimeServer = server + "time?";
            gConstants.urlPromoServer = server + "promo?";
        }
        Unibiller.Inventory = gConstants.BuyList.Values;
        Engine.SceneLoader = level => Scene = SceneBuilder.Build();
        SceneBuilder.BuildLoading();
        Application.LoadLevel("Main");
        Frames(2);
    }

    /// <summary>Game statics as a new process has them: recorded once, put back at each start.</summary>
    static void RestoreStatics()
    {
        var fields = typeof(Game_Statistic).Assembly.GetTypes()
            .Where(t => !t.ContainsGenericParameters)
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            .Where(f => !f.IsLiteral && !f.IsInitOnly);
        if (statics == null)
        {
            statics = fields.ToDictionary(f => f, f => f.GetValue(null));
            return;
        }
        foreach (var kv in statics) kv.Key.SetValue(null, kv.Value);
    }

    public void Frame()
    {
        Engine.Frame(Step);
        if (Engine.QuitRequested) Exit();
    }

    public void Frames(int n)
    {
        for (int i = 0; i < n && !Quit; i++) Frame();
    }

    void Exit()
    {
        if (Quit) return;
        Engine.Broadcast("OnApplicationPause", true);
        Engine.Broadcast("OnApplicationQuit");
        PlayerPrefs.Save();
        Quit = true;
    }

    static GameObject FindActive(string name)
    {
        return Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    static string PathOf(GameObject go)
    {
        var names = new List<string>();
        for (var t = go.transform; t != null; t = t.parent) names.Insert(0, t.gameObject.name);
        return string.Join("/", names);
    }

    /// <summary>Runs one typed command and returns what it prints.</summary>
    public string Run(string line)
    {
        var words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || Quit) return string.Empty;
        string arg = words.Length > 1 ? words[1] : null;
        switch (words[0])
        {
            case "tap":
                int taps = arg == null ? 1 : int.Parse(arg, CultureInfo.InvariantCulture);
                for (int i = 0; i < taps && !Quit; i++)
                {
                    Input.InjectTouch(new Vector2(Screen.width / 2f, Screen.height / 2f));
                    Frame();
                }
                return string.Empty;
            case "wait":
                Frames((int)Math.Round(double.Parse(arg, CultureInfo.InvariantCulture) / Step));
                return string.Empty;
            case "click":
                var target = FindActive(arg);
                if (target == null) return "no active object " + arg + "\n";
                if (target.collider == null || !target.collider.enabled) return arg + " is not clickable now\n";
                target.SendMessage("OnClick");
                Frame();
                return string.Empty;
            case "type":
                var input = FindActive(arg)?.GetComponent<UIInput>();
                if (input == null) return "no active input " + arg + "\n";
                input.value = words.Length > 2 ? words[2] : string.Empty;
                return string.Empty;
            case "key":
                if (arg != "escape") return "unknown key " + arg + "\n";
                Input.InjectKey(KeyCode.Escape);
                Frame();
                return string.Empty;
            case "pause":
            case "resume":
                Engine.Broadcast("OnApplicationPause", words[0] == "pause");
                Frame();
                return string.Empty;
            case "show":
                return Show(words.Length > 1 ? line.Trim().Substring(5).Trim() : null);
            case "quit":
                Exit();
                return string.Empty;
            default:
                return "unknown command " + words[0] + "\n";
        }
    }

    /// <summary>Every active label as path: text (only paths containing filter), then what OnGUI draws.</summary>
    public string Show(string filter = null)
    {
        var lines = new List<string>();
        foreach (var go in Engine.Objects)
        {
            if (!go.activeInHierarchy) continue;
            var label = go.GetComponent<UILabel>();
            if (label == null || label.text.Length == 0) continue;
            var path = PathOf(go);
            if (filter == null || path.Contains(filter)) lines.Add(path + ": " + label.text.Replace("\n", " "));
        }
        if (filter == null) lines.AddRange(Engine.Draw().Select(t => "gui: " + t));
        return string.Join("\n", lines) + "\n";
    }

    /// <summary>The text of the active label at path (or whose path ends with it); null when none shows.</summary>
    public string Text(string path)
    {
        foreach (var go in Engine.Objects)
        {
            var label = go.GetComponent<UILabel>();
            if (label != null && label.text.Length > 0 && go.activeInHierarchy && (PathOf(go) == path || PathOf(go).EndsWith("/" + path))) return label.text;
        }
        return null;
    }
}
