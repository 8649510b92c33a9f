/*
 * Yield instructions for battle coroutines. There are timed waits that can be forced to end, a
 * wait driven by a predicate, and a timed wait that also completes a DOTween tween.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace Battle
{
	internal class BattleWait : CustomYieldInstruction
	{
		protected float duration = 0;
		private float time;

		public BattleWait(int time)
		{
			// The int overload takes milliseconds: 500 becomes 0.5 seconds.
			this.time = time * 0.001f;
		}

		public BattleWait(float time)
		{
			this.time = time;
		}

		override public bool keepWaiting
		{
			get
			{
				// Elapsed time is summed from Time.deltaTime on each check, so the wait follows
				// Unity's scaled time.
				duration += Time.deltaTime;
				return time > duration;
			}
		}

		public virtual void ForceComplete()
		{
			// The next keepWaiting check then returns false.
			duration = float.MaxValue;
		}
	}

	internal class BattleWaitComplete : CustomYieldInstruction
	{
		public BattleWaitComplete(Func<bool> CheckCompleteFunc)
		{
			action = CheckCompleteFunc;
		}

		override public bool keepWaiting
		{
			get
			{
				// The coroutine stays suspended while the function returns true, and resumes once
				// it returns false.
				return action.Invoke();
			}
		}
		private Func<bool> action;
	}

	internal class BattleWaitTest : BattleWait
	{
		public BattleWaitTest(int time) : base(time)
		{
		}

		public BattleWaitTest(float time) : base(time)
		{
		}
	}


	internal class BattleWaitMove : BattleWait
	{
		public BattleWaitMove(int time, Tweener tweener) : base(time)
		{
			this.tweener = tweener;
		}

		public BattleWaitMove(float time, Tweener tweener) : base(time)
		{
			this.tweener = tweener;
		}

		public override void ForceComplete()
		{
			duration = float.MaxValue;
			// Completing the tween moves its target to the end state at once, so the skipped wait
			// leaves no motion half done.
			this.tweener.Complete();
		}

		private Tweener tweener;
	}
}
