using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is one world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a reset world and an empty data folder, and plays the example's scenes.
/// </summary>
public abstract class GameTest : IDisposable
{
    static GameTest()
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH",
            Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId));
    }

    protected GameTest()
    {
        Console.SetError(TextWriter.Null);
        Host.Reset();
        foreach (string file in Directory.GetFiles(Application.persistentDataPath)) File.Delete(file);
    }

    public void Dispose() => Host.Reset();

    /// <summary>Launches the game and chooses the level from the level menu.</summary>
    protected static void PlayLevel(int level = 2)
    {
        Scenes.Launch();
        Assert.True(Host.Click("Level" + level));
        Host.Wait(1);
    }

    /// <summary>What the game writes with Debug.Log from now on.</summary>
    protected static StringWriter Log()
    {
        StringWriter log = new StringWriter();
        Console.SetError(log);
        return log;
    }

    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static bool Shown(string canvas) => Get<Canvas>(canvas).enabled;

    protected static int Scene => SceneManager.GetActiveScene().buildIndex;
}
