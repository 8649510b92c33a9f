/*
 * PVP initialisation runs a loader through the load UI and reports loading progress to the server
 * in steps. Enter sets the client time and shows the load UI before the base initialisation runs.
 * DoLoad hands the loader OnLoadCompleteList and OnLoadProgress as callbacks. When loading
 * completes, GotoNextState tells BattleManager that PVP init is done. Offline and online events
 * for the other player are shown on the load UI.
 */
using NetProtocal;
using UnityEngine;

namespace Battle
{
    class BattleStatePVPInit : BattleStateInit
    {
        /// <summary>
        /// Last progress value sent to the server, on a 0–10000 scale.
        /// </summary>
        int lastProgress = 0;
        public BattleStatePVPInit() : base()
        {
        }

        public override void Enter()
        {
            initClientTime();
            ShowUI();
            base.Enter();
        }

        public override void Exit()
        {
            // Resetting here lets the next Enter report progress from zero again.
            lastProgress = 0;
            battleInfo = null;
            loadArr.Clear();
        }

        void ShowUI()
        {
            BattleManager.instance.battleLoadWinLoseUI.OnShowLoadUI();  //显示read界面
        }

        protected override void GotoNextState()
        {
            Debug.LogFormat("BattleStatePVPInit Goto Next State!!!");
            BattleManager.instance.OnPVPInitComplete();
        }

        void initClientTime()
        {
            BattleManager.instance.BattleInfo.clientTime = (long)(Time.unscaledTime * 1000);
        }

        protected override void DoLoad(bool NeedNetwork = false)
        {
            Singleton<ViewControl>.instance.HideAllUI();
            // The loader is also stored as BattleManager's current loader and broadcast with the
            // loading notification.
            BattleLoader loader = BattleManager.instance.battleLoadWinLoseUI.GetLoadLoader(loadArr, OnLoadCompleteList, OnLoadProgress);
            BattleManager.instance.LoaderCurrent = loader;
            GlobalFunction.SendNotification(ENotificationIDs.loading, loader);
        }

        void OnLoadProgress(float progress)
        {
            ShowReconnect();
            // Progress is scaled by 10000 and sent only when it has risen at least 1000 past the
            // last sent value. For example, 0.12 sends 1200, 0.21 (2100) is skipped, and 0.23
            // sends 2300.
            int iProber = (int)(progress * 10000);
            if (iProber - lastProgress >= 1000)
            {
                lastProgress = iProber;
                Proxy<PVPProxy>.Instance.c2s_pvp_loading_progress(lastProgress);
            }
        }

        void ShowReconnect()
        {
            if (BattleManager.instance.BattleInfo.isReconnecting)
            {
                BattleManager.instance.battleLoadWinLoseUI.OnReconnect();
            }
        }

        public override void OnPVPPlayerOffline(long PlayerId, long waitTilTime)
        {
            BattleManager.instance.battleLoadWinLoseUI.OnPlayerOffline(PlayerId, waitTilTime);
        }

        public override void OnPVPPlayerOnline(long PlayerId, long waitTilTime)
        {
            BattleManager.instance.battleLoadWinLoseUI.OnPlayerOnline(PlayerId, waitTilTime);
        }
    }
}
