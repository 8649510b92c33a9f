/*
 * Initialises a battle without loading anything. Enter records the client time, builds the UI and
 * normal load lists, shows the load UI, closes open views and then calls the load-complete handler
 * at once. That handler leads to GotoNextState, which reports PVP init completion to BattleManager
 * the same way the PVP init state does.
 */
using UnityEngine;

namespace Battle
{
    class BattleStateInitCover : BattleStateInit
    {

        public BattleStateInitCover():base()
        {
          
        }

        public override void Enter()
        {
            // Stores Time.unscaledTime in milliseconds, e.g. 12.3456 s becomes 12345, as the
            // battle's client time.
            initClientTime();
            AddUILoadList();
            AddNormalLoadList();
            ShowUI();
            Singleton<ViewControl>.instance.CloseStackAndSubUI(battleInfo.isReconnecting);  //关闭所有界面

            // Completion is signalled directly here rather than after a loader run, so the lists
            // built above are not loaded by this state.
            OnLoadCompleteList();
        }

        protected override void GotoNextState()
        {
            Debug.LogFormat("BattleStatePVPInit Goto Next State!!!");
            BattleManager.instance.OnPVPInitComplete();
        }

        public override void Exit()
        {
            Singleton<ViewControl>.instance.HideAllUI();
            // Exit drops both the battle info and the load list reference.
            battleInfo = null;
            loadArr = null;
        }

        void initClientTime()
        {
            BattleManager.instance.BattleInfo.clientTime = (long)(Time.unscaledTime * 1000);
        }

        void ShowUI()
        {
            BattleManager.instance.battleLoadWinLoseUI.OnShowLoadUI();  //显示read界面
        }
    }
}
