/*
 * Battle turn state contract covering Enter, Exit and Clear, auto and skill switching, and skill
 * confirmation, on top of the inherited PVP callbacks.
 */
using System.Collections.Generic;

namespace Battle
{
	internal interface IBattleTurnState : IBattleTurnStatePVP
	{
		void Enter();

		void Exit();

		void SwitchAuto();

		void SwitchSkill(VOSkill voSkill);

		void ConfirmSkill(VOSkill voSkill, IBattleActor releaser, IBattleActor clickTarget, List<IBattleActor> targets);

		void Clear();
	}
}
