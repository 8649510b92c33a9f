// Part of the DOTween stand-in: the controls of a running tween (kill, complete, wait).
namespace DG.Tweening
{
    public static class TweenExtensions
    {
        /// <summary>
        /// Stops the tween where it is, without callbacks; with complete, it first jumps to the
        /// end and fires onComplete.
        /// </summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (complete)
            {
                t.CompleteNow();
            }
            t.KillNow();
        }

        /// <summary>
        /// Jumps to the end value and fires onComplete.
        /// </summary>
        public static void Complete(this Tween t)
        {
            t.CompleteNow();
        }

        /// <summary>
        /// For a coroutine's yield: waits until the tween has completed or was killed.
        /// </summary>
        public static UnityEngine.CustomYieldInstruction WaitForCompletion(this Tween t)
        {
            return new WaitForTweenCompletion(t);
        }
    }
}
