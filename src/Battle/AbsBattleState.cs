/*
 * Base battle state that implements both state interfaces with empty hooks, so each concrete state
 * overrides only the steps it needs. BattleManager drives the lifecycle calls and forwards PVP
 * network events to whichever state is current. Two PVP defaults have behaviour: finishing loading
 * hides the load UI, and a server state change is passed to BattleManager. A match result is
 * turned into a switch to the over, win or lose state.
 */
using System;
using NetProtocal;
using UnityEngine;
using UnityEngine.Events;

namespace Battle
{
    abstract class AbsBattleState : IBattleState, IBattleStatePVP
    {
        public AbsBattleState()
        {
            // Init is virtual and runs from this constructor, so a subclass override executes
            // before that subclass's own constructor body.
            Init();
        }

        public virtual void Init()
        {
        }

        public virtual void Enter()
        {
        }

        public virtual void Exit()
        {
        }

        public virtual void Update()
        {
        }

        public virtual void SwitchAutoBattle(bool autoBattle)
        {

        }

        public virtual void Clear()
        {

        }

        #region PVP
        public virtual void OnPVPLoadingProgress(long PlayerId, int Progress)
        {
        }

        public virtual void OnPVPLoadingComplete()
        {
            BattleManager.instance.battleLoadWinLoseUI.OnHideLoadUI();
        }

        public virtual void OnPVPBattleCommand(VOBattleCommand voBattleCommand)
        {

        }

        public virtual void OnPVPServerStateChange(e_pvp_state state, e_pvp_turn_state turn_state)
        {
            BattleManager.instance.DoPVPServerStateChange(state, turn_state);
        }

        public virtual void OnPVPPlayerOffline(long PlayerId, long waitTilTime)
        {

        }

        public virtual void OnPVPPlayerOnline(long PlayerId, long waitTilTime)
        {

        }

        public virtual void OnPVPServerStateWillFinish(long finishTime)
        {

        }

        /// <summary>
        /// A null result is ignored. A loading timeout or an error shows a one-button box whose
        /// callback moves to PVP_Over. Otherwise the result is a win only when the winner id equals
        /// the local player's id, and any other winner counts as a loss.
        /// </summary>
        public virtual void OnPVPResult(c_pvp_result result)
        {
            if (result == null)
                return;
            if (result.result == e_pvp_result.pvp_result_loading_timeout)
            {
                GlobalFunction.ShowBox1(Singleton<CommonMsgConfig>.instance.GetString(1065), 1, false, (m)=> {
                    BattleManager.instance.SwitchState(BattleStateTypes.PVP_Over);
                },
                                                            null, "确认", "取消");
            }
            else if (result.result == e_pvp_result.pvp_result_error)
            {
                // The error text is built from message 1066, the match's pvp_id and message 1067,
                // in that order.
                GlobalFunction.ShowBox1(Singleton<CommonMsgConfig>.instance.GetString(1066) + BattleManager.instance.BattleInfo.pvp_id
                                    + Singleton<CommonMsgConfig>.instance.GetString(1067), 1, false, (m) => {
                    BattleManager.instance.SwitchState(BattleStateTypes.PVP_Over);
                },
                                            null, "确认", "取消");
            }
            else if (result.winner == Proxy<PlayerProxy>.Instance.PlayerInfo.id)
            {
                BattleManager.instance.SwitchState(BattleStateTypes.PVP_Win);
            }
            else
            {
                BattleManager.instance.SwitchState(BattleStateTypes.PVP_Lose);
            }

        }

        #endregion
    }
}
