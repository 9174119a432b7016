// Stand-in for the Unity engine's UnityEvent family. Persistent calls are a scene's data (a target
// object and a method name) and are copied by Instantiate; runtime listeners are not.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        public object argument;
        public bool hasArgument;
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        public List<PersistentCall> persistentCalls = new List<PersistentCall>();
        [NonSerialized]
        protected List<Delegate> listeners = new List<Delegate>();

        // The host's side: what the editor's event list holds for a scene object.
        public void AddPersistentListener(Object target, string methodName)
        {
            persistentCalls.Add(new PersistentCall { target = target, methodName = methodName });
        }

        public void AddPersistentListener(Object target, string methodName, object argument)
        {
            persistentCalls.Add(new PersistentCall { target = target, methodName = methodName, argument = argument, hasArgument = true });
        }

        protected void InvokeAll(object[] args)
        {
            foreach (PersistentCall call in persistentCalls.ToList())
            {
                if (!call.target)
                {
                    continue;
                }
                object[] callArgs = call.hasArgument ? new[] { call.argument } : args;
                // The method is matched by name and parameter count only, falling back to a
                // parameterless one, whereas Unity binds a persistent call by its parameter types.
                System.Reflection.MethodInfo method = call.target.GetType().GetMethods()
                    .FirstOrDefault(m => m.Name == call.methodName && m.GetParameters().Length == callArgs.Length)
                    ?? call.target.GetType().GetMethods().First(m => m.Name == call.methodName && m.GetParameters().Length == 0);
                method.Invoke(call.target, method.GetParameters().Length == 0 ? null : callArgs);
            }
            foreach (Delegate listener in listeners.ToList())
            {
                listener.DynamicInvoke(args);
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            listeners.Remove(call);
        }

        public void Invoke()
        {
            InvokeAll(new object[0]);
        }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            listeners.Add(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            listeners.Remove(call);
        }

        public void Invoke(T0 arg0)
        {
            InvokeAll(new object[] { arg0 });
        }
    }
}
