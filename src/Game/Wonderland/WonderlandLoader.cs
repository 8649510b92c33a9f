/*
 * Loads and unloads the wonderland scene in the loading system. The asset list is built once per
 * loader from fixed prefabs and from this chapter's configs, then cached. After assets finish
 * loading, the previous loader decides what happens. Coming from PVE, it enters the graph, opens
 * the main UI and shows the guide on the first visit. Coming back from Battle or Timeline, it
 * shows the hidden map again. On unload, the next loader decides whether the wonderland is exited
 * or only hidden.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Game.Graph;
using Game.Loading;
using Game.PVE;
using Game.Wonderland;
using TDStruct;

namespace Game.Wonderland
{
    public class WonderlandLoader : Loader
    {
        public const bool UNLOAD_AB = true;

        // wonderland loading list
        private List<ILoadingItemInfo> m_wonderland_loading_list;

        // param
        private PVELoaderParam m_wonderland_loader_param;

        public WonderlandLoader(PVELoaderParam p_loader_param)
        {
            m_wonderland_loader_param = p_loader_param;
        }

        public override LoaderType LoaderType
        {
            get { return Game.Loading.LoaderType.Wonderland; }
        }

        protected PVELoaderParam LoaderParam
        {
            get { return m_wonderland_loader_param; }
        }

        public override bool IsPreRender()
        {
            return true;
        }

        public override bool UseCurtain()
        {
            return true;
        }

        public override void OnStartUnload(Action p_on_execute_unload, ILoader p_next_loader)
        {
            // The unload hook calls the base unload-start method.
            base.OnStartUnload(p_on_execute_unload, p_next_loader);

            // The chapter is marked as entered in the proxy once unloading starts.
            Proxy<WonderlandProxy>.Instance.SetWonderlandEntered(LoaderParam.ChapterId);
        }

        public override void OnUnload(ILoader p_next_loader)
        {
            base.OnUnload(p_next_loader);

            // A null next loader means no scene follows, so the wonderland is exited entirely.
            if (p_next_loader == null)
            {
                WonderlandManager.Instance.ExitWonderland();
            }
            else
            {
                // others
                WonderlandManager.Instance.StopAudio();
                // Battle and Timeline only hide the map, and OnLoadABFinish shows it again on
                // return; PVE exits it. For any other type, only the audio stops.
                switch (p_next_loader.LoaderType)
                {
                    case LoaderType.Battle:
                    case LoaderType.Timeline:
                        WonderlandManager.Instance.HideWonderland();
                        break;
                    case LoaderType.PVE:
                        WonderlandManager.Instance.ExitWonderland();
                        break;
                }
            }
        }

        public override List<ILoadingItemInfo> GetUnloadList(ILoader p_next_loader)
        {
            // Only a move to PVE returns an asset list to unload: the same cached list used for
            // loading. Every other next loader gets null.
            LoaderType t_loader_type = p_next_loader.LoaderType;
            switch (t_loader_type)
            {
                case LoaderType.PVE: return GetLoadingList();
            }
            return null;
        }

        public override void OnStartLoad(Action p_on_execute_load, ILoader p_pre_loader)
        {
            base.OnStartLoad(p_on_execute_load, p_pre_loader);
        }

        public override List<ILoadingItemInfo> GetLoadList()
        {
            return GetLoadingList();
        }

        public override void OnLoadABFinish(Action p_on_load_complete, ILoader p_pre_loader)
        {
            // The previous loader picks the branch. Any other previous loader type matches no
            // case, so nothing here runs, the base call included.
            switch (p_pre_loader.LoaderType)
            {
                case LoaderType.PVE:
                    // The graph is entered for the chapter in this loader's parameter before the
                    // base call.
                    WonderlandManager.Instance.EnterGraph(LoaderParam);
                    base.OnLoadABFinish(p_on_load_complete, p_pre_loader);

                    Singleton<ViewControl>.instance.CloseAllOpenedUI();
                    GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL,
                            new OpenPanelMsg("ui_wonder_main", true));

                    //PVE第一次进入游历，发送引导
                    if(Proxy<PlayerProxy>.Instance.PlayerInfo.IsWatchWonderLandGuide == 0)
                    {
                        // An IsWatchWonderLandGuide value of 0 opens the trial guide. Setting the
                        // flag to 1 below stops it from opening on later entries.
                        GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL,
                            new OpenPanelMsg("ui_trial_guide", true, null, ui_trial_guide.GuideType.E_WonderLand));
                        Proxy<PlayerProxy>.Instance.PlayerInfo.IsWatchWonderLandGuide = 1;
                    }

                    WonderlandManager.Instance.SetWonderlandEntered(m_wonderland_loader_param.ChapterId);
                    break;
                case LoaderType.Battle:
                case LoaderType.Timeline:
                    //从战斗载入，需要显示地图
                    WonderlandManager.Instance.ShowWonderland(WonderlandManager.Instance.PVELoaderParam.ChapterId);
                    // The Battle and Timeline branch uses the chapter stored in the manager, not
                    // this loader's parameter.
                    base.OnLoadABFinish(p_on_load_complete, p_pre_loader);
                    break;
            }

        }

        /// <summary>
        /// Built on first use and reused for both loading and unloading. Since ChapterId comes from
        /// the constructor only, the cache always matches this loader.
        /// </summary>
        private List<ILoadingItemInfo> GetLoadingList()
        {
            // 获得需要进入副本的异步资源列表
            if (m_wonderland_loading_list == null)
            {
                m_wonderland_loading_list = BuildLoadingList();
            }

            return m_wonderland_loading_list;
        }

        /// <summary>
        /// Order: the shared scene root, the chapter background, the stone and arrow prefabs, the
        /// traveller model, then the model and effect of each scene template used by the chapter.
        /// </summary>
        public List<ILoadingItemInfo> BuildLoadingList()
        {
            List<ILoadingItemInfo> t_loading_info_list = new List<ILoadingItemInfo>();

            // pve场景公共资源列表
            t_loading_info_list.Add(new LoadingItemInfo("pve_explore_scene_root"
                , LoadingAssetType.Model_Prefab));

            // wonderland
            t_loading_info_list.Add(
            new LoadingItemInfo(WonderlandManager.GetWodnerlandBgModelPath(LoaderParam.ChapterId),
                LoadingAssetType.Model_Prefab));

            // --------词条挖石----------
            t_loading_info_list.Add(new LoadingItemInfo("s_pve_jiediankai", LoadingAssetType.Model_Prefab));
            t_loading_info_list.Add(new LoadingItemInfo("s_pve_jiediankailin", LoadingAssetType.Model_Prefab));
            t_loading_info_list.Add(new LoadingItemInfo("s_pve_jiantoukai", LoadingAssetType.Model_Prefab));

            // traveller
            t_loading_info_list.Add(new LoadingItemInfo("c_h_pve_wanglu"
                , LoadingAssetType.Model_Prefab));

            // wonderland attachment fx
            WonderlandInstanceCfg[] t_wonderlandInstance_list =
                Singleton<WonderlandInstanceConfig>.instance.Get();
            // Used as a set of template ids, with unused values of 0. Both config tables are
            // filtered by chapter, and duplicates merge. For example, instance templates 7, 7, 9
            // and switch templates 9, 12 give the keys 7, 9, 12.
            Dictionary<int, int> t_load_list = new Dictionary<int, int>();
            for (int i = 0; i < t_wonderlandInstance_list.Length; i++)
            {
                if (t_wonderlandInstance_list[i].OwnerDotChapterId ==
                    m_wonderland_loader_param.ChapterId &&
                    !t_load_list.ContainsKey(t_wonderlandInstance_list[i].TemplateId))
                {
                    t_load_list.Add(t_wonderlandInstance_list[i].TemplateId, 0);
                }
            }
            t_wonderlandInstance_list = null;

            WonderlandSwitchCfg[] t_switch_list =
                Singleton<WonderlandSwitchConfig>.instance.Get();
            for (int i = 0; i < t_switch_list.Length; i++)
            {
                if (t_switch_list[i].OwnerDotChapterId ==
                    m_wonderland_loader_param.ChapterId &&
                    !t_load_list.ContainsKey(t_switch_list[i].TemplateId))
                {
                    t_load_list.Add(t_switch_list[i].TemplateId, 0);
                }
            }
            t_switch_list = null;

            Dictionary<int, SceneTemplateCfg> t_sceneTemplatedDic =
                Singleton<SceneTemplateConfig>.instance.GetAllConfig();
            foreach (int t_templateId in t_load_list.Keys)
            {
                // A template id missing from SceneTemplateConfig is logged and skipped, and the
                // remaining ids are still processed.
                SceneTemplateCfg sceneTemplateCfg=
                    Singleton<SceneTemplateConfig>.instance.Get(t_templateId);
                if (sceneTemplateCfg == null)
                {
                    DebugLog.LogError("scene template id not found in SceneTemplateConfig : " 
                        + t_templateId.ToString());
                }
                else
                {
                    // The model and the effect are each added only when their path is non-empty,
                    // so one template adds zero, one or two items.
                    if (!String.IsNullOrEmpty(sceneTemplateCfg.ModelPath))
                    {
                        t_loading_info_list.Add(
                                new LoadingItemInfo(
                                sceneTemplateCfg.ModelPath
                                , LoadingAssetType.Model_Prefab));
                    }

                    if (!String.IsNullOrEmpty(sceneTemplateCfg.FxPath))
                    {
                        t_loading_info_list.Add(
                                new LoadingItemInfo(
                                sceneTemplateCfg.FxPath
                                , LoadingAssetType.Model_Prefab));
                    }
                }
            }
            
            return t_loading_info_list;
        }

        public override string GetDescription()
        {
            return "Game.Wonderland.WonderlandLoader";
        }
    }// WonderlandLoader class
}// Game.Wonderland namespace
