// Stand-in for UnityEngine.Coroutine and the yield instructions: a coroutine is a stack of nested
// IEnumerators that the frame loop resumes by what it last yielded.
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

        public WaitForSeconds(float _seconds)
        {
            seconds = _seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum WakeReason
        {
            Frame,
            EndOfFrame
        }

        private readonly MonoBehaviour owner;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private float waitUntil = -1f;
        private bool waitEndOfFrame;
        private Coroutine waitFor;
        internal Coroutine(MonoBehaviour _owner, IEnumerator _routine)
        {
            owner = _owner;
            Root = _routine;
            stack.Push(_routine);
        }

        internal IEnumerator Root { get; }

        internal bool Finished { get; private set; }

        internal void Stop()
        {
            Finished = true;
            owner.coroutines.Remove(this);
        }

        /// <summary>Resumes the coroutine when what it waits for has come; once it has ended, stops it.</summary>
        internal void Step(WakeReason _reason)
        {
            if (Finished)
            {
                return;
            }
            if (waitEndOfFrame != (_reason == WakeReason.EndOfFrame))
            {
                return;
            }
            if (waitUntil >= 0f && Time.time < waitUntil)
            {
                return;
            }
            if (waitFor != null && !waitFor.Finished)
            {
                return;
            }
            waitUntil = -1f;
            waitEndOfFrame = false;
            waitFor = null;
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                // An exception thrown by the routine is not caught here, so it leaves Step and the
                // coroutine is not marked finished; in Unity such an exception is logged and the
                // coroutine ends.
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
                if (current is WaitForSeconds wait)
                {
                    waitUntil = Time.time + wait.seconds;
                }
                else if (current is WaitForEndOfFrame)
                {
                    waitEndOfFrame = true;
                }
                else if (current is Coroutine other)
                {
                    waitFor = other;
                }
                return;
            }
            Stop();
        }
    }
}
