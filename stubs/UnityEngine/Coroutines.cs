// Stand-in for UnityEngine's coroutines and yield instructions (the engine can't be had):
// null or a number waits one frame, WaitForSeconds waits game time, WaitForEndOfFrame waits
// for the end of the frame, an IEnumerator or Coroutine runs nested to its end, and
// AsyncOperation / WWW / custom instructions wait until done. A coroutine that throws is
// logged and ends.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;
        public WaitForSeconds(float seconds) { m_seconds = seconds; }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    /// <summary>An operation that finishes after a number of frames (PlayerLoop steps it); progress
    /// is 0 at first, 0.9 while a longer one is under way, then 1.</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal static readonly List<AsyncOperation> s_pending = new List<AsyncOperation>();
        readonly int m_startFrame = Time.frameCount;
        int m_frames;
        Action m_complete;

        public bool isDone { get; private set; }
        public float progress { get; private set; }

        internal AsyncOperation(int frames, Action complete)
        {
            m_frames = frames;
            m_complete = complete;
            s_pending.Add(this);
        }

        internal static void StepAll()
        {
            foreach (AsyncOperation op in s_pending.ToArray())
            {
                if (op.m_startFrame == Time.frameCount)
                    continue;
                if (--op.m_frames > 0)
                {
                    op.progress = 0.9f;
                    continue;
                }
                s_pending.Remove(op);
                try { op.m_complete?.Invoke(); }
                catch (Exception e) { Debug.LogException(e); }
                op.progress = 1;
                op.isDone = true;
            }
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_owner;
        internal readonly IEnumerator m_routine;
        internal bool m_done;
        internal object m_wait;
        internal float m_resumeAt;
        internal int m_frame;
        internal bool m_yieldedAtEnd;
        internal Coroutine m_child;
        internal Coroutine m_parent;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_owner = owner;
            m_routine = routine;
        }
    }

    /// <summary>The scheduler behind StartCoroutine; PlayerLoop steps it after Update and at the end of the frame.</summary>
    internal static class Coroutines
    {
        static readonly List<Coroutine> s_running = new List<Coroutine>();
        static bool s_atEnd;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
                throw new NullReferenceException("routine is null");
            Coroutine co = new Coroutine(owner, routine);
            s_running.Add(co);
            Advance(co);
            return co;
        }

        internal static void Clear() { s_running.Clear(); }

        /// <summary>Runs the routine to its next yield and records what it waits for.</summary>
        static void Advance(Coroutine co)
        {
            bool more;
            try { more = co.m_routine.MoveNext(); }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
            {
                Finish(co);
                return;
            }
            object wait = co.m_routine.Current;
            co.m_wait = wait;
            co.m_frame = Time.frameCount;
            co.m_yieldedAtEnd = s_atEnd;
            if (wait is WaitForSeconds ws)
                co.m_resumeAt = Time.time + ws.m_seconds;
            else if (wait is IEnumerator nested && !(wait is CustomYieldInstruction))
                wait = Start(co.m_owner, nested);
            if (wait is Coroutine child)
            {
                if (child.m_done)
                    co.m_wait = null;
                else
                {
                    co.m_child = child;
                    child.m_parent = co;
                }
            }
        }

        static void Finish(Coroutine co)
        {
            co.m_done = true;
            s_running.Remove(co);
            Coroutine parent = co.m_parent;
            co.m_parent = null;
            if (parent != null && !parent.m_done)
            {
                parent.m_child = null;
                if (Alive(parent))
                    Advance(parent);
            }
        }

        static bool Alive(Coroutine co)
        {
            return !Object.IsNull(co.m_owner) && co.m_owner.gameObject.activeInHierarchy;
        }

        /// <summary>One pass: the frame's pass (atEnd false) or the end-of-frame pass.</summary>
        internal static void Step(bool atEnd)
        {
            s_atEnd = atEnd;
            foreach (Coroutine co in s_running.ToArray())
            {
                if (co.m_done || co.m_child != null)
                    continue;
                if (!Alive(co))
                {
                    co.m_done = true;
                    s_running.Remove(co);
                    continue;
                }
                if (Ready(co, atEnd))
                    Advance(co);
            }
            s_atEnd = false;
        }

        static bool Ready(Coroutine co, bool atEnd)
        {
            object wait = co.m_wait;
            if (wait is WaitForEndOfFrame)
                return atEnd && !(co.m_yieldedAtEnd && co.m_frame == Time.frameCount);
            if (atEnd || co.m_frame == Time.frameCount)
                return false;
            if (wait is WaitForSeconds)
                return Time.time >= co.m_resumeAt;
            if (wait is AsyncOperation op)
                return op.isDone;
            if (wait is CustomYieldInstruction custom)
                return !custom.keepWaiting;
            return true;
        }
    }
}
