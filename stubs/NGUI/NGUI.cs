// Stand-in for the NGUI user-interface kit: widgets (labels, sprites, grids, inputs), buttons
// with their click delegates, localized labels and the localization table. Nothing is drawn;
// the host reads the labels' text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int Changes { get; private set; }
    public void MarkAsChanged() { Changes++; }
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
}

public class UISprite : UIWidget
{
    public string spriteName = string.Empty;
    public float fillAmount = 1f;
}

public class UIAtlas : MonoBehaviour { }

public class UIInput : MonoBehaviour
{
    public string value = string.Empty;
}

/// <summary>Lays out its active children; here that only orders them by name.</summary>
public class UIGrid : MonoBehaviour
{
    public bool repositionNow;
    public int Repositions { get; private set; }

    public void Reposition()
    {
        repositionNow = false;
        Repositions++;
    }

    void Update()
    {
        if (repositionNow) Reposition();
    }
}

/// <summary>A method of a behaviour to call, by name, with optional fixed arguments.</summary>
public class EventDelegate
{
    public MonoBehaviour target;
    public string methodName;
    public object[] parameters;

    public EventDelegate(MonoBehaviour target, string methodName, params object[] parameters)
    {
        this.target = target;
        this.methodName = methodName;
        this.parameters = parameters;
    }

    public void Execute()
    {
        if (target == null) return;
        MethodInfo m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .First(x => x.Name == methodName && x.GetParameters().Length == parameters.Length);
        try
        {
            m.Invoke(target, parameters.Length == 0 ? null : parameters);
        }
        catch (TargetInvocationException e)
        {
            System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (var d in list.ToList()) d.Execute();
    }
}

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick()
    {
        if (enabled) EventDelegate.Execute(onClick);
    }
}

/// <summary>Keeps its label's text equal to the localized value of key.</summary>
public class UILocalize : MonoBehaviour
{
    public string key = string.Empty;

    void OnEnable()
    {
        Localization.Changed += Localize;
        Localize();
    }

    void OnDisable() { Localization.Changed -= Localize; }

    void OnDestroy() { Localization.Changed -= Localize; }

    void Localize()
    {
        var label = GetComponent<UILabel>();
        if (label != null && !string.IsNullOrEmpty(key)) label.text = Localization.Get(key);
    }
}

/// <summary>The localization table: Resources/Localization.csv, a header KEY,Language1,...</summary>
public static class Localization
{
    static string[] languages;
    static Dictionary<string, string[]> table;
    static string _language;
    internal static event Action Changed;

    /// <summary>The data file; by default Resources/Localization.csv beside the program.</summary>
    public static string FilePath = Path.Combine(AppContext.BaseDirectory, "Resources", "Localization.csv");

    /// <summary>The chosen language, kept in the player prefs as NGUI does.</summary>
    public static string language
    {
        get { return _language ?? (_language = PlayerPrefs.GetString("Language", "English")); }
        set
        {
            _language = value;
            PlayerPrefs.SetString("Language", value);
            Changed?.Invoke();
        }
    }

    /// <summary>Forgets the cached language, so the next read takes it from the prefs.</summary>
    public static void Reload() { _language = null; }

    static void Load()
    {
        table = new Dictionary<string, string[]>();
        var lines = File.ReadAllLines(FilePath);
        languages = Split(lines[0]).Skip(1).ToArray();
        foreach (var line in lines.Skip(1))
        {
            if (line.Trim().Length == 0) continue;
            var cells = Split(line);
            table[cells[0]] = cells.Skip(1).ToArray();
        }
    }

    static List<string> Split(string line)
    {
        var cells = new List<string>();
        var cell = new System.Text.StringBuilder();
        bool quoted = false;
        for (int i = 0; i < line.Length; i++)
        {
            char c = line[i];
            if (quoted)
            {
                if (c == '"' && i + 1 < line.Length && line[i + 1] == '"') { cell.Append('"'); i++; }
                else if (c == '"') quoted = false;
                else cell.Append(c);
            }
            else if (c == '"') quoted = true;
            else if (c == ',') { cells.Add(cell.ToString()); cell.Clear(); }
            else cell.Append(c);
        }
        cells.Add(cell.ToString());
        return cells;
    }

    /// <summary>The value of key in the current language; the key itself when there is none.</summary>
    public static string Get(string key)
    {
        if (table == null) Load();
        int column = Array.IndexOf(languages, language);
        if (table.TryGetValue(key, out var row) && column >= 0 && column < row.Length && row[column].Length > 0)
            return row[column].Replace("\\n", "\n");
        return key;
    }
}

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        if (go != null) go.SetActive(state);
    }

    public static void Destroy(UnityEngine.Object obj)
    {
        if (obj != null) UnityEngine.Object.Destroy(obj);
    }
}
