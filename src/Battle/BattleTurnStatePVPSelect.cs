/*
 * PvP version of the target selection turn state. Enter lets the local player pick only when the
 * releaser is on the left and auto battle is off; otherwise it switches straight to the
 * select-wait state. On a click it clears the hints and sends a skill command to the PvP server
 * instead of acting locally. It then restarts a 2000 ms coroutine that calls
 * OnTargetSelectHint(null) unless the state exits first. Exit stops that coroutine, clears the
 * hints and stops the countdown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Battle
{
	internal class BattleTurnStatePVPSelect : BattleTurnStateSelect
	{
		Coroutine delayShowCoroutine;

		public BattleTurnStatePVPSelect(BattleTurn battleTurn) : base(battleTurn)
		{
		}

		public override void Enter ()
		{
			//如果当前释放者是右边人物或者是在自动战斗
			if (battleTurn.CurrentReleaser.VOBattleActor.side == BattleSideType.Right || BattleManager.instance.AutoBattle) {
				battleTurn.SwitchState (BattleTurnStateType.PVP_Select_Wait);	
			} else {
				base.Enter ();
			}
		}

		protected override void OnTargetSelected (GameObject gameObject)
		{
			// All with a lambda that always returns true visits every target, so it works as a
			// foreach here.
			currentSkillTargets.All (battleActor => {
				battleActor.ShowSelectedHint (false);
				return true;
			});
			// currentSelectTarget ends up null when the clicked object is not an actor. Then no
			// command is sent, but the delay coroutine is still restarted.
			Singleton<BattleActorControl>.instance.TryGetActorByGameObject (gameObject, out currentSelectTarget);

			// 发送消息到服务器
			if (null != currentSelectTarget) {
				IBattleActor releaser = currentReleaseActor;
				IBattleActor clickTarget = currentSelectTarget;
				List<IBattleActor> list = currentSkillTargets.ToList ();
				VOSkill skill = currentVOSkill;
				SkillTargetType type = (SkillTargetType)currentVOSkill.cfgSkill.Target_type;
				// For single-target skill types the list is replaced by just the clicked actor;
				// other types send every current skill target.
				if (type == SkillTargetType.Single || type == SkillTargetType.SingleDeath || type == SkillTargetType.SingleRandom) {
					list = new List<IBattleActor> () { clickTarget };

				}
				SendBattleSkillCommandToServer (skill, releaser, clickTarget, list);
			}

			// Stopping first keeps a single pending delayed hint when the player clicks
			// repeatedly.
			Singleton<BattleCoroutControl>.instance.Stop (delayShowCoroutine);
			delayShowCoroutine = Singleton<BattleCoroutControl>.instance.Start (ServerNotResponseShow ());
		}

		System.Collections.IEnumerator ServerNotResponseShow ()
		{
			yield return new BattleWait (2000);
			OnTargetSelectHint (null);
		}

		private void SendBattleSkillCommandToServer (VOSkill voSkill, IBattleActor releaser, IBattleActor clickTarget, List<IBattleActor> targets)
		{
			// The command is stamped with the manager's total turn count as client_index and
			// carries battle ids, not actor objects.
			VOBattleCommand command = new VOBattleCommand () {
				client_index = BattleManager.instance.TotalTurn,
				skill_id = voSkill.cfgSkill.Id,
				releaser_id = releaser.VOBattleActor.battleId,
				click_target_battle_id = clickTarget.VOBattleActor.battleId,
				target_battle_ids = BattleHelper.GetTragetsIDs (targets)
			};

			Proxy<PVPProxy>.Instance.c2s_pvp_battle_command (command);
		}

		public override void OnPVPServerStateWillFinish (long finishTime)
		{
			base.OnPVPServerStateWillFinish (finishTime);
			StartCountDown ();
		}

		public override void SwitchAuto ()
		{
		}

		public override void Exit ()
		{
			Singleton<BattleCoroutControl>.instance.Stop (delayShowCoroutine);
			// Guarded because Clear also calls Exit, which may happen when no skill targets are
			// set.
			if (null != currentSkillTargets) {
				currentSkillTargets.All (battleActor => {
					battleActor.ShowSelectedHint (false);
					return true;
				});
			}
			StopCountDown ();
			base.Exit ();
		}

		public override void Clear ()
		{
			// Exit runs first so the coroutine and countdown stop before the base state is
			// cleared.
			Exit ();
			base.Clear ();
		}
	}

}
