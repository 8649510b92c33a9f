/*
 * Drives the PvP matching panel while a battle loads, and opens the usual win and lose panels.
 * OnShowLoadUI builds a fresh CMatchData from the battle info and opens ui_pvp_matching with it.
 * The later progress, offline and online callbacks change that same object and send notifications
 * so the panel refreshes, so they rely on OnShowLoadUI having run first. The local player's
 * progress drives the left bar, and any other id drives the right bar. Unlike the dungeon variant,
 * the loader is built without custom curtain handling.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Battle;

namespace Battle
{
    class BattleLoadWinLoseUITest : IBattleLoadWinLoseUI
    {
        /// <summary>
        /// Match state shared between OnShowLoadUI and the per-player callbacks; it is replaced on
        /// each OnShowLoadUI.
        /// </summary>
        private ui_pvp_matching.CMatchData uiMatchData;

        public BattleLoader GetLoadLoader(IEnumerable<string> abLoadList, System.Action onLoadComplete, System.Action<float> onLoadProgress = null)
        {
            // The third argument is false here, where the dungeon variant passes true and sets
            // UseCustomCurtainFinish.
            BattleLoader loader = new BattleLoader(abLoadList, onLoadComplete, false, onLoadProgress);
            return loader;
        }

        public void OnReconnect()
        {
        }

        public void OnShowLoadUI()
        {
            GenerateUIMatchData(BattleManager.instance.BattleInfo);
            // The open request goes out as an OPEN_PANEL notification, which carries uiMatchData
            // to the panel together with its name.
            GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL, 
                new OpenPanelMsg(
                    "ui_pvp_matching",
                    true, null, uiMatchData));
        }

        public void OnHideLoadUI()
        {
            GlobalFunction.ClosePanel("ui_pvp_matching");
        }

        /// <summary>
        /// 玩家加载进度
        /// </summary>
        /// <param name="playerId"></param>
        /// <param name="progress">万分比进度</param>
        public void OnPlayerLoadingProgress(long playerId, int progress)
        {
            Debug.LogFormat("Player:{0} Loading Progress:{1}", playerId, progress);
            if (playerId == Proxy<PlayerProxy>.Instance.PlayerInfo.id)
            {
                // Progress arrives in units of 1/10000, so 5000 becomes 0.5; the stored value and
                // the bar notification carry the same fraction.
                uiMatchData._left_progress_value = progress / 10000f;
                GlobalFunction.SendNotification(ENotificationIDs.ui_pvp_match_left_bar, progress / 10000f);
            }
            else
            {
                uiMatchData._right_progress_value = progress / 10000f;
                GlobalFunction.SendNotification(ENotificationIDs.ui_pvp_match_right_bar, progress / 10000f);
            }
        }

        public void OnPlayerOffline(long playerID, long waitTileTime)
        {
            BattleInfo battleInfo = BattleManager.instance.BattleInfo;

            // Estimates the server's current time in milliseconds as the last server timestamp
            // plus the client time elapsed since it arrived. Example: serverTime 1,000,000,
            // clientTime 5,000 and now 7,000 give 1,002,000; a waitTileTime of 1,032,000 then
            // leaves 30,000 ms.
            long now = (long)(Time.unscaledTime * 1000);

            long mlsec = now - battleInfo.clientTime;//相对于后台返回的消息时间间隔的毫秒数

            long seconds = battleInfo.serverTime + mlsec;//相对于后台返回时间的毫秒数

            long timeDis = waitTileTime - seconds;// 玩家掉线后，还允许对方等待的时间（倒计时）

            // The right side is marked disconnected whatever playerID is passed.
            uiMatchData._right_disconect = true;
            // The cast applies before the division, and integer division truncates, so 30,999 ms
            // shows as 30 seconds.
            uiMatchData._right_remain_time = (int)timeDis / 1000;
            GlobalFunction.SendNotification(ENotificationIDs.ui_pvp_match_refresh, uiMatchData);
        }

        /// <summary>
        /// 玩家重新上线
        /// </summary>
        /// <param name="PlayerId"></param>
        public void OnPlayerOnline(long PlayerId, long waitTilTime)
        {
            // A reconnect by the local player leaves the panel unchanged; any other id clears the
            // right side's disconnect flag and countdown.
            if (PlayerId == Proxy<PlayerProxy>.Instance.PlayerInfo.id)
            {
                return;
            }
            uiMatchData._right_disconect = false;
            uiMatchData._right_remain_time = 0;
            GlobalFunction.SendNotification(ENotificationIDs.ui_pvp_match_refresh, uiMatchData);
        }

        public void OnShowLoseUI()
        {
            GlobalFunction.OpenPanel(BattleConsts.UI_BATTLE_LOSE);
        }

        public void OnHideLoseUI()
        {
            GlobalFunction.ClosePanel(BattleConsts.UI_BATTLE_LOSE);
        }

        public void OnShowWinUI()
        {
            GlobalFunction.OpenPanel(BattleConsts.UI_BATTLE_WIN);

            GlobalFunction.SendNotification(ENotificationIDs.ui_battle_win_reward, GetRewardInfo());
        }

        public void OnHideWinUI()
        {
            GlobalFunction.ClosePanel(BattleConsts.UI_BATTLE_WIN);
        }

        private ui_battlewin_AwardInfo GetRewardInfo()
        {
            BattleInfo battleInfo = BattleManager.instance.BattleInfo;
            ui_battlewin_AwardInfo info = new ui_battlewin_AwardInfo
            {
                actors = battleInfo.actorInfosLeftFormation,
                rewardTemplateIds = battleInfo.rewardTemplateIds
            };
            return info;
        }

        private void GenerateUIMatchData(BattleInfo battleInfo)
        {
            uiMatchData = new ui_pvp_matching.CMatchData();

            // wait_max_time is fixed at 60 for every match.
            uiMatchData.wait_max_time = 60;

            uiMatchData._left_disconect = false;
            uiMatchData._left_name = battleInfo.leftPlayerName;
            uiMatchData._left_progress_value = 0f;

            uiMatchData._right_disconect = false;
            uiMatchData._right_name = battleInfo.righPlayerName;
            uiMatchData._right_progress_value = 0f;
        }
    }
}
