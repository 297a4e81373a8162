using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One game a test: the scene that play/ builds, on a save file of the test's own, with Random
/// seeded. The log is kept; an exception in it fails the test.
/// </summary>
public sealed class Game : IDisposable
{
    public readonly string Prefs = Path.GetTempFileName();
    public readonly List<string> Log = new List<string>();

    /// <summary>Starts on a save holding these values, with the tutorial done unless it says otherwise.</summary>
    public Game(params (string key, object value)[] saved)
    {
        ObscuredPrefs.FilePath = Prefs;
        ObscuredPrefs.SetBool("CompleteTutorial", true);
        foreach ((string key, object value) in saved)
        {
            if (value is bool b)
                ObscuredPrefs.SetBool(key, b);
            else if (value is int i)
                ObscuredPrefs.SetInt(key, i);
            else
                ObscuredPrefs.SetString(key, (string)value);
        }
        Restart();
    }

    /// <summary>Quits and starts the program again on the same save.</summary>
    public void Restart()
    {
        Scene.Build(Prefs);
        UnityEngine.Random.InitState(7);
        Application.logMessageReceived += (condition, stackTrace, type) => Log.Add((type == LogType.Exception ? "error: " : "") + condition);
        Engine.Step();
    }

    /// <summary>Runs a command of play/ and fails on anything it prints but what show prints.</summary>
    public string Run(string command)
    {
        string output = Program.Run(command);
        Assert.True(command == "show" || output == "", output);
        return output;
    }

    public void Wait(float seconds)
    {
        Engine.Run(seconds);
    }

    /// <summary>Runs frames until the condition holds, failing after the time given.</summary>
    public void WaitUntil(Func<bool> condition, float seconds = 60f)
    {
        for (float t = 0f; !condition(); t += Engine.FrameTime)
        {
            Assert.True(t < seconds, "timed out");
            Engine.Step();
        }
    }

    public static List<Monster> Units
    {
        get { return MixManager.Instance.CurrentSpawnedMonster; }
    }

    public static List<Boss> Enemies
    {
        get { return FightManager.Instance.bossMobList; }
    }

    public bool Played(string clip)
    {
        return Log.Contains("sound " + clip);
    }

    public void Dispose()
    {
        File.Delete(Prefs);
        Assert.DoesNotContain(Log, line => line.StartsWith("error"));
    }
}
