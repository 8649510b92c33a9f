/*
 * Supplies the dungeon battle's loading, win and lose screen hooks through IBattleLoadWinLoseUI.
 * The loader it builds uses a custom curtain finish, and OnHideLoadUI is the step that sends the
 * curtain-out notification. Win and lose screens open and close named panels. Opening the win
 * screen also sends a reward notification built from the current battle info. Player online,
 * offline and loading-progress events do nothing in this variant.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Battle;

namespace Battle
{
    // 副本：幕布加载 等待 结果
    class BattleLoadWinLoseUIDungeon : IBattleLoadWinLoseUI
    {
        public BattleLoader GetLoadLoader(IEnumerable<string> abLoadList, System.Action OnloadComplete, System.Action<float> OnloadProgress = null)
        {
            BattleLoader loader = new BattleLoader(abLoadList, OnloadComplete, true, OnloadProgress);
            // Custom curtain finish pairs with OnHideLoadUI, which sends loading_let_curtain_out.
            loader.UseCustomCurtainFinish = true;
            return loader;
        }

        public void OnShowLoadUI()
        {
        }

        public void OnHideLoadUI()
        {
            GlobalFunction.SendNotification(ENotificationIDs.loading_let_curtain_out, null);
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

            // The panel is opened before the reward data is sent, so it is already open when the
            // notification arrives.
            GlobalFunction.SendNotification(ENotificationIDs.ui_battle_win_reward, GetRewardInfo());
        }

        public void OnHideWinUI()
        {
            GlobalFunction.ClosePanel(BattleConsts.UI_BATTLE_WIN);
        }

        public void OnReconnect()
        {
            GlobalFunction.SendNotification(ENotificationIDs.loading_ui_reconnect, null);
        }


        public void OnPlayerOffline(long PlayerID, long WaitTileTime)
        {
        }


        public void OnPlayerOnline(long PlayerId, long waitTilTime)
        {
        }

        public void OnPlayerLoadingProgress(long PlayerId, int Progress)
        {
        }

        private ui_battlewin_AwardInfo GetRewardInfo()
        {
            // Both reward fields come straight from the current BattleInfo: the left formation's
            // actors and the reward template ids.
            BattleInfo battleInfo = BattleManager.instance.BattleInfo;
            ui_battlewin_AwardInfo info = new ui_battlewin_AwardInfo
            {
                actors = battleInfo.actorInfosLeftFormation,
                rewardTemplateIds = battleInfo.rewardTemplateIds
            };
            return info;
        }
    }
}
