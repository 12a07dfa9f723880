// Stand-in for the Unity engine: coroutines and what they may wait on.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingOn;
        internal float resumeAt;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal bool Ready
        {
            get
            {
                switch (waitingOn)
                {
                    case Coroutine inner: return inner.done;
                    case CustomYieldInstruction custom: return !custom.keepWaiting;
                    case WaitForSeconds _: return Time.time >= resumeAt;
                    default: return true;
                }
            }
        }

        /// <summary>Runs the routine until it yields something to wait on, or ends.</summary>
        internal void Advance()
        {
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                if (!top.MoveNext())
                {
                    stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                waitingOn = current;
                if (current is WaitForSeconds wait)
                    resumeAt = Time.time + wait.seconds;
                return;
            }
            done = true;
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current { get { return null; } }

        public bool MoveNext() { return keepWaiting; }

        public void Reset() { }
    }
}
