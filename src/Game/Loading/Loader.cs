/*
 * Base loader that gives default answers in a scene-loading sequence; unload hooks receive the
 * next loader and load hooks receive the previous one. Each hook that takes an action calls it at
 * once, or logs an error and returns if the action is null, so the sequence only moves on when the
 * action is invoked. Subclasses override the type, the flags, the item lists and the hooks; the
 * base item lists return null.
 */
using System;
using System.Collections.Generic;

namespace Game.Loading
{
    public class Loader : ILoader
    {
        public Loader()
        {
        }

        public bool UseCustomCurtainFinish
        {
            get { return m_use_custom_curtain_finish; }
            set { m_use_custom_curtain_finish = value; }
        }

        public virtual bool SkipLoading
        {
            get { return m_skip_loading; }
            set { m_skip_loading = value; }
        }

        public virtual LoaderType LoaderType
        {
            get { return LoaderType.Not_Defined; }
        }

        /// <summary>
        /// Defaults: pre-render on, no curtain, no custom UI.
        /// </summary>
        public virtual bool IsPreRender()
        {
            return true;
        }

        public virtual bool UseCurtain()
        {
            return false;
        }

        public virtual bool UseCustomUI()
        {
            return false;
        }

        public virtual void OnStartUnload(Action p_on_execute_unload, ILoader p_next_loader)
        {
            if (p_on_execute_unload == null)
            {
                LogHelper.LogError("p_on_execute_unload is null: " + GetDescription());
                return;
            }

            p_on_execute_unload();
        }

        /// <summary>
        /// Empty hook where subclasses release their scene state.
        /// </summary>
        public virtual void OnUnload(ILoader p_next_loader)
        {
        }

        public virtual List<ILoadingItemInfo> GetUnloadList(ILoader p_next_loader)
        {
            LogHelper.LogError("Loader.GetUnloadList should not be used.");
            return null;
        }

        public virtual void OnStartLoad(Action p_on_execute_load, ILoader p_pre_loader)
        {
            if (p_on_execute_load == null)
            {
                LogHelper.LogError("p_on_execute_load is null: " + GetDescription());
                return;
            }

            p_on_execute_load();
        }

        public virtual List<ILoadingItemInfo> GetLoadList()
        {
            LogHelper.LogError("Loader.GetLoadList should not be used: " + GetDescription());
            return null;
        }

        public virtual void OnLoadABFinish(Action p_on_load_complete, ILoader p_pre_loader)
        {
            if (p_on_load_complete == null)
            {
                LogHelper.LogError("p_on_load_complete is null: " + GetDescription());
                return;
            }

            p_on_load_complete();
        }


        /// <summary>
        /// Empty by default.
        /// </summary>
        public virtual void OnLoadingFinish()
        {
        }

        /// <summary>
        /// Broadcasts the progress value as a loading-UI notification and draws nothing itself.
        /// </summary>
        public virtual void UpdateProgress(float p_progress)
        {
            GlobalFunction.SendNotification(ENotificationIDs.loading_ui_update_progress, p_progress);
        }

        public virtual string GetDescription()
        {
            return "Game.Loading.Loader";
        }

        protected bool m_use_custom_curtain_finish = false;
        protected bool m_skip_loading = false;
    }
}
