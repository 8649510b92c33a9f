/*
 * Loads a caller-supplied asset list behind a curtain, without pre-render, and then runs a
 * completion callback. The same list is given back at unload time, so exactly the items that were
 * loaded are released.
 */
using System.Collections.Generic;
using Game.Loading;
using UnityEngine;
using UnityEngine.Events;

namespace Game.Timeline
{
    public class TimelineLoader : Loader
    {
        /// <summary>
        /// Per instance, so each TimelineLoader returns the list it was given.
        /// </summary>
        private List<ILoadingItemInfo> mLoadItemList = null;
        private UnityAction mLoadComplete;

        public TimelineLoader(List<ILoadingItemInfo> loadItemList, UnityAction loadComplete)
        {
            mLoadItemList = loadItemList;
            mLoadComplete = loadComplete;
        }

        public override LoaderType LoaderType { get { return LoaderType.Timeline; } }

        public override bool IsPreRender()
        {
            return false;
        }

        public override bool UseCurtain()
        {
            return true;
        }

        public override List<ILoadingItemInfo> GetUnloadList(ILoader p_next_loader)
        {
            // Ignores the next loader and always releases the full list it loaded.
            return mLoadItemList;
        }

        public override void OnStartLoad(System.Action p_on_execute_load, ILoader p_pre_loader)
        {
            base.OnStartLoad(p_on_execute_load, p_pre_loader);
        }

        public override List<ILoadingItemInfo> GetLoadList()
        {
            return mLoadItemList;
        }

        public override void OnLoadingFinish()
        {
            // Base finishing runs first, then the caller's callback; a null callback is skipped.
            base.OnLoadingFinish();
            if (mLoadComplete != null)
                mLoadComplete();
        }
    } 
}
