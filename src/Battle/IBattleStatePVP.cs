/*
 * Callbacks a battle state receives from the PVP server. They cover pushed commands, loading
 * progress and completion, and server state and turn-state changes. They also report players going
 * offline or online with a wait-until time, the final result, and an early notice carrying the
 * finish time.
 */
using NetProtocal;

namespace Battle
{
    internal interface IBattleStatePVP
    {
        /// <summary>
        /// PVP服务推送过来的战斗指令
        /// </summary>
        /// <param name="voBattleCommand"></param>
        void OnPVPBattleCommand(VOBattleCommand voBattleCommand);

        void OnPVPLoadingProgress(long PlayerId, int Progress);
        void OnPVPLoadingComplete();
        /// <summary>
        /// Passes both the overall PVP state and the turn state as NetProtocal enums in a single
        /// call.
        /// </summary>
        void OnPVPServerStateChange(e_pvp_state state, e_pvp_turn_state turn_state);
        void OnPVPPlayerOffline(long PlayerId, long waitTilTime);

        /// <summary>
        /// 直接到战斗中了
        /// </summary>
        /// <param name="PlayerId"></param>
        /// <param name="waitTilTime"></param>
        void OnPVPPlayerOnline(long PlayerId, long waitTilTime);//提前到了战斗状态，需要补充加入的指令
        void OnPVPResult(c_pvp_result Result);
        void OnPVPServerStateWillFinish(long finishTime);
    }
}
