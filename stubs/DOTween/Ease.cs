// Part of the DOTween stand-in: the easing curves a tween can follow.
using System;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        OutQuad,
        OutQuart,
        OutExpo,
        OutBack,
    }

    internal static class EaseCurve
    {
        /// <summary>
        /// The eased position for t in 0..1 (0 at the start, 1 at the end).
        /// </summary>
        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.OutQuad:
                    return -t * (t - 2f);
                case Ease.OutQuart:
                    return 1f - (float)Math.Pow(1f - t, 4);
                case Ease.OutExpo:
                    return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10f * t);
                case Ease.OutBack:
                    const float overshoot = 1.70158f;
                    t -= 1f;
                    return t * t * ((overshoot + 1f) * t + overshoot) + 1f;
                default:
                    return t;
            }
        }
    }
}
