/*
 * Default load and result hooks for a battle. It builds the asset loader, opens and closes the
 * standard win and lose panels, and sends the win panel its reward data. The show/hide load hooks
 * and the player progress, offline and online hooks have empty bodies.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Video;

namespace Battle
{
	//默认的战斗胜负Loading界面
	/// <summary>
	/// load 和结算界面
	/// </summary>
	internal class BattleLoadWinLoseUIDefault : IBattleLoadWinLoseUI
	{
		public BattleLoader GetLoadLoader (IEnumerable<string> abLoadList, System.Action OnloadComplete, System.Action<float> OnloadProgress = null)
		{
			// The third loader argument is the inverse of isUseCustomLoading. Unlike the offline
			// PvP version, null is passed for the progress callback.
			BattleLoader loader = new BattleLoader (abLoadList, OnloadComplete,!BattleManager.instance.BattleInfo.isUseCustomLoading, null);
			return loader;
		}

		public void OnReconnect ()
		{
			// Reconnect goes out as the generic loading UI reconnect notification with no payload.
			GlobalFunction.SendNotification(ENotificationIDs.loading_ui_reconnect, null);
		}

		public void OnShowLoadUI ()
		{
		}

		public void OnHideLoadUI ()
		{
		}

		public void OnShowLoseUI ()
		{
			GlobalFunction.OpenPanel (BattleConsts.UI_BATTLE_LOSE);
		}

		public void OnHideLoseUI ()
		{
			GlobalFunction.ClosePanel (BattleConsts.UI_BATTLE_LOSE);
		}

		public void OnShowWinUI ()
		{
			// The panel is opened first, then the reward notification is sent with the data built
			// below.
			GlobalFunction.OpenPanel (BattleConsts.UI_BATTLE_WIN);
			GlobalFunction.SendNotification (ENotificationIDs.ui_battle_win_reward, GetRewardInfo ());
		}

		public void OnHideWinUI ()
		{
			GlobalFunction.ClosePanel (BattleConsts.UI_BATTLE_WIN);
		}

		/// <summary>
		/// Built fresh on each call from the current BattleInfo: the left formation's actors and
		/// the reward template ids.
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
