// Part of the Unity engine stand-in: coroutines, run by the player loop after Update and at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        private enum Wait
        {
            NextFrame,
            Seconds,
            EndOfFrame,
            Routine,
            Operation
        }

        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        internal string m_MethodName;
        internal bool m_Done;
        private Wait m_Wait;
        private float m_ResumeAt;
        private int m_YieldFrame;
        private bool m_YieldedAtEndOfFrame;
        private Coroutine m_Awaited;
        private bool m_AwaitedIsNested;
        private AsyncOperation m_Operation;
        private readonly List<Coroutine> m_Waiters = new List<Coroutine>();

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Routine = routine;
        }

        internal bool Ready(bool endOfFrame)
        {
            if (m_Done)
            {
                return false;
            }
            switch (m_Wait)
            {
                case Wait.EndOfFrame:
                    return endOfFrame && !(m_YieldFrame == Time.frameCount && m_YieldedAtEndOfFrame);
                case Wait.Routine:
                    return false;
                case Wait.Operation:
                    return !endOfFrame && m_Operation.isDone;
                case Wait.Seconds:
                    return !endOfFrame && Time.frameCount > m_YieldFrame && Time.time >= m_ResumeAt;
                default:
                    return !endOfFrame && Time.frameCount > m_YieldFrame;
            }
        }

        // Runs the routine to its next yield and records what it waits for.
        internal void Step()
        {
            if (m_Done)
            {
                return;
            }
            bool more;
            try
            {
                more = m_Routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (m_Done)
            {
                return;
            }
            if (!more)
            {
                Finish();
                return;
            }
            object y = m_Routine.Current;
            m_YieldFrame = Time.frameCount;
            m_YieldedAtEndOfFrame = StandIn.Player.InEndOfFrame;
            m_Awaited = null;
            m_Operation = null;
            if (y is WaitForSeconds)
            {
                m_Wait = Wait.Seconds;
                m_ResumeAt = Time.time + ((WaitForSeconds)y).m_Seconds;
            }
            else if (y is WaitForEndOfFrame)
            {
                m_Wait = Wait.EndOfFrame;
            }
            else if (y is Coroutine)
            {
                Await((Coroutine)y, false);
            }
            else if (y is AsyncOperation)
            {
                m_Wait = Wait.Operation;
                m_Operation = (AsyncOperation)y;
            }
            else if (y is IEnumerator)
            {
                Coroutine child = new Coroutine(m_Owner, (IEnumerator)y);
                m_Owner.m_Coroutines.Add(child);
                StandIn.Player.AddCoroutine(child);
                Await(child, true);
                child.Step();
            }
            else
            {
                m_Wait = Wait.NextFrame;
            }
        }

        private void Await(Coroutine other, bool nested)
        {
            m_Wait = Wait.Routine;
            m_Awaited = other;
            m_AwaitedIsNested = nested;
            if (other.m_Done)
            {
                m_Wait = Wait.NextFrame;
                return;
            }
            other.m_Waiters.Add(this);
        }

        private void Finish()
        {
            m_Done = true;
            if (m_Owner != null)
            {
                m_Owner.m_Coroutines.Remove(this);
            }
            foreach (Coroutine w in m_Waiters.ToArray())
            {
                if (!w.m_Done && w.m_Awaited == this)
                {
                    w.Step();
                }
            }
            m_Waiters.Clear();
        }

        internal void Stop()
        {
            if (m_Done)
            {
                return;
            }
            m_Done = true;
            if (m_Owner != null)
            {
                m_Owner.m_Coroutines.Remove(this);
            }
            if (m_Awaited != null && m_AwaitedIsNested)
            {
                m_Awaited.Stop();
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>
    /// Yielding this is handled like any unrecognised value in Step, so in this stub the coroutine
    /// resumes on the next frame, whereas Unity resumes it after the next FixedUpdate.
    /// </summary>
    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current { get { return null; } }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public virtual void Reset()
        {
        }
    }

    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private float m_EndTime = -1f;

        public WaitForSecondsRealtime(float time)
        {
            waitTime = time;
        }

        public float waitTime { get; set; }

        public override bool keepWaiting
        {
            get
            {
                if (m_EndTime < 0f)
                {
                    m_EndTime = Time.realtimeSinceStartup + waitTime;
                }
                if (Time.realtimeSinceStartup < m_EndTime)
                {
                    return true;
                }
                m_EndTime = -1f;
                return false;
            }
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> m_Predicate;

        public WaitUntil(Func<bool> predicate)
        {
            m_Predicate = predicate;
        }

        public override bool keepWaiting { get { return !m_Predicate(); } }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> m_Predicate;

        public WaitWhile(Func<bool> predicate)
        {
            m_Predicate = predicate;
        }

        public override bool keepWaiting { get { return m_Predicate(); } }
    }

    public class AsyncOperation : YieldInstruction
    {
        private Action<AsyncOperation> m_Completed;
        private bool m_Done;
        private bool m_CompletedFired;

        public AsyncOperation()
        {
            allowSceneActivation = true;
        }

        public bool isDone
        {
            get
            {
                if (!m_Done && Poll())
                {
                    m_Done = true;
                }
                return m_Done;
            }
        }

        /// <summary>
        /// In this stub, progress is only ever 0 before the operation is done and 1 after, whereas
        /// Unity reports fractional progress while loading.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public int priority { get; set; }
        /// <summary>
        /// Nothing in this class reads allowSceneActivation or priority. In Unity, setting
        /// allowSceneActivation to false holds a scene load at 0.9 progress until it is set back to
        /// true.
        /// </summary>
        public bool allowSceneActivation { get; set; }

        /// <summary>
        /// A handler added after completed has fired is never called here, because
        /// FireCompletedIfDone fires only once and is the only place that invokes m_Completed;
        /// Unity calls a handler added after completion straight away.
        /// </summary>
        public event Action<AsyncOperation> completed
        {
            add
            {
                m_Completed += value;
                StandIn.Player.WatchOperation(this);
            }
            remove
            {
                m_Completed -= value;
            }
        }

        // Tells whether the work behind the operation has finished (polled on the main thread).
        internal virtual bool Poll()
        {
            return false;
        }

        internal void SetDone()
        {
            m_Done = true;
        }

        // Fires `completed` once the operation is done; true when nothing is left to watch.
        internal bool FireCompletedIfDone()
        {
            if (!isDone)
            {
                return false;
            }
            if (!m_CompletedFired)
            {
                m_CompletedFired = true;
                Action<AsyncOperation> handler = m_Completed;
                if (handler != null)
                {
                    try
                    {
                        handler(this);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
            return true;
        }
    }
}
