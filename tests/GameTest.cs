using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a reset world and an empty data folder.
/// </summary>
public abstract class GameTest : IDisposable
{
    static GameTest()
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH",
            Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId));
        Console.SetError(TextWriter.Null);
    }

    protected GameTest()
    {
        Host.Reset();
        foreach (string file in Directory.GetFiles(Application.persistentDataPath)) File.Delete(file);
    }

    public void Dispose() => Host.Reset();
}
