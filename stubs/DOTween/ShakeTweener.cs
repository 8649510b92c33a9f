// Part of the DOTween stand-in: a tweener that shakes a transform's local position and brings it back to where it was.
using System;
using UnityEngine;

namespace DG.Tweening
{
    internal sealed class ShakeTweener : Tweener
    {
        private static readonly System.Random s_random = new System.Random();

        private readonly Transform m_transform;
        private readonly float m_strength;
        private readonly int m_vibrato;
        private readonly float m_randomness;
        private readonly bool m_snapping;
        private readonly bool m_fadeOut;
        private Vector3 m_start;
        private Vector3[] m_points;

        internal ShakeTweener(object target, Transform transform, float duration, float strength, int vibrato, float randomness, bool snapping, bool fadeOut)
            : base(target, duration)
        {
            m_transform = transform;
            m_strength = strength;
            m_vibrato = vibrato;
            m_randomness = randomness;
            m_snapping = snapping;
            m_fadeOut = fadeOut;
        }

        /// <summary>
        /// Picks vibrato shakes per second: each goes roughly back the way the last came, turned
        /// by up to randomness degrees, and with fadeOut each is weaker than the last; the path
        /// then returns to the start.
        /// </summary>
        internal override void Startup()
        {
            m_start = m_transform.localPosition;
            int count = Math.Max(2, (int)Math.Round(m_vibrato * m_duration));
            m_points = new Vector3[count + 2];
            m_points[0] = Vector3.zero;
            Vector3 direction = RandomDirection();
            for (int i = 0; i < count; i++)
            {
                float strength = m_fadeOut ? m_strength * (count - i) / count : m_strength;
                m_points[i + 1] = direction * strength;
                float angle = (float)(s_random.NextDouble() * 2.0 - 1.0) * m_randomness;
                direction = Quaternion.AngleAxis(angle, RandomDirection()) * -direction;
            }
            m_points[count + 1] = Vector3.zero;
        }

        internal override void Apply(float t)
        {
            int segments = m_points.Length - 1;
            float position = t * segments;
            int index = Math.Min(segments - 1, (int)position);
            Vector3 a = m_points[index];
            Vector3 b = m_points[index + 1];
            Vector3 offset = a + (b - a) * (position - index);
            if (m_snapping)
            {
                offset = new Vector3((float)Math.Round(offset.x), (float)Math.Round(offset.y), (float)Math.Round(offset.z));
            }
            m_transform.localPosition = m_start + offset;
        }

        private static Vector3 RandomDirection()
        {
            Vector3 v = new Vector3((float)s_random.NextDouble() - 0.5f, (float)s_random.NextDouble() - 0.5f, (float)s_random.NextDouble() - 0.5f);
            return v.magnitude < 1e-4f ? Vector3.up : Vector3.Normalize(v);
        }
    }
}
