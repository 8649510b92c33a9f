/*
 * UI hooks a battle calls. They build a BattleLoader for a list of asset bundle names with a
 * completion callback and an optional progress callback. They show and hide the load, win and lose
 * screens. They also report a player going offline or online, loading progress and reconnects.
 */
using System;
using System.Collections.Generic;

namespace Battle
{
    /// <summary>
    /// 战斗加载、胜利、失败界面
    /// </summary>
    internal interface IBattleLoadWinLoseUI
    {
        /// <summary>
        /// onLoadProgress may be left out, in which case it is null.
        /// </summary>
        BattleLoader GetLoadLoader(IEnumerable<string> abLoadList, Action onLoadComplete, Action<float> onLoadProgress = null);
        void OnShowLoadUI();
        void OnHideLoadUI();
        void OnPlayerOffline(long playerID, long waitTileTime);
        void OnPlayerOnline(long playerId, long waitTilTime);
        void OnPlayerLoadingProgress(long playerId, int progress);
        void OnShowWinUI();
        void OnHideWinUI();
        void OnReconnect();
        void OnShowLoseUI();
        void OnHideLoseUI();
    }
}
