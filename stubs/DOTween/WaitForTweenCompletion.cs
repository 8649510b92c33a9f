// Part of the DOTween stand-in: the yield instruction that holds a coroutine until a tween is over.
using UnityEngine;

namespace DG.Tweening
{
    public class WaitForTweenCompletion : CustomYieldInstruction
    {
        private readonly Tween m_tween;

        public WaitForTweenCompletion(Tween tween)
        {
            m_tween = tween;
        }

        public override bool keepWaiting
        {
            get { return m_tween.IsActive; }
        }
    }
}
