using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the engine stand-in afresh on its own save folder.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string dataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    /// <summary>The errors and exceptions the game logged during the test.</summary>
    protected readonly List<string> errors = new List<string>();

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
        EngineLoop.Reset();
        UnityEngine.Random.InitState(7);
        Application.logMessageReceived += Log;
    }

    void Log(string message, string stackTrace, LogType type)
    {
        if (type == LogType.Error || type == LogType.Exception) errors.Add(message);
    }

    /// <summary>A save whose control tutorial was seen, so the game starts at the main menu.</summary>
    protected static void SeenTutorial()
    {
        PlayerPrefs.SetString("game_data", "{\"ShowControlTutorial\":true}");
    }

    /// <summary>Boots a save that has seen the tutorial: the main menu.</summary>
    protected static void BootToMenu()
    {
        SeenTutorial();
        Boot();
    }

    /// <summary>Loads the config tables through the game's ConfigDataManager.</summary>
    protected static void LoadConfig()
    {
        bool loaded = false;
        SingletonMono<ConfigDataManager>.I.Init(() => loaded = true);
        EngineLoop.Frames(2);
        Assert.True(loaded);
    }

    /// <summary>Boots the game through the host's scenes until it settles.</summary>
    protected static void Boot(float seconds = 5f)
    {
        Scenes.Boot();
        EngineLoop.Run(seconds);
    }

    /// <summary>A host command, then the frames of the given seconds.</summary>
    protected static void Do(string command, float seconds = 0f)
    {
        Commands.Run(command);
        EngineLoop.Run(seconds);
    }

    /// <summary>Runs frames until done holds, for at most the given seconds.</summary>
    protected static void RunUntil(Func<bool> done, float seconds)
    {
        for (int i = 0; i < seconds * 30 && !done(); i++) EngineLoop.Step();
        Assert.True(done());
    }

    public void Dispose()
    {
        Application.logMessageReceived -= Log;
        EngineLoop.Reset();
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", null);
        if (Directory.Exists(dataDir)) Directory.Delete(dataDir, true);
    }
}
