using System;
using System.IO;
using System.Linq;
using System.Reflection;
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
        // The game's server work runs on pool threads: enough of them that none waits for one.
        System.Threading.ThreadPool.SetMinThreads(16, 16);
        DataPath = Path.Combine(Path.GetTempPath(), "sticker-album-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(DataPath);
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", DataPath);
        Environment.SetEnvironmentVariable("PARSE_SERVER_DATA", Path.Combine(DataPath, "parse-server.json"));
        Environment.SetEnvironmentVariable("UNITY_PING_HOST", "127.0.0.1");
        Engine.Reset();
        ResetStatics();
        Program.RegisterScenes();
    }

    /// <summary>
    /// A new process as the device would start it: the game's singletons and flags, and the
    /// stand-ins' state, are cleared.
    /// </summary>
    public static void ResetStatics()
    {
        Assembly game = typeof(GameManager).Assembly;
        foreach (Type type in game.GetTypes().Where(t => !t.ContainsGenericParameters))
        {
            ResetStatics(type);
            if (type.BaseType != null && type.BaseType.IsGenericType)
            {
                ResetStatics(type.BaseType);
            }
        }
        Parse.ParseClient.ServerUnreachable = false;
        UnityEngine.Purchasing.StandInStore.Reset();
        Firebase.Messaging.FirebaseMessaging.StandInReset();
        KidozSDK.Kidoz.StandInReset();
        AppsFlyer.StandInReset();
        LocalNotification.StandInReset();
        AndroidJavaObject.StandInReset();
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    private static void ResetStatics(Type type)
    {
        foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        {
            if (f.IsLiteral || f.IsInitOnly || f.FieldType == typeof(string))
            {
                continue;
            }
            if (f.FieldType == typeof(bool))
            {
                f.SetValue(null, false);
            }
            else if (!f.FieldType.IsValueType)
            {
                f.SetValue(null, null);
            }
        }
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

    /// <summary>
    /// Runs frames until the condition holds, giving the Parse stand-in's tasks real time too.
    /// </summary>
    public static void RunUntil(Func<bool> condition, float maxSeconds = 30f, float frame = 0.1f)
    {
        for (float t = 0f; t < maxSeconds && !condition(); t += frame)
        {
            Engine.Step(frame);
            System.Threading.Thread.Sleep(2);
        }
        Assert.True(condition(), "condition not reached in " + maxSeconds + " s of game time");
    }

    /// <summary>
    /// The Game scene as the start builds it, run until the loading screen is gone.
    /// </summary>
    public static GameManager StartGame()
    {
        Engine.LoadScene("Game");
        RunUntil(() => GameManager.Instance.isAllInited && !GameManager.Instance.LoadingScreen.activeSelf);
        return GameManager.Instance;
    }

    /// <summary>
    /// A player's click on the object's button, as the input module sends it.
    /// </summary>
    public static void Click(Component holder)
    {
        holder.GetComponent<UnityEngine.UI.Button>().OnPointerClick(new UnityEngine.EventSystems.PointerEventData(null));
    }

    /// <summary>
    /// The scene's object of that name, active or not.
    /// </summary>
    public static GameObject Find(string name)
    {
        return Engine.All<Transform>().First(t => t.name == name).gameObject;
    }

    /// <summary>
    /// The rows of a table of the Parse server stand-in's file.
    /// </summary>
    public static Newtonsoft.Json.Linq.JArray ServerRows(string table)
    {
        string path = Environment.GetEnvironmentVariable("PARSE_SERVER_DATA");
        Newtonsoft.Json.Linq.JObject data = File.Exists(path) ? Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(path)) : new Newtonsoft.Json.Linq.JObject();
        return (Newtonsoft.Json.Linq.JArray)data[table] ?? new Newtonsoft.Json.Linq.JArray();
    }

    public void Dispose()
    {
        // Server work still in flight ends in this test's world, not in the next test's.
        for (int i = 0; i < 40 || (i < 1000 && !Parse.ParseClient.StandInIdle); i++)
        {
            Engine.Step(0.05f);
            System.Threading.Thread.Sleep(5);
        }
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
