/*
 * Attack state that reports skill completion to the record controller. It plays the skill through
 * the PvP attack state. When pvp_type is 102 it reports after one frame; otherwise it reports
 * after the skill's release duration plus 500 ms. The time-scale overrides are empty, so this
 * state leaves speed unchanged. Exit stops the pending completion coroutine.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Battle
{
	internal class BattleTurnStateRecordAttack : BattleTurnStatePVPAttack
	{
		Coroutine coroutineComplete;

		public BattleTurnStateRecordAttack (BattleTurn battleTurn) : base (battleTurn)
		{
		}

		protected override void AnimateSkill (VOSkill voSkill, IBattleActor releaser,IBattleActor clickTarget, List<IBattleActor> targets)
		{
			base.AnimateSkill (voSkill, releaser,clickTarget, targets);

			if (BattleManager.instance.BattleInfo.pvp_type == 102) {
				coroutineComplete = Singleton<BattleCoroutControl>.instance.Start (WaitForSkillCompleteCoverTest (voSkill));
				return;
			}
			coroutineComplete = Singleton<BattleCoroutControl>.instance.Start (WaitForSkillComplete (voSkill));
		}

		System.Collections.IEnumerator WaitForSkillComplete (VOSkill voSkill)
		{
			int duration = Singleton<BattleSkillControl>.instance.GetSkillReleaseDuration (voSkill);
			// Example: a 1200 ms release duration waits 1700 ms before reporting.
			duration = duration + 500;//每个技能结束后必须过0.5秒  回合才会真正结束
			yield return new BattleWait (duration);
			Singleton<BattleRecordControl>.instance.OnSkillReleaseComplete ();
		}

		System.Collections.IEnumerator WaitForSkillCompleteCoverTest (VOSkill voSkill)
		{
			// Yielding null waits a single frame before reporting completion.
			yield return null;
			Singleton<BattleRecordControl>.instance.OnSkillReleaseComplete ();
		}

		protected override void SetTimeScale (VOSkill voSkill)
		{ 
		}

		protected override void SetTimeScaleBack ()
		{
		}

		public override void Exit ()
		{
			base.Exit ();
			// Stopped after the base exit; if the state exits before the wait ends, the record
			// controller is not notified.
			Singleton<BattleCoroutControl>.instance.Stop (coroutineComplete);
		}
	}
}
