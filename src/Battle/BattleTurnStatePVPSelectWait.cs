/*
 * Turn state entered when the local player does not pick a target. It only shows a countdown that
 * starts when the server announces the finish time. Exit and Clear stop that countdown.
 */
using UnityEngine;

namespace Battle
{
	internal class BattleTurnStatePVPSelectWait : AbsBattleTurnState
	{
		public BattleTurnStatePVPSelectWait (BattleTurn battleTurn) : base (battleTurn)
		{
		}


		public override void OnPVPServerStateWillFinish (long finishTime)
		{
			countDownFinishTime = finishTime;
			StartCountDown ();
		}

		public override void Exit ()
		{
			StopCountDown ();
			base.Exit ();
		}

		public override void Clear ()
		{
			Exit ();
		}
	}
}
