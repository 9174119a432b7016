// Stand-in for the Unity engine's services: Debug, Application, PlayerPrefs, Random, Screen, Input,
// SystemInfo, Resources and JsonUtility. The data folder is UNITY_PERSISTENT_DATA_PATH.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    public enum StackTraceLogType
    {
        None,
        ScriptOnly,
        Full
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Return = 13,
        Escape = 27,
        Space = 32
    }

    public static class Debug
    {
        private static readonly object gate = new object();

        public static void Log(object message)
        {
            Write(LogType.Log, message);
        }

        public static void LogWarning(object message)
        {
            Write(LogType.Warning, message);
        }

        public static void LogError(object message)
        {
            Write(LogType.Error, message);
        }

        public static void LogException(Exception exception)
        {
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace);
        }

        private static void Write(LogType type, object message, string stackTrace = "")
        {
            string text = message == null ? "Null" : message.ToString();
            lock (gate)
            {
                Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
                if (!string.IsNullOrEmpty(stackTrace))
                {
                    Console.WriteLine(stackTrace);
                }
            }
            Application.RaiseLog(text, stackTrace, type);
        }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>
        /// Always Android in this stub, whatever the host runs on; Unity reports the platform that
        /// is actually running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "sticker-album");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            LogCallback callback = logMessageReceived;
            if (callback != null)
            {
                callback(condition, stackTrace, type);
            }
        }

        /// <summary>
        /// Records the URL in Engine.OpenedUrls and logs it instead of opening it, as Unity does.
        /// </summary>
        public static void OpenURL(string url)
        {
            lock (Engine.OpenedUrls)
            {
                Engine.OpenedUrls.Add(url);
            }
            Debug.Log("Application.OpenURL: " + url);
        }

        /// <summary>
        /// Only logs and sets Engine.QuitRequested; Unity's Quit shuts the player down.
        /// </summary>
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.QuitRequested = true;
        }

        /// <summary>
        /// Empty in this stub, so stack trace settings have no effect, unlike Unity, which applies
        /// them to later log messages.
        /// </summary>
        public static void SetStackTraceLogType(LogType logType, StackTraceLogType stackTraceType)
        {
        }
    }

    // PlayerPrefs kept as a JSON file in the data folder.
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        private static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(FilePath)
                        ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, object>();
                }
                return values;
            }
        }

        internal static void Reload()
        {
            values = null;
        }

        public static void SetInt(string key, int value) { Values[key] = (long)value; }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is long l ? (int)l : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            object value;
            return Values.TryGetValue(key, out value) && value is string s ? s : defaultValue;
        }

        /// <summary>
        /// Values set earlier live only in memory until Save writes the whole dictionary; this stub
        /// does not save on quit, unlike Unity, which writes PlayerPrefs when the application
        /// quits.
        /// </summary>
        public static void Save()
        {
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values, Formatting.Indented));
        }
    }

    public static class Random
    {
        private static System.Random generator = new System.Random();

        public static float value
        {
            get { return (float)generator.NextDouble(); }
        }

        public static int Range(int min, int max)
        {
            return max <= min ? min : generator.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            return min + (float)generator.NextDouble() * (max - min);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed, settable sizes in this stub; Unity's Screen.width and height are read-only and
        /// come from the device.
        /// </summary>
        public static int width { get; set; } = 1536;
        public static int height { get; set; } = 2731;
    }

    public static class Input
    {
        public static bool multiTouchEnabled { get; set; } = true;

        public static bool GetKeyUp(KeyCode key)
        {
            return Engine.keysUp.Contains(key);
        }
    }

    public static class SystemInfo
    {
        // A device id made once and kept in the data folder, as a device keeps its id.
        public static string deviceUniqueIdentifier
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, "device-id");
                if (!File.Exists(path))
                {
                    File.WriteAllText(path, Guid.NewGuid().ToString("N"));
                }
                return File.ReadAllText(path).Trim();
            }
        }

        public static string operatingSystem
        {
            // A fixed string here; Unity describes the device's real operating system.
            get { return "Android OS 9 / API-28"; }
        }
    }

    // Resources.Load reads the JSON assets that the build copies next to the game in Resources/.
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type type)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!File.Exists(file))
            {
                return null;
            }
            string json = File.ReadAllText(file);
            Object asset = (Object)Activator.CreateInstance(type, true);
            JsonUtility.FromJsonOverwrite(json, asset);
            asset.name = Path.GetFileName(path);
            return asset;
        }
    }

    // JsonUtility: the serialized fields of an object (public or [SerializeField]) as JSON.
    public static class JsonUtility
    {
        private class FieldResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                List<MemberInfo> members = new List<MemberInfo>();
                for (Type t = objectType; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
                {
                    members.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true))));
                }
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                property.Readable = true;
                property.Writable = true;
                return property;
            }
        }

        private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldResolver(),
            MissingMemberHandling = MissingMemberHandling.Ignore,
            ObjectCreationHandling = ObjectCreationHandling.Replace
        };

        public static T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, settings);
        }

        public static void FromJsonOverwrite(string json, object target)
        {
            JsonConvert.PopulateObject(json, target, settings);
        }
    }
}
