/*
 * PVP callbacks for a turn state: an incoming battle command, a server state change, and an
 * announced finish time.
 */
namespace Battle
{
	internal interface IBattleTurnStatePVP
	{
		void OnPVPBattleCommand(VOBattleCommand voBattleCommand);

		void OnPVPServerStateChange(NetProtocal.e_pvp_state state, NetProtocal.e_pvp_turn_state turn_state);

		void OnPVPServerStateWillFinish(long finishTime);
	}
}
