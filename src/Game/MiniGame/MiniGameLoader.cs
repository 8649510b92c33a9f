/*
 * Loads the mini-game into the shared loading flow through the Loader overrides, taking a level id
 * at construction. OnStartLoad creates the MiniGameManager instance before handing over to the
 * base class. OnLoadABFinish then enters the level, creates the view with the completion callback,
 * and opens the mini-game UI. OnLoadingFinish activates the view's PlayMaker objects. Unloading
 * destroys the view, exits the mini-game and sends an unload-finished notification. Both the load
 * list and the unload list are empty.
 */
using Game.Loading;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.MiniGame
{
    /// <summary>
    /// 小游戏
    /// </summary>
    public class MiniGameLoader : Loader
    {
        /// <summary>
        /// 小游戏 - 加载列表
        /// </summary>
        private List<ILoadingItemInfo> m_loading_list;

        /// <summary>
        /// 小游戏参数
        /// </summary>
        private int m_loader_param = -1;

        /// <summary>
        /// 小游戏
        /// </summary>
        public MiniGameLoader(int p_loader_param)
        {
            // Stored as the level id that MiniGameLevelId returns and OnLoadABFinish passes to
            // EnterMiniGame.
            this.m_loader_param = p_loader_param;
        }

        /// <summary>
        /// 加载器类型
        /// </summary>
        public override LoaderType LoaderType
        {
            get
            {
                return LoaderType.MiniGame;
            }
        }

        /// <summary>
        /// 关卡Id
        /// </summary>
        protected int MiniGameLevelId
        {
            get
            {
                return m_loader_param;
            }
        }

        #region ILoader override

        public override bool UseCurtain()
        {
            return true;
        }

        /// <summary>
        /// 卸载
        /// </summary>
        public override void OnUnload(ILoader p_next_loader)
        {
            base.OnUnload(p_next_loader);
            // The view is destroyed before ExitMiniGame runs, and the notification is sent only
            // after both.
            MiniGameManager.GetInstance.DestroyView();
            MiniGameManager.GetInstance.ExitMiniGame();
            GlobalFunction.SendNotification(ENotificationIDs.ui_mini_game__unload_finish, null);
        }

        public override List<ILoadingItemInfo> GetUnloadList(ILoader p_next_loader)
        {
            return new List<ILoadingItemInfo>();
        }

        /// <summary>
        /// 开始加载
        /// </summary>
        /// <param name="p_on_execute_load">执行加载回调</param>
        /// <param name="p_pre_loader">上一个加载器</param>
        public override void OnStartLoad(Action p_on_execute_load, ILoader p_pre_loader)
        {
            LogHelper.Log("MiniGameLoader.OnStartLoad()");
            // A manager left over from a previous run is logged, but CreateInstance is still
            // called.
            if (MiniGameManager.GetInstance != null)
            {
                LogHelper.LogError("Should Never happen.");
            }
            //小游戏数据
            MiniGameManager.CreateInstance();
            base.OnStartLoad(p_on_execute_load, p_pre_loader);
        }

        /// <summary>
        /// 资源预加载完成后
        /// </summary>
        public override void OnLoadABFinish(Action p_on_load_complete, ILoader p_pre_loader)
        {
            LogHelper.Log("MiniGameLoader.OnLoadABFinish()");
            // This relies on the manager created in OnStartLoad.
            MiniGameManager.GetInstance.EnterMiniGame(this.MiniGameLevelId);
            // The loader never calls p_on_load_complete itself; it passes it to CreateView.
            MiniGameManager.GetInstance.CreateView(p_on_load_complete);
            Proxy<MiniGameProxy>.Instance.OpenMiniGameUI();
        }

        /// <summary>
        /// 加载完成
        /// </summary>
        public override void OnLoadingFinish()
        {
            LogHelper.Log("MiniGameLoader.OnLoadingFinish()");
            // Uses the view created in OnLoadABFinish.
            MiniGameManager.GetInstance.MiniGameView.ActivatePlayMakerGo();
        }

        /// <summary>
        /// 加载列表
        /// </summary>
        public override List<ILoadingItemInfo> GetLoadList()
        {
            return GetLoadingList();
        }
        #endregion

        #region 获得加载列表
        private List<ILoadingItemInfo> GetLoadingList()
        {
            // The list is built once and cached, so later calls return the same instance.
            if (this.m_loading_list == null)
            {
                this.m_loading_list = this.BuildLoadingList();
            }
            return this.m_loading_list;
        }

        /// <summary>
        /// 建立要加载的东西
        /// </summary>
        public List<ILoadingItemInfo> BuildLoadingList()
        {
            List<ILoadingItemInfo> to_load_list = new List<ILoadingItemInfo>();
            return to_load_list;
        }
        #endregion

        public override string GetDescription()
        {
            return "Game.MiniGame.MiniGameLoader";
        }

    }
}
