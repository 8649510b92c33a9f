// Part of the DOTween stand-in: a tween that runs over game time on the player loop and then fires its callbacks.
using System;

namespace DG.Tweening
{
    public abstract class Tween
    {
        public TweenCallback onComplete;
        public TweenCallback onUpdate;

        internal object m_target;
        internal float m_duration;
        internal float m_delay;
        internal Ease m_ease = Ease.OutQuad;

        private float m_elapsed;
        private bool m_started;
        private bool m_active = true;
        private bool m_completed;

        internal Tween(object target, float duration)
        {
            m_target = target;
            m_duration = duration;
            DOTweenComponent.Add(this);
        }

        internal bool IsActive
        {
            get { return m_active; }
        }

        internal bool IsComplete
        {
            get { return m_completed; }
        }

        /// <summary>
        /// Reads the start value when the tween starts (after its delay).
        /// </summary>
        internal abstract void Startup();

        /// <summary>
        /// Sets the target to the value at time t (0..1 of the duration).
        /// </summary>
        internal abstract void Apply(float t);

        /// <summary>
        /// Advances by one frame's game time; returns false once the tween is over. A tween
        /// whose target object was destroyed ends without callbacks.
        /// </summary>
        internal bool Step(float deltaTime)
        {
            if (!m_active)
            {
                return false;
            }
            if (m_target is UnityEngine.Object && (UnityEngine.Object)m_target == null)
            {
                m_active = false;
                return false;
            }
            m_elapsed += deltaTime;
            if (m_elapsed < m_delay)
            {
                return true;
            }
            if (!m_started)
            {
                m_started = true;
                Startup();
            }
            float t = m_duration <= 0f ? 1f : Math.Min(1f, (m_elapsed - m_delay) / m_duration);
            Apply(t);
            if (onUpdate != null)
            {
                onUpdate();
            }
            if (t >= 1f && m_active)
            {
                Finish();
            }
            return m_active;
        }

        /// <summary>
        /// Jumps to the end value and fires onComplete; the tween is then over.
        /// </summary>
        internal void CompleteNow()
        {
            if (!m_active)
            {
                return;
            }
            if (!m_started)
            {
                m_started = true;
                Startup();
            }
            Apply(1f);
            Finish();
        }

        internal void KillNow()
        {
            m_active = false;
        }

        private void Finish()
        {
            m_active = false;
            m_completed = true;
            if (onComplete != null)
            {
                onComplete();
            }
        }
    }
}
