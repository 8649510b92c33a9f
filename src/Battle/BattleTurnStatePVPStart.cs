/*
 * Starts a PvP turn. It adds a turn to the manager, recomputes the release order and refreshes its
 * UI, picks the next releaser and stores it on the turn, then prints debug state from several
 * controllers. A pending auto attack takes precedence over the normal order. No state switch
 * happens in this class.
 */
using UnityEngine;

namespace Battle
{
	/// <summary>
	/// 控制 战斗开始 这一状态
	/// </summary>
	internal class BattleTurnStatePVPStart : AbsBattleTurnState,IBattleTurnStatePVP
	{
		public BattleTurnStatePVPStart (BattleTurn battleTurn) : base (battleTurn)
		{
		}

		public override void Enter ()
		{
			BattleManager.instance.AddTurn ();
			CaculateReleaseOrder ();
			UpdateUIOrder ();

			ReadySelect ();

			DebugClient ();
		}

		private void BeControlAndOver (IBattleActor nextActor)
		{
			ITurnAutoAttack autoAttack = BattleManager.instance.NextTurnAutoAttack;
			// For a strongly controlled actor, a pending auto attack of its own is marked executed
			// instead of running the turn-start buffs.
			if (null != autoAttack && autoAttack.Releaser.BattleID == nextActor.BattleID) {
				BattleManager.instance.NextTurnAutoAttack.Excuted = true;
			} else {
				Singleton<BattleBuffsControl>.instance.OnTurnStart (nextActor);
			}
		}

		private void ToSelectTarget (IBattleActor nextActor)
		{
			Singleton<BattleBuffsControl>.instance.OnTurnStart (nextActor);
			// Hp at or below zero means the turn-start buffs killed the actor. Only a warning is
			// logged.
			if (nextActor.VOBattleActor.hp <= Fix64.Zero) {
				Debug.LogWarning ("BattleTurnStateStart Kill by Buff");
				return;
			}
		}

		private IBattleActor GetNextActor ()
		{
			// Uses the non-PvP start state's static check. On success the auto attack is marked
			// executed immediately and its releaser acts.
			if (BattleTurnStateStart.CheckNextTurnAutoAttackable ()) {
				BattleManager.instance.NextTurnAutoAttack.Excuted = true;
				return BattleManager.instance.NextTurnAutoAttack.Releaser;
				//另一个连续攻击的人
			} else {
				return Singleton<BattleOrderControl>.instance.NextActor ();
			}
		}


		private void ReadySelect ()
		{
			IBattleActor nextActor = GetNextActor ();
			battleTurn.CurrentReleaser = nextActor;
			// Strong control ends the preparation here; the turn-start buffs and selection below
			// are skipped.
			if (Singleton<BattleBuffsControl>.instance.IsStrongCtr (nextActor.BattleID)) {
				BeControlAndOver (nextActor);
				return;
			}

			// While an auto attack is pending, the turn-start buffs are skipped for this releaser.
			if (BattleManager.instance.NextTurnAutoAttack != null) {
				return;
			}
			ToSelectTarget (nextActor);
		}

		private void UpdateUIOrder ()
		{
			Singleton<BattleOrderControl>.instance.UpdateUIOrder ();
		}

		private void CaculateReleaseOrder ()
		{
			Singleton<BattleOrderControl>.instance.CaculaterReleaseOrders ();
		}

		public override void Exit ()
		{
		}

		private void DebugClient ()
		{
			Singleton<BattleInfoCheckControl>.instance.SaveTurnDebugInfo ();
			Singleton<BattleBuffsControl>.instance.PrintAllBuffs ();
			Singleton<BattleOrderControl>.instance.PrintOrder ();
			Singleton<BattleLinghControl>.instance.Print ();
			Singleton<BattleRandom>.instance.PrintRand ();
		}
	}
}
