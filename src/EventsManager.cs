using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs actions queued from any thread (such as Parse task continuations) on the main thread.
/// </summary>
public class EventsManager : MonoBehaviour
{
    public static EventsManager instance;

    private readonly Queue<Action> queue = new Queue<Action>();

    void Awake()
    {
        instance = this;
    }

    public void QueueEvent(Action action)
    {
        lock (queue)
        {
            queue.Enqueue(action);
        }
    }

    void Update()
    {
        while (true)
        {
            Action action;
            lock (queue)
            {
                if (queue.Count == 0)
                {
                    return;
                }
                action = queue.Dequeue();
            }
            action();
        }
    }
}
