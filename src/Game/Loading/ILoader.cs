/*
 * Loader contract for switching scenes. On the unload side it is told the next loader, and on the
 * load side the previous one; each side lists ILoadingItemInfo items. It also has a completion
 * call after the AB load, progress updates, and flags for curtain, custom UI and skipping.
 */
using System;
using System.Collections.Generic;

namespace Game.Loading
{
	public interface ILoader
	{
		bool IsPreRender();

		bool UseCurtain();

		bool UseCustomUI();


		bool UseCustomCurtainFinish { get; set; }


		LoaderType LoaderType { get; }

		bool SkipLoading { get; set; }


		void OnStartUnload(Action p_on_execute_unload, ILoader p_next_loader);

		void OnUnload(ILoader p_next_loader);

		List<ILoadingItemInfo> GetUnloadList(ILoader p_next_loader);


		void OnStartLoad(Action p_on_execute_load, ILoader p_pre_loader);

		List<ILoadingItemInfo> GetLoadList();

		void OnLoadABFinish(Action p_on_load_complete, ILoader p_pre_loader);

		void OnLoadingFinish();

		void UpdateProgress(float p_progress);

		string GetDescription();
	}
}
