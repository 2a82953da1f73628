using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh engine and an empty data folder for each test; Fresh() keeps the folder.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly string dataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Directory.CreateDirectory(dataDir);
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
        Environment.SetEnvironmentVariable("GAME_SDK_SETTINGS", null);
        Engine.Reset();
    }

    /// Runs the commands through the start and returns what they printed.
    protected static string Run(params string[] commands)
    {
        TextWriter old = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try { foreach (string c in commands) GameHost.Execute(c); }
        finally { Console.SetOut(old); }
        return output.ToString();
    }

    public void Dispose()
    {
        Engine.Reset();
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", null);
        try { Directory.Delete(dataDir, true); } catch (IOException) { }
    }
}
