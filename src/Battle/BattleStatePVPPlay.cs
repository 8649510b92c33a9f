/*
 * Active PVP play state that sets up the battle UI, formation, buffs, action order, boss and wave
 * display, and auto mode when entered. Commands from the server, state changes and the warning
 * that a state is about to finish all go to battleTurn. Toggling auto battle is sent to the server
 * instead of being applied locally. On exit the current turn state is closed before the base play
 * state exits.
 */
using NetProtocal;
using System.Collections.Generic;

namespace Battle
{
    class BattleStatePVPPlay : BattleStatePlay
    {
        public BattleStatePVPPlay():base()
        {

        }

        public override void Enter()
        {
            ShowUI();
            SetLeftActorsFormation();
            // Buffs are added before the order control initialises actors, and the boss and wave
            // UI are set after that.
            AddBuffsBeforePlay();
            Singleton<BattleOrderControl>.instance.InitActors();
            SetBossUI();
            SetWaveUI();
            SetAuto();
        }

        protected void ActorsIdle()
        {
            // Only the right-side actors are set to idle.
            List<IBattleActor> actorList = Singleton<BattleActorControl>.instance.GetSideActors(BattleSideType.Right);
            foreach (IBattleActor actor in actorList)
            {
                actor.Idle();
            }
        }

        void SetAuto()
        {
            Singleton<BattleUIControl>.instance.SetAutoBattle(BattleManager.instance.AutoBattle);
        }

        public override void SwitchAutoBattle(bool autoBattle)
        {
            Proxy<PVPProxy>.Instance.c2s_pvp_autofight((autoBattle) ? 1 : 0);
        }

        public override void OnPVPBattleCommand(VOBattleCommand voBattleCommand)
        {
            battleTurn.OnPVPBattleCommand(voBattleCommand);
        }

        public override void OnPVPServerStateChange(e_pvp_state state, e_pvp_turn_state turn_state)
        {
            // battleTurn receives the change first, then the base class passes it on to
            // BattleManager.
            battleTurn.OnPVPServerStateChange(state, turn_state);
            base.OnPVPServerStateChange(state, turn_state);
        }

        public override void OnPVPServerStateWillFinish(long finishTime)
        {
            battleTurn.OnPVPServerStateWillFinish(finishTime);
        }

        void SetBossUI()
        {
            IBattleActor boss = Singleton<BattleActorControl>.instance.GetBoss();
            if (boss != null)
            {
                Singleton<BattleUIControl>.instance.ShowBossUI(boss);
            }
            else
            {
                Singleton<BattleUIControl>.instance.HideBossUI();
            }
        }

        protected override void AddBuffsBeforePlay()
        {
            // The flag is set before the buffs are added, so re-entering this state never applies
            // them twice.
            if (IsBuffAdded)
            {
                return;
            }

            IsBuffAdded = true;

            AddPassiveBuffs();

            //触发式buff，战前不触发
            AddCertainBuffs();
            AddAllBuffs();
            AddRandomBuffs();
        }

        void SetWaveUI()
        {
            Singleton<BattleUIControl>.instance.ShowWave();
        }

        protected override void ShowUI()
        {
            GlobalFunction.OpenPanel(BattleConsts.UI_BATTLE_BLOOD);

            GlobalFunction.OpenPanel(BattleConsts.UI_BATTLE_MAIN, (a, b) =>
            {
                // In a replay whose original battle type is PVP_Recast, the speed control is left
                // visible. Every other battle sends the notification that hides it once the main
                // panel opens.
                if (BattleManager.instance.BattleInfo.recordOrgBattleType == BattleType.PVP_Recast)
                    return;

                GlobalFunction.SendNotification(ENotificationIDs.ui_battlemain_hide_sped, null);
            });



            Singleton<BattleUIControl>.instance.ShowBloodUI(true);

            Singleton<BattleUIControl>.instance.Reset();

            Singleton<BattleUIControl>.instance.ResetBloodbars();

            base.ShowUI();
        }

        public override void Exit()
        {
            // The active turn state is exited and cleared before base.Exit, so its own exit logic
            // runs while this state is being left.
            if (battleTurn.battleTurnStateCurrent != null)
            {
                battleTurn.battleTurnStateCurrent.Exit();
                battleTurn.battleTurnStateCurrent = null;
            }
           
            base.Exit();
        }
    }
}
