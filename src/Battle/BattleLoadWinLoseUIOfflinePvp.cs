/*
 * Load and result hooks for offline PvP. The loader receives the caller's progress callback. The
 * win and lose hooks open the realtime PvP win and fail panels by name. The hide hooks and player
 * status hooks have empty bodies.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


namespace Battle
{
    class BattleLoadWinLoseUIOfflinePvp : IBattleLoadWinLoseUI
	{
        public BattleLoader GetLoadLoader(IEnumerable<string> abLoadList, System.Action OnloadComplete, System.Action<float> OnloadProgress = null)
        {
            // Same as the default loader, except the caller's progress callback is forwarded. The
            // third flag is still the inverse of isUseCustomLoading.
            BattleLoader loader = new BattleLoader(abLoadList, OnloadComplete, !BattleManager.instance.BattleInfo.isUseCustomLoading, OnloadProgress);
            return loader;
        }

		public void OnReconnect ()
		{
			// Uses the generic loading UI reconnect notification, not the realtime PvP one.
			GlobalFunction.SendNotification(ENotificationIDs.loading_ui_reconnect, null);
		}

		public void OnShowLoadUI ()
        {
        }

        public void OnHideLoadUI()
        {
            
        }

        public void OnShowLoseUI()
        {
			// Panel is opened by its string name, shared with the realtime PvP hooks.
			GlobalFunction.OpenPanel("ui_realtime_pvp_fail");
		}

        public void OnHideLoseUI()
        {
		}

        public void OnShowWinUI()
        {
			GlobalFunction.OpenPanel("ui_realtime_pvp_win");
        }

        public void OnHideWinUI()
        {
        }

		/// <summary>
		/// Builds award info from the left formation's actors and the battle's reward template ids.
		/// </summary>
		private ui_battlewin_AwardInfo GetRewardInfo ()
		{
			BattleInfo battleInfo = BattleManager.instance.BattleInfo;
			ui_battlewin_AwardInfo awardInfo = new ui_battlewin_AwardInfo () {
				actors = battleInfo.actorInfosLeftFormation,
				rewardTemplateIds = battleInfo.rewardTemplateIds
			};
			return awardInfo;
		}

		public void OnPlayerLoadingProgress (long PlayerId, int Progress)
		{
		}

		public void OnPlayerOffline (long PlayerID, long WaitTileTime)
		{
		}

		public void OnPlayerOnline (long PlayerId, long waitTilTime)
		{
		}
	}
}
