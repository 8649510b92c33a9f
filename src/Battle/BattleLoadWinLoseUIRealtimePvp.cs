/*
 * Drives the realtime PvP matching screen during loading. OnShowLoadUI builds a fresh match data
 * record from BattleInfo and opens the matching panel with it. Later progress, offline and online
 * events edit that same record and push it, or a single bar value, to the panel by notification.
 * OnHideLoadUI closes the matching panel. The event hooks use the record created in OnShowLoadUI,
 * so that call has to come first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Battle
{
    class BattleLoadWinLoseUIRealtimePvp : IBattleLoadWinLoseUI
    {
        /// <summary>
        /// Shared mutable state: replaced in GenerateUIMatchData and edited in place by the event
        /// hooks.
        /// </summary>
        ui_realtime_pvp_matching.CMatchData uiMatchData;

        public BattleLoader GetLoadLoader(IEnumerable<string> abLoadList, System.Action OnloadComplete, System.Action<float> OnloadProgress = null)
        {
            // Passes false as the third flag whatever isUseCustomLoading says, and forwards the
            // progress callback.
            BattleLoader loader = new BattleLoader(abLoadList, OnloadComplete, false, OnloadProgress);
            return loader;
        }

        public void OnHideLoadUI()
        {
            GlobalFunction.ClosePanel("ui_realtime_pvp_matching");
        }

        public void OnHideLoseUI()
        {
            
        }

        public void OnHideWinUI()
        {
            
        }

        public void OnPlayerLoadingProgress(long playerId, int progress)
        {
            // The local player's progress drives the left bar, any other player the right.
            // Progress is a percentage, e.g. 45 becomes 0.45.
            if (playerId == Proxy<PlayerProxy>.Instance.PlayerInfo.id)
            {
                uiMatchData._left_progress_value = progress / 100f;
                GlobalFunction.SendNotification(ENotificationIDs.ui_realtime_pvp_match_left_bar, progress/100f);
            }
            else
            {
                uiMatchData._right_progress_value = progress / 100f;
                GlobalFunction.SendNotification(ENotificationIDs.ui_realtime_pvp_match_right_bar, progress/100f);
            }
        }

        public void OnPlayerOffline(long playerID, long waitTileTime)
        {
            BattleInfo battleInfo = BattleManager.instance.BattleInfo;
            // Estimates the current server time from client drift. Example: clientTime 10000,
            // serverTime 500000, unscaledTime 15 s gives 15000, drift 5000 and corrected time
            // 505000. A waitTileTime of 535000 then leaves 30000 ms.
            long clientTimeUnscale = (long)(Time.unscaledTime * 1000);
            long durationDirftTime = clientTimeUnscale - battleInfo.clientTime;
            long correctSeverTime = battleInfo.serverTime + durationDirftTime;
            long waitTime = waitTileTime - correctSeverTime;
            uiMatchData._right_disconect = true;
            // The cast applies before dividing, and integer division truncates, so 29999 ms gives
            // 29 seconds.
            uiMatchData._right_remain_time = (int)(waitTime)/1000;
            GlobalFunction.SendNotification(ENotificationIDs.ui_realtime_pvp_match_refresh, uiMatchData);
        }

        public void OnPlayerOnline(long playerId, long waitTilTime)
        {
            // Only the opponent coming back clears the right side's disconnected state and
            // remaining time.
            if (playerId == Proxy<PlayerProxy>.Instance.PlayerInfo.id)
                return;
            uiMatchData._right_disconect = false;
            uiMatchData._right_remain_time = 0;
            GlobalFunction.SendNotification(ENotificationIDs.ui_realtime_pvp_match_refresh, uiMatchData);
        }

        public void OnShowLoadUI()
        {
            GenerateUIMatchData(BattleManager.instance.BattleInfo);
            // The match data travels as the open-panel payload, so it must be built before this
            // notification.
            GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL, new OpenPanelMsg("ui_realtime_pvp_matching", true, null, uiMatchData));
        }

        public void OnShowLoseUI()
        {
            GlobalFunction.OpenPanel("ui_realtime_pvp_fail");
        }

        public void OnShowWinUI()
        {
            GlobalFunction.OpenPanel("ui_realtime_pvp_win");
        }

        public void OnReconnect()
        {
            GlobalFunction.SendNotification(ENotificationIDs.ui_realitme_pvp_match_reconnect, null);
        }

        private void GenerateUIMatchData(BattleInfo battleInfo)
        {
            uiMatchData = new ui_realtime_pvp_matching.CMatchData();
            uiMatchData.wait_max_time = 60;

            uiMatchData._left_disconect = false;
            uiMatchData._left_name = battleInfo.leftPlayerName;
            uiMatchData._left_progress_value = 0;

            uiMatchData._right_disconect = false;
            // Only the right side stores a player id; the left side is told apart by comparing
            // with the local player id.
            uiMatchData._right_playerID = battleInfo.playerIdRight;
            uiMatchData._right_name = battleInfo.righPlayerName;
            uiMatchData._right_progress_value = 0;
        }
    }
}
