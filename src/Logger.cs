using System.Collections.Generic;
using UnityEngine;
using System.Diagnostics;

public class Logger : MonoBehaviour
{
    struct FrameLog
    {
        public object obj;
        public int frame;
    }

    private static Logger _instance;

    private List<FrameLog> frameLog = new List<FrameLog>();
    private static GameObject consoleGameObject;
    #if DEVELOPMENT_BUILD || UNITY_EDITOR
    private static HashSet<uint> errors = new HashSet<uint>();
    #endif

    public static Logger Instance
    {
        get
        {
            if (_instance == null)
            {
                SetInstance();
            }

            return _instance;
        }
    }

    [RuntimeInitializeOnLoadMethod]
    static void SetInstance()
    {
        if (_instance == null)
        {
            consoleGameObject = new GameObject("RuntimeConsole", new System.Type[] { typeof(Logger) });
            DontDestroyOnLoad(consoleGameObject);
            _instance = consoleGameObject.GetComponent<Logger>();
        }
    }

    GUIStyle labelStyle = new GUIStyle();

    Texture2D GetColor(Color color)
    {
        var result = new Texture2D(1, 1);
        result.SetPixel(0, 0, color);
        result.Apply(true, true);
        result.name = "loggerColor";
        return result;
    }

    void Awake()
    {
        Application.logMessageReceived += LogReceived;
        labelStyle.normal.background = GetColor(new Color(0, 0.3f, 0.5f, 0.6f));
        labelStyle.normal.textColor = Color.white;

        Application.SetStackTraceLogType(LogType.Log, StackTraceLogType.None);
    }

    void OnDestroy()
    {
        Application.logMessageReceived -= LogReceived;
    }

    private void LogReceived(string message, string stackTrace, LogType type)
    {
        if (message.Contains("Could not connect to FCM") || message.Contains("ParsePushUnityHelper"))
        {
            return;
        }
    }

[Conditional("DEVELOPMENT_BUILD")]
    public static void DevLog(object obj, bool onlyCurrentFrame = false)
    {
        if (!onlyCurrentFrame)
        {
            UnityEngine.Debug.Log(obj);
        }
    }

    [Conditional("UNITY_EDITOR")]
    public static void EditorLog(object obj, bool onlyCurrentFrame = false)
    {
        if (!onlyCurrentFrame)
        {
            UnityEngine.Debug.Log(obj);
        }
    }

    [Conditional("UNITY_EDITOR")]
    public static void EditorLogWithTrace(object obj)
    {
        var stackTrace = System.Environment.StackTrace;
        int index = stackTrace.IndexOf("at", 10);
        if (index != -1)
        {
            stackTrace = stackTrace.Remove(0, index);
        }

        UnityEngine.Debug.Log(obj + " " + stackTrace);
    }
}
