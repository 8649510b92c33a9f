/*
 * Initialisation for a recorded battle: Enter builds the load lists, closes open views and starts
 * loading. When loading completes, GotoNextState tells the record controller. In cover-test mode
 * only the UI and scene are queued, and the battle_inited notification is not sent on exit.
 */
using UnityEngine;

namespace Battle
{
    class BattleStateRecordInit : BattleStateInit
    {
        public BattleStateRecordInit():base()
        {

        }

        public override void Enter()
        {
            // Battle info is cached before the load lists are built, since they read from it.
            battleInfo = BattleManager.instance.BattleInfo;

            if (BattleManager.instance.IsCoverTest())
            {
                AddUILoadList();
                AddBattleSceneLoadList();
            }
            else
            {
                // The full path also queues the normal, actor and pre-buff loads that cover-test
                // mode skips.
                AddNormalLoadList();
                AddUILoadList();
                AddBattleSceneLoadList();
                AddBattleActorLoadList();
                AddPreBuffs();
            }
            Singleton<ViewControl>.instance.CloseStackAndSubUI(battleInfo.isReconnecting);  //关闭所有界面

            StartLoad();
        }

        protected override void GotoNextState()
        {
            Singleton<BattleRecordControl>.instance.RecordLoadComplete();
        }

        public override void Exit()
        {
            if(!BattleManager.instance.IsCoverTest())
                GlobalFunction.SendNotification( ENotificationIDs.battle_inited , battleInfo.battleType);
            Singleton<ViewControl>.instance.HideAllUI();
            battleInfo = null;
            // The load list is cleared rather than dropped, so later entries can reuse it.
            loadArr.Clear();
        }

    
    }
}
