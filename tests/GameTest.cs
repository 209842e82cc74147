using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A started game on a temp save, with the culture fixed and the engine's dice seeded.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly string Prefs = Path.GetTempFileName();
    protected readonly StringWriter Log = new StringWriter();
    protected Host Host;

    protected GameTest()
    {
        CultureInfo.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        Debug.Output = Log;
        Unibiller.Reset();
        Host = Start();
    }

    /// <summary>Starts the game again on the same save, as the player does after quitting.</summary>
    protected Host Start(string server = "http://127.0.0.1:1/", bool development = false, string language = "English")
    {
        UnityEngine.Random.Source = new System.Random(7);
        return Host = new Host(Prefs, server, language, development);
    }

    protected void Restart()
    {
        Run("quit");
        Start();
    }

    protected string Run(params string[] commands)
    {
        string output = string.Empty;
        foreach (var c in commands) output += Host.Run(c);
        return output;
    }

    protected string Text(string path) { return Host.Text(path); }

    /// <summary>Writes keys into the save before the next start.</summary>
    protected static void Save(params (string key, object value)[] values)
    {
        foreach (var (key, value) in values)
        {
            if (value is int i) PlayerPrefs.SetInt(key, i);
            else if (value is float f) PlayerPrefs.SetFloat(key, f);
            else if (value is bool b) PlayerPrefs.SetInt(key, b ? 1 : 0);
            else PlayerPrefs.SetString(key, Convert.ToString(value, CultureInfo.InvariantCulture));
        }
        PlayerPrefs.Save();
    }

    /// <summary>Gold enough to buy with, as if earned.</summary>
    protected void GiveGold(double gold)
    {
        Game_Statistic.Gold += gold;
        Run("wait 1.1");
    }

    public void Dispose()
    {
        Assert.Empty(Engine.Errors);
        File.Delete(Prefs);
    }
}
