// Stand-in for Unity's Coroutine, YieldInstruction and WaitForSeconds: no engine runs here. A
// coroutine is a stack of IEnumerators stepped by EngineHost's frame loop; it waits a frame on
// `yield return null`, until Time.time passes on WaitForSeconds, until a WWW is done, or until a
// nested Coroutine ends; a yielded IEnumerator runs nested at once.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        object waitingOn;
        int sinceFrame;
        float resumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }

        internal bool Ready =>
            !done && sinceFrame < EngineHost.frame && waitingOn switch
            {
                WaitForSeconds _ => Time.time >= resumeAt,
                WWW w => w.isDone,
                Coroutine c => c.done,
                _ => true,
            };

        internal void Step()
        {
            while (!done)
            {
                if (stack.Count == 0) { done = true; return; }
                var top = stack.Peek();
                bool more = false, ok = false;
                EngineHost.Safely(() => { more = top.MoveNext(); ok = true; });
                if (!ok) { done = true; return; }
                if (!more) { stack.Pop(); continue; }
                var y = top.Current;
                if (y is IEnumerator nested) { stack.Push(nested); continue; }
                waitingOn = y;
                sinceFrame = EngineHost.frame;
                if (y is WaitForSeconds w) resumeAt = Time.time + w.seconds;
                return;
            }
        }
    }
}
