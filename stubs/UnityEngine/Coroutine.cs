// Stand-in for the Unity engine's coroutines and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public void Reset()
        {
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate)
        {
            this.predicate = predicate;
        }

        public override bool keepWaiting
        {
            get { return !predicate(); }
        }
    }

    /// <summary>
    /// Only isDone is modelled here. Unity's AsyncOperation also has progress, allowSceneActivation
    /// and a completed event, and none of these exist in this stub.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    // A running coroutine: a stack of enumerators (a yielded IEnumerator runs nested) and what it waits for.
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal string methodName;
        internal bool done;
        internal int steppedFrame = -1;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private object waitFor;
        private float resumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
            stack.Push(routine);
        }

        internal bool WaitsForEndOfFrame
        {
            get { return waitFor is WaitForEndOfFrame; }
        }

        internal void Stop()
        {
            done = true;
            owner.coroutines.Remove(this);
        }

        internal bool Ready(bool endOfFrame)
        {
            if (done)
            {
                return false;
            }
            if (endOfFrame)
            {
                return waitFor is WaitForEndOfFrame;
            }
            if (waitFor is WaitForEndOfFrame || steppedFrame == Time.frameCount)
            {
                return false;
            }
            if (waitFor is WaitForSeconds)
            {
                return Time.time >= resumeAt;
            }
            if (waitFor is Coroutine c)
            {
                return c.done;
            }
            if (waitFor is AsyncOperation op)
            {
                return op.isDone;
            }
            if (waitFor is IEnumerator custom)
            {
                return !custom.MoveNext();
            }
            // Any other yield, WaitForFixedUpdate included, resumes at the next frame's coroutine
            // pass, as null does. Unity resumes WaitForFixedUpdate after the fixed-step physics
            // update, which this loop never runs.
            return true;
        }

        // Runs the coroutine up to its next yield.
        internal void Step()
        {
            waitFor = null;
            steppedFrame = Time.frameCount;
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (done)
                {
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0)
                    {
                        Stop();
                        return;
                    }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested && !(current is CustomYieldInstruction))
                {
                    stack.Push(nested);
                    continue;
                }
                waitFor = current;
                if (current is WaitForSeconds wait)
                {
                    resumeAt = Time.time + wait.seconds;
                }
                return;
            }
        }
    }
}
