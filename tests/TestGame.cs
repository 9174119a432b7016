using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets a fresh data folder and a clean engine, with the start's scenes registered.
/// </summary>
public class TestGame : IDisposable
{
    public readonly string DataPath;

    public TestGame()
    {
        DataPath = Path.Combine(Path.GetTempPath(), "sticker-album-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(DataPath);
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", DataPath);
        Environment.SetEnvironmentVariable("PARSE_SERVER_DATA", Path.Combine(DataPath, "parse-server.json"));
        Environment.SetEnvironmentVariable("UNITY_PING_HOST", "127.0.0.1");
        Engine.Reset();
        Program.RegisterScenes();
    }

    /// <summary>
    /// Runs frames of the given length for the given game seconds.
    /// </summary>
    public static void Run(float seconds, float frame = 0.1f)
    {
        for (float t = 0f; t < seconds - 1e-4f; t += frame)
        {
            Engine.Step(frame);
        }
    }

    public void Dispose()
    {
        Engine.Reset();
        try
        {
            Directory.Delete(DataPath, true);
        }
        catch (IOException)
        {
        }
    }
}
