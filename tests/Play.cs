using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays through the example's scenes and frame loop, in test mode, each run on a fresh engine.
/// </summary>
public abstract class Play : IDisposable
{
    readonly List<string> files = new List<string>();

    protected static readonly string[] ToMarker = { "wait 3.1", "drive 0 1 2", "wait 3.1" };
    protected static readonly string[] LoadTruck = { "press ExcavatorPanel.OnPick", "wait 0.1", "press ExcavatorPanel.OnRelease", "wait 0.1",
        "press ExcavatorPanel.OnPick", "wait 0.1", "press ExcavatorPanel.OnRelease", "wait 0.1",
        "press ExcavatorPanel.OnPick", "wait 0.1", "press ExcavatorPanel.OnRelease", "wait 1.5" };
    protected static readonly string[] ToCars = { "wait 4", "press MenuPanel.OnStart", "wait 2.5" };

    /// <summary>
    /// Starts a run (in the stage scene when inGame) with PlayerPrefs in the file, or in memory.
    /// </summary>
    protected static string Start(bool inGame, string prefs, params string[][] commands)
    {
        Player.Start(true, inGame, prefs);
        return Run(commands);
    }

    protected static string Run(params string[][] commands)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        foreach (var part in commands)
        {
            Array.ForEach(part, Player.Do);
        }
        return output.ToString();
    }

    protected static string[] Do(params string[] commands) => commands;

    protected static string Screen => Player.Screen();

    protected string TempPrefs(string content = "")
    {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, content);
        files.Add(path);
        return path;
    }

    public void Dispose() => files.ForEach(File.Delete);
}
