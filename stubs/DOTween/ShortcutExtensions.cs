// Part of the DOTween stand-in: the tween shortcuts on transforms and cameras, and the kill/complete of a target's tweens.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return new ValueTweener<Vector3>(target, () => target.position, v => target.position = v, endValue, duration, Lerp(snapping));
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return new ValueTweener<Vector3>(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, Lerp(snapping));
        }

        /// <summary>
        /// Moves only along x; y and z are left as they are at each step.
        /// </summary>
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return new ValueTweener<float>(target, () => target.localPosition.x,
                x => target.localPosition = new Vector3(x, target.localPosition.y, target.localPosition.z),
                endValue, duration, (a, b, t) => Snap(a + (b - a) * t, snapping));
        }

        /// <summary>
        /// Scales evenly on all three axes to endValue.
        /// </summary>
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return new ValueTweener<Vector3>(target, () => target.localScale, v => target.localScale = v,
                new Vector3(endValue, endValue, endValue), duration, Lerp(false));
        }

        public static Tweener DORotateQuaternion(this Transform target, Quaternion endValue, float duration)
        {
            return new ValueTweener<Quaternion>(target, () => target.rotation, q => target.rotation = q, endValue, duration,
                (a, b, t) => Quaternion.Slerp(a, b, t));
        }

        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            return new ShakeTweener(target, target, duration, strength, vibrato, randomness, snapping, fadeOut);
        }

        /// <summary>
        /// Shakes the camera's local position; the tween's target is the camera.
        /// </summary>
        public static Tweener DOShakePosition(this Camera target, float duration, float strength = 3f, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
        {
            return new ShakeTweener(target, target.transform, duration, strength, vibrato, randomness, false, fadeOut);
        }

        /// <summary>
        /// Kills the tweens made on this target (with complete, they first jump to their end and
        /// fire onComplete); returns how many.
        /// </summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            var tweens = DOTweenComponent.WithTarget(target);
            foreach (Tween tween in tweens)
            {
                tween.Kill(complete);
            }
            return tweens.Count;
        }

        /// <summary>
        /// Jumps the tweens made on this target to their end and fires their onComplete; returns
        /// how many.
        /// </summary>
        public static int DOComplete(this Component target)
        {
            var tweens = DOTweenComponent.WithTarget(target);
            foreach (Tween tween in tweens)
            {
                tween.CompleteNow();
            }
            return tweens.Count;
        }

        internal static Func<Vector3, Vector3, float, Vector3> Lerp(bool snapping)
        {
            return (a, b, t) =>
            {
                Vector3 v = a + (b - a) * t;
                return snapping ? new Vector3(Snap(v.x, true), Snap(v.y, true), Snap(v.z, true)) : v;
            };
        }

        internal static float Snap(float value, bool snapping)
        {
            return snapping ? (float)Math.Round(value) : value;
        }
    }
}
