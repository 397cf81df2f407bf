// Stand-in for Unity's coroutines and yield instructions: Coroutine, WaitForSeconds, WaitForEndOfFrame,
// CustomYieldInstruction and AsyncOperation. A coroutine runs to its first yield at once and is resumed
// by the frame loop: yield null after the next Update, WaitForSeconds once the time has passed,
// WaitForEndOfFrame at the frame's end, a nested IEnumerator or Coroutine when it has finished, an
// AsyncOperation when it is done.
using System;
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_owner;
        internal readonly IEnumerator m_routine;
        internal string m_methodName;
        internal bool m_done;
        object m_wait;
        int m_frame;
        float m_resumeAt;
        Coroutine m_child;   // a nested IEnumerator runs as a coroutine of the same owner

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { m_owner = owner; m_routine = routine; }

        internal void Resume()
        {
            while (true)
            {
                bool more;
                try { more = m_routine.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); more = false; }
                if (!more || m_done) { Stop(); return; }
                m_wait = m_routine.Current;
                m_frame = Time.frameCount;
                if (m_wait is WaitForSeconds w) m_resumeAt = Time.time + w.m_Seconds;
                else if (m_wait is IEnumerator nested)
                {
                    m_child = new Coroutine(m_owner, nested);
                    EngineLoop.s_coroutines.Add(m_child);
                    m_child.Resume();
                    m_wait = m_child;
                }
                if (m_wait is Coroutine c && c.m_done) continue;
                return;
            }
        }

        internal bool Ready(bool endOfFrame)
        {
            if (m_done) return false;
            if (m_wait is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (m_wait is Coroutine c) return c.m_done;
            if (m_wait is AsyncOperation op) return op.isDone;
            if (m_wait is WaitForSeconds) return Time.time >= m_resumeAt && m_frame < Time.frameCount;
            return m_frame < Time.frameCount;
        }

        internal void Stop()
        {
            m_done = true;
            if (m_child != null && !m_child.m_done) m_child.Stop();
            EngineLoop.s_coroutines.Remove(this);
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    // Finished by the frame loop at the start of the next frame (a scene load, an asset load, ...).
    public class AsyncOperation : YieldInstruction
    {
        internal Action m_work;
        bool m_isDone;

        internal AsyncOperation(Action work) { m_work = work; EngineLoop.s_pendingOperations.Add(this); }

        public bool isDone { get { return m_isDone; } }
        public float progress { get { return m_isDone ? 1f : 0f; } }
        public int priority { get; set; }
        public event Action<AsyncOperation> completed;

        internal void Finish()
        {
            m_work?.Invoke();
            m_isDone = true;
            try { completed?.Invoke(this); }
            catch (Exception e) { Debug.LogException(e); }   // logged, as Unity logs what a callback throws
        }
    }
}
