/*
 * Runs hurt and death animations as coroutines and does the bookkeeping for a death.
 * lastHurtCoroutineDic holds one hurt coroutine per actor: HurtAnimate stops the previous one
 * before starting the next, and NextRightRound stops those of monsters. DieTarget removes a dead
 * actor from turn order and settles its buffs, which the animation paths do not do.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace Battle
{
	//角色血量控制管理器
	internal class BattleHurtsControl : Singleton<BattleHurtsControl>
	{
		//协程记录
		private Dictionary<IBattleActor, Coroutine> lastHurtCoroutineDic = new Dictionary<IBattleActor, Coroutine>();

		//清理目标受击动画
		public void ClearTargetHurtAnimats(IBattleActor target) {
			Coroutine run;
			lastHurtCoroutineDic.TryGetValue(target, out run);
			if (run != null) {
				Singleton<BattleCoroutControl>.instance.Stop(run);
				lastHurtCoroutineDic.Remove(target);
			}
		}

		public void HurtAnimate(IBasicEffect basicEffect, CaculateHurtResult result, VOSkill voSkill, IBattleActor releaser, IBattleActor target, string Hurt_anim = null, bool dontDie = false) {
			// A hit with no health loss leaves any running hurt animation untouched.
			if (result.lostHp <= Fix64.Zero) {
				return;
			}
			ClearTargetHurtAnimats(target);
			Coroutine run = Singleton<BattleCoroutControl>.instance.Start(HurtAnimateTarget(voSkill, releaser, target, Hurt_anim, dontDie));
			lastHurtCoroutineDic[target] = run;
		}

		/// <summary>
		/// Not an iterator, so the hp check runs when HurtAnimate calls it, before the coroutine
		/// starts; dontDie forces the hurt path even at zero HP.
		/// </summary>
		private IEnumerator HurtAnimateTarget(VOSkill voSkill, IBattleActor releaser, IBattleActor target, string Hurt_anim, bool dontDie = false) {
			if (!dontDie && target.VOBattleActor.hp <= Fix64.Zero) {
				return DieTargetAnimate(voSkill, target);
			}
			return HurtAnimateTarget(target, Hurt_anim);
		}

		private IEnumerator HurtAnimateTarget(IBattleActor target, string Hurt_anim) {
			// A null Hurt_anim gives an empty coroutine, and the actor is not set back to Idle.
			if (Hurt_anim != null) {
				yield return target.Hurt(Hurt_anim);
				target.Idle();
			}
		}

		/// <summary>
		/// Death without animation: DieTarget does the bookkeeping, then Dispear runs at once;
		/// living targets are ignored.
		/// </summary>
		public void DieTargetForce(IBattleActor releaser, IBattleActor target, VOSkill voSkill = null) {
			if (target.VOBattleActor.hp > Fix64.Zero) {
				return;
			}
			DieTarget(voSkill, releaser, target);
			target.Dispear();
		}

		//杀死目标
		public IEnumerator DieTargetAnimate(VOSkill voSkill, IBattleActor target) {
			// Living actors and those already in the Die state are skipped; turn order and buffs
			// are left to DieTarget.
			if (target.VOBattleActor.hp > Fix64.Zero) {
				yield break;
			} 
			if (target.CurrentStateType == ActorStateType.Die) {
				yield break;
			} 
			if (BattleManager.instance.IsLoading()) {
				yield return target.Die(BattleHelper.GetDieAnimation(voSkill, target));
			} else {
				yield return target.Die(BattleHelper.GetDieAnimation(voSkill, target));
			}
			target.Dispear();
		}

		//杀死目标
		public void DieTarget(VOSkill voSkill, IBattleActor releaser, IBattleActor target) {
			if (target.VOBattleActor.hp > Fix64.Zero) {
				return;
			} 
			Debug.LogWarningFormat("xxxxx -- Target is Dead:{0}",target.BattleID);
			// Removal from turn order comes before buff handling, so OnAnyActorDie runs with the
			// actor already out of the order.
			Singleton<BattleOrderControl>.instance.RemoveActorWhenDie(target);
			HandleBuffsAfterDie(voSkill, releaser, target);
		}

		public void NextRightRound() {
			List<IBattleActor> list = new List<IBattleActor>();
			// Keys are collected and removed after the loop, because removing from a Dictionary
			// while enumerating it throws InvalidOperationException.
			foreach (var keyValuePair in lastHurtCoroutineDic) {
				if (keyValuePair.Key.VOBattleActor.battleActorInfo.actorType == BattleActorType.Monster) {
					Singleton<BattleCoroutControl>.instance.Stop(keyValuePair.Value);
					list.Add(keyValuePair.Key);
				}
			}
			while (list.Count > 0) {
				IBattleActor key = list[0];
				list.RemoveAt(0);
				lastHurtCoroutineDic.Remove(key);
			}
		}

		//杀死目标之后的Buff处理
		private void HandleBuffsAfterDie(VOSkill voSkill, IBattleActor releaser, IBattleActor target) {
			// Players keep whatever ClearAfterDieBuff leaves, while other actors lose all buffs;
			// OnAnyActorDie runs only after this cleanup.
			if (target is BattleActorPlayer) {
				Singleton<BattleBuffsControl>.instance.ClearAfterDieBuff(target.BattleID);
			} else {
				Singleton<BattleBuffsControl>.instance.ClearAllBuff(target.BattleID);
			}
			Singleton<BattleBuffsControl>.instance.OnAnyActorDie(voSkill, releaser, target);
		}

		public void Clear() {
			// Only the handles are dropped; running coroutines are not stopped here.
			lastHurtCoroutineDic.Clear();
		}
	}
}
