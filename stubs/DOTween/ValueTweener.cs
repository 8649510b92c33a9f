// Part of the DOTween stand-in: a tweener that reads a value with a getter and writes the eased value with a setter.
using System;

namespace DG.Tweening
{
    internal sealed class ValueTweener<T> : Tweener
    {
        private readonly DOGetter<T> m_getter;
        private readonly DOSetter<T> m_setter;
        private readonly T m_end;
        private readonly Func<T, T, float, T> m_lerp;
        private T m_start;

        internal ValueTweener(object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
            : base(target, duration)
        {
            m_getter = getter;
            m_setter = setter;
            m_end = endValue;
            m_lerp = lerp;
        }

        internal override void Startup()
        {
            m_start = m_getter();
        }

        internal override void Apply(float t)
        {
            m_setter(t >= 1f ? m_lerp(m_start, m_end, 1f) : m_lerp(m_start, m_end, EaseCurve.Evaluate(m_ease, t)));
        }
    }
}
