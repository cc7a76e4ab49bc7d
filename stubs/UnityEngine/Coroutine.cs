// Stand-in for the Unity engine (UnityEngine.Coroutine, WaitForSeconds): a running routine and what it waits for (a frame, scaled seconds, another routine, a WWW).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal readonly MonoBehaviour m_owner;
        internal bool m_done;
        private readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        private object m_wait;
        private bool m_suspended;
        private int m_yieldFrame;
        private float m_resumeTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_owner = owner;
            m_stack.Push(routine);
        }

        private bool Waiting
        {
            get
            {
                if (Time.frameCount <= m_yieldFrame) return true;
                if (m_wait is WaitForSeconds) return Time.time < m_resumeTime;
                if (m_wait is Coroutine) return !((Coroutine)m_wait).m_done;
                if (m_wait is WWW) return !((WWW)m_wait).isDone;
                // Any other yielded value, null included, resumes on the next frame. Unity would
                // hold a WaitForEndOfFrame until the frame's end, and a WaitForFixedUpdate until
                // after the next physics step.
                return false;
            }
        }

        // Runs until the next yield that has to wait; a yielded IEnumerator runs nested.
        internal void Advance()
        {
            if (m_suspended && Waiting) return;
            m_suspended = false;
            while (!m_done)
            {
                IEnumerator top = m_stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    m_done = true;
                    return;
                }
                if (!more)
                {
                    m_stack.Pop();
                    if (m_stack.Count == 0) m_done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator)
                {
                    m_stack.Push((IEnumerator)y);
                    continue;
                }
                m_wait = y;
                m_yieldFrame = Time.frameCount;
                if (y is WaitForSeconds) m_resumeTime = Time.time + ((WaitForSeconds)y).m_seconds;
                m_suspended = true;
                return;
            }
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float m_seconds;

        public WaitForSeconds(float seconds) { m_seconds = seconds; }
    }
}
