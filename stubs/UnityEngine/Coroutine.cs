// Stand-in for Unity's coroutines and yield instructions (Unity engine): null waits a frame,
// WaitForSeconds scaled time, WaitForSecondsRealtime unscaled time, WaitForEndOfFrame the end of
// the frame; a yielded IEnumerator runs nested, a yielded Coroutine or AsyncOperation is waited for.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal readonly string methodName;
        object waitFor;
        int yieldFrame;
        float resumeTime;
        bool advancing;
        bool endOfFrameYield;
        /// <summary>
        /// Unity's Coroutine exposes no public members; done exists only in this stub and turns
        /// true once the routine has run to its end or been stopped.
        /// </summary>
        public bool done { get; private set; }

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.methodName = methodName;
            stack.Push(routine);
        }

        internal bool Runs(IEnumerator routine) { return stack.Count > 0 && stack.ToArray()[stack.Count - 1] == routine; }

        internal void Stop()
        {
            done = true;
            stack.Clear();
            owner.coroutines.Remove(this);
            EngineLoop.RemoveCoroutine(this);
        }

        internal bool ReadyAtEndOfFrame()
        {
            return !done && !advancing && waitFor is WaitForEndOfFrame && !(endOfFrameYield && yieldFrame == Time.frameCount);
        }

        internal bool ReadyInFrame()
        {
            if (done || advancing) return false;
            switch (waitFor)
            {
                case null:
                    return yieldFrame < Time.frameCount;
                case WaitForEndOfFrame _:
                    return false;
                case WaitForSeconds w:
                    return Time.time >= resumeTime - 1e-5f;
                case Coroutine other:
                    return other.done;
                case AsyncOperation op:
                    return op.isDone;
                default:
                    return yieldFrame < Time.frameCount;
            }
        }

        internal void Advance()
        {
            advancing = true;
            try
            {
                while (stack.Count > 0 && !done)
                {
                    IEnumerator top = stack.Peek();
                    bool moved;
                    try
                    {
                        moved = top.MoveNext();
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                        Stop();
                        return;
                    }
                    if (done) return;
                    if (!moved)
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
                    waitFor = current;
                    yieldFrame = Time.frameCount;
                    endOfFrameYield = EngineLoop.InEndOfFrame;
                    if (current is WaitForSeconds w) resumeTime = Time.time + w.seconds;
                    return;
                }
                if (!done) Stop();
            }
            finally
            {
                advancing = false;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }


    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float until;

        public WaitForSecondsRealtime(float time) { until = Time.realtimeSinceStartup + time; }

        public override bool keepWaiting => Time.realtimeSinceStartup < until - 1e-5f;
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }

        public override bool keepWaiting => !predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;

        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }

        public override bool keepWaiting => predicate();
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;

        internal void Complete()
        {
            progress = 1f;
            isDone = true;
        }
    }
}
