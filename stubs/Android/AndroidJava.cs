// Stand-in for the engine's bridge to Java on Android (AndroidJavaClass, AndroidJavaObject). It is a
// stand-in of a plain device with no other apps installed: every call is recorded (StandInCalls) and
// answers a default value: 0, false, an empty string, an empty list (its "size" is 0), or a Java
// object that answers the same way. An array answer has one object per element of the call's array
// argument (as getProcessMemoryInfo(pids) has one per pid), else none.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        private static readonly List<string> calls = new List<string>();
        private readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            Record("new " + className, args);
        }

        internal AndroidJavaObject(string className, bool record)
        {
            this.className = className;
        }

        // Stand-in only: the calls made on the device, one line each, e.g.
        // "com.example.Plugin.requestPermission(android.permission.CAMERA)".
        public static List<string> StandInCalls
        {
            get
            {
                lock (calls)
                {
                    return calls.ToList();
                }
            }
        }

        public static void StandInReset()
        {
            lock (calls)
            {
                calls.Clear();
            }
        }

        // Stand-in only: what the Java side does with UnityPlayer.UnitySendMessage, a message to the
        // named object. False when there is no such object.
        public static bool StandInUnitySendMessage(string gameObjectName, string methodName, string message)
        {
            GameObject receiver = GameObject.Find(gameObjectName);
            if (receiver == null)
            {
                Debug.LogWarning("UnitySendMessage: no object named " + gameObjectName);
                return false;
            }
            receiver.SendMessage(methodName, message);
            return true;
        }

        public void Call(string methodName, params object[] args)
        {
            Record(className + "." + methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Record(className + "." + methodName, args);
            return Answer<T>(className + "." + methodName + "()", args);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Record(className + "." + methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            Record(className + "." + methodName, args);
            return Answer<T>(className + "." + methodName + "()", args);
        }

        public T Get<T>(string fieldName)
        {
            return Answer<T>(className + "." + fieldName, new object[0]);
        }

        public T GetStatic<T>(string fieldName)
        {
            return Answer<T>(className + "." + fieldName, new object[0]);
        }

        private static T Answer<T>(string source, object[] args)
        {
            return (T)Answer(typeof(T), source, args);
        }

        private static object Answer(Type type, string source, object[] args)
        {
            if (type == typeof(string))
            {
                return string.Empty;
            }
            if (type == typeof(AndroidJavaClass))
            {
                return new AndroidJavaClass(source);
            }
            if (type == typeof(AndroidJavaObject))
            {
                return new AndroidJavaObject(source, false);
            }
            if (type.IsArray)
            {
                Array input = args.OfType<Array>().FirstOrDefault();
                Type element = type.GetElementType();
                Array answer = Array.CreateInstance(element, input != null ? input.Length : 0);
                for (int i = 0; i < answer.Length; i++)
                {
                    answer.SetValue(Answer(element, source + "[" + i + "]", new object[0]), i);
                }
                return answer;
            }
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }

        private static void Record(string call, object[] args)
        {
            string line = call + "(" + string.Join(", ", (args ?? new object[0]).Select(Describe)) + ")";
            lock (calls)
            {
                calls.Add(line);
            }
        }

        private static string Describe(object arg)
        {
            if (arg == null)
            {
                return "null";
            }
            if (arg is string)
            {
                return (string)arg;
            }
            if (arg is IEnumerable items)
            {
                return "[" + string.Join(", ", items.Cast<object>().Select(Describe)) + "]";
            }
            AndroidJavaObject javaObject = arg as AndroidJavaObject;
            return javaObject != null ? javaObject.className : arg.ToString();
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, false)
        {
        }
    }
}
