/*
 * Runs the load and unload steps of a PVE chapter scene, choosing what to do from the type of the
 * neighbouring loader. Coming back from Battle or Timeline keeps the existing PVEManager and only
 * shows the hidden scene again. Coming from another PVE loader reuses the manager and rebuilds the
 * chapter view. Any other source, or none, creates a new manager and enters the graph. Unloading
 * mirrors this: Battle and Timeline hide the scene, a PVE target destroys only the old view, and
 * MainMenu, Wonderland, Trial, MiniGame or no next loader exit PVE. The asset list is built once
 * per loader and serves both loading and unloading.
 */
namespace Game.PVE
{
    using Graph;
    using Loading;
    using System.Collections.Generic;

    public class PVELoader : Loader
    {
        public const bool UNLOAD_AB = true;

        #region Construct

        public PVELoader(PVELoaderParam p_loader_param)
        {
            m_pve_loader_param = p_loader_param;
        }

        #endregion Construct

        #region Property

        override public LoaderType LoaderType { get { return Loading.LoaderType.PVE; } }

        protected PVELoaderParam LoaderParam { get { return m_pve_loader_param; } }

        #endregion Property

        #region Base

        override public bool UseCurtain()
        {
            return true;
        }

        override public void OnStartUnload(System.Action p_on_execute_unload, ILoader p_next_loader)
        {
            base.OnStartUnload(p_on_execute_unload, p_next_loader);
        }

        override public void OnUnload(ILoader p_next_loader)
        {
            base.OnUnload(p_next_loader);

            // Passes the chapter this loader loaded, so a PVE-to-PVE switch destroys the old
            // chapter's view, not the new one's.
            ExecuteUnloadPVE(p_next_loader, LoaderParam.ChapterId);
        }

        /// <summary>
        /// Static so it can be called without a loader instance; it only acts on
        /// PVEManager.Instance.
        /// </summary>
        public static void ExecuteUnloadPVE(ILoader p_next_loader, int p_cur_chapter_id)
        {
            if (p_next_loader == null)
            {
                // No following loader means leaving PVE entirely.
                PVEManager.Instance.ExitPVE();
            }
            else
            {
                //NOTE:合并 LC_Script_LuaWrap_PVEManager.Lua_get_PlayerTraveller() fix 48248
                //请从A点进入一次PVE场景，然后回系统主菜单（菜单场景会替换！退出自动场景），点击“角色”，会报错
                PVEManager.Instance.StopPVEAudio();
                switch (p_next_loader.LoaderType)
                {
                    // Chapter switch: the manager stays alive, because the next PVE loader's
                    // OnStartLoad expects it, and only the old view is destroyed. The main menu
                    // panel closed here is reopened by OnLoadABFinish.
                    case LoaderType.PVE:
                        {
                            GlobalFunction.ClosePanel("ui_main_menu");
                            PVEManager.Instance.DestroyView(p_cur_chapter_id);
                        }
                        break;
                    case LoaderType.MainMenu:
                        {
                            PVEManager.Instance.ExitPVE();
                        }
                        break;
                    case LoaderType.Wonderland:
                    case LoaderType.Trial:
                    case LoaderType.MiniGame:
                        {
                            PVEManager.Instance.ExitPVE();
                        }
                        break;
                    // The scene is stopped and hidden rather than destroyed; on return
                    // OnLoadABFinish shows it again for the chapter of LatestNodeId.
                    case LoaderType.Battle:
                    case LoaderType.Timeline:
                        {
                            PVEManager.Instance.PlayerTraveller.Stop();
                            PVEManager.Instance.HidePVE();
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Leaving to MainMenu, PVE, Wonderland, Trial or no loader releases the same cached list
        /// that was loaded. Battle, Timeline, MiniGame and any other target get an empty list, so
        /// nothing is unloaded.
        /// </summary>
        override public List<ILoadingItemInfo> GetUnloadList(ILoader p_next_loader)
        {
            if (p_next_loader == null) { return GetLoadingList(); }

            //NOTE:合并 LC_Script_LuaWrap_PVEManager.Lua_get_PlayerTraveller() fix 48248
            //请从A点进入一次PVE场景，然后回系统主菜单（菜单场景会替换！退出自动场景），点击“角色”，会报错
            switch (p_next_loader.LoaderType)
            {
                case LoaderType.MainMenu:
                case LoaderType.PVE:
                case Loading.LoaderType.Wonderland:
                case LoaderType.Trial:
                    return GetLoadingList();
                default:
                    return new List<ILoadingItemInfo>();
            }
        }

        /// <summary>
        /// Creates the PVEManager singleton unless the previous loader was Battle, Timeline or PVE,
        /// which leave it alive; OnLoadABFinish later depends on PVEManager.Instance existing. The
        /// logged errors only report unexpected states and don't change the flow.
        /// </summary>
        override public void OnStartLoad(System.Action p_on_execute_load, ILoader p_pre_loader)
        {
            if (p_pre_loader != null)
            {
                switch (p_pre_loader.LoaderType)
                {
                    case LoaderType.Battle:
                    case LoaderType.Timeline:
                        break;
                    case LoaderType.PVE:
                        {
                            if (PVEManager.GetInstance == null)
                            {
                                LogHelper.LogError("Should Never happen.");
                            }
                        }
                        break;
                    default:
                        {
                            if (PVEManager.GetInstance != null)
                            {
                                //NOTE: Not go here
                                LogHelper.LogError("Should Never happen.");
                            }
                            PVEManager.CreateInstance();
                        }
                        break;
                }
            }
            else
            {
                PVEManager.CreateInstance();
            }

            base.OnStartLoad(p_on_execute_load, p_pre_loader);
        }

        override public List<ILoadingItemInfo> GetLoadList()
        {
            return GetLoadingList();
        }

        /// <summary>
        /// Finishes differently per path. The Battle/Timeline return hands the completion callback
        /// to the base class. Every other path passes it to WaitCreateView instead and does not
        /// call the base.
        /// </summary>
        override public void OnLoadABFinish(System.Action p_on_load_complete, ILoader p_pre_loader)
        {
            if (p_pre_loader != null)
            {
                switch (p_pre_loader.LoaderType)
                {
                    case LoaderType.Battle:
                    case LoaderType.Timeline:
                        {
                            // The chapter comes from the manager's LatestNodeId, not from this
                            // loader's param.
                            PVEManager.Instance.ShowPVE(Game.PVE.PVEManager.DecomposeChapterId(PVEManager.Instance.LatestNodeId));
                            base.OnLoadABFinish(p_on_load_complete, p_pre_loader);
                        }
                        break;
                    case LoaderType.PVE:
                        {
                            // Order matters: the param is stored and the view created before the
                            // traveller is linked to the node id parsed from NodeParam. Node
                            // states are updated after linking, and only then does WaitCreateView
                            // get the completion callback.
                            PVEManager.Instance.PVELoaderParam = LoaderParam;
                            PVEManager.Instance.CreateView(LoaderParam.ChapterId);
                            //NOTE: 第一次进入动态场景时进行初始化  fix 40028
                            PVEManager.Instance.PlayerTraveller.LinkNode(int.Parse(LoaderParam.NodeParam), false);
                            PVEManager.Instance.UpdateNodeState();
                            PVEManager.Instance.PVEMonoMain.WaitCreateView(p_on_load_complete);

                            ui_main_menu.OpenPanel(null, ui_main_menu.UIType.ePVE);
                        }
                        break;
                    default:
                        {
                            PVEManager.Instance.EnterGraph(LoaderParam);
                            PVEManager.Instance.PVEMonoMain.WaitCreateView(p_on_load_complete);
                            ui_main_menu.OpenPanel(null, ui_main_menu.UIType.ePVE);
                        }
                        break;
                }
            }
            else
            {
                PVEManager.Instance.EnterGraph(LoaderParam);
                PVEManager.Instance.PVEMonoMain.WaitCreateView(p_on_load_complete);
                ui_main_menu.OpenPanel(null, ui_main_menu.UIType.ePVE);
            }

            // Runs on every path, including the Battle/Timeline return.
            ui_main_menu.UpdatePveChapterID(LoaderParam.ChapterId);
        }

        override public void OnLoadingFinish()
        {
            CheckPlayerEvent();

            // Reads the chapter from the param held by PVEManager rather than from this loader's
            // own param.
            GlobalFunction.SendNotification(ENotificationIDs.guide_enter_pve_scene, PVEManager.Instance.PVELoaderParam.ChapterId);

            GlobalFunction.SendNotification(ENotificationIDs.ui_main_menu_enter_anima);
            GlobalFunction.SendNotification(ENotificationIDs.ui_main_menu_update_branch_info);
            GlobalFunction.SendNotification(ENotificationIDs.ui_task_main_thread_update);
        }

        #endregion Base

        #region CheckPlayerEvent

        /// <summary>
        /// Re-sends the stopped event for the node the player traveller is attached to. It logs and
        /// returns when there is no manager or no attached node.
        /// </summary>
        public static void CheckPlayerEvent()
        {
            if (PVEManager.GetInstance == null)
            {
                LogHelper.LogError("PVEManager is null.");
                return;
            }
            ITraveller _player_traveller = PVEManager.Instance.PlayerTraveller;
            INode _node = _player_traveller.AttachedNode;

            if (_node == null)
            {
                LogHelper.LogError("Player node is null.");
                return;
            }
            _player_traveller.OnTravellerStopped(_node);
        }

        #endregion CheckPlayerEvent

        #region functions

        /// <summary>
        /// Built on first use and cached for the loader's lifetime, so changing
        /// LoaderParam.ChapterId afterwards doesn't change the list.
        /// </summary>
        private List<ILoadingItemInfo> GetLoadingList()
        {
            if (m_pve_loading_list == null)
            {
                m_pve_loading_list = BuildLoadingList();
            }

            return m_pve_loading_list;
        }

        /// <summary>
        /// Fixed prefabs come first, then the chapter background. After those come the model and
        /// effect prefabs of each scene template used by this chapter's scene instances or branch
        /// scene instances.
        /// </summary>
        public List<ILoadingItemInfo> BuildLoadingList()
        {
            List<ILoadingItemInfo> _load_file_list = new List<ILoadingItemInfo>();

            _load_file_list.Add(new LoadingItemInfo("pve_explore_scene_root", LoadingAssetType.Model_Prefab));
            _load_file_list.Add(new LoadingItemInfo(PVEManager.GetPVEBgModelPath(this.m_pve_loader_param.ChapterId), LoadingAssetType.Model_Prefab));
            _load_file_list.Add(new LoadingItemInfo("s_pve_jiediankai", LoadingAssetType.Model_Prefab));
            _load_file_list.Add(new LoadingItemInfo("s_pve_jiediankailin", LoadingAssetType.Model_Prefab));
            _load_file_list.Add(new LoadingItemInfo("s_pve_jiantoukai", LoadingAssetType.Model_Prefab));

            _load_file_list.Add(new LoadingItemInfo("c_h_pve_wanglu", LoadingAssetType.Model_Prefab));

            // Used only as a set so each template id is looked up once; e.g. two scene instances
            // and one branch, all on template 7, give a single lookup.
            System.Collections.Generic.Dictionary<int, int> chapter_models = new System.Collections.Generic.Dictionary<int, int>();

            var scene_config_array = Singleton<SceneInstanceConfig>.instance.Get();
            for (int j = 0; j < scene_config_array.Length; j++)
            {
                if (scene_config_array[j].OwnerDotChapterId == this.m_pve_loader_param.ChapterId)
                {
                    if (chapter_models.ContainsKey(scene_config_array[j].TemplateId) == false)
                    {
                        chapter_models.Add(scene_config_array[j].TemplateId, 0);
                    }
                }
            }
            scene_config_array = null;

            var branch_scene_array = Singleton<BranchSceneInstanceConfig>.instance.Get();
            for (int j = 0; j < branch_scene_array.Length; j++)
            {
                if (branch_scene_array[j].Chapter == this.m_pve_loader_param.ChapterId)
                {
                    if (chapter_models.ContainsKey(branch_scene_array[j].Template_id) == false)
                    {
                        chapter_models.Add(branch_scene_array[j].Template_id, 0);
                    }
                }
            }
            branch_scene_array = null;

            var scene_template_configs = Singleton<SceneTemplateConfig>.instance.GetAllConfig();
            foreach (var _temp_cfg_id in chapter_models.Keys)
            {
                var template_cfg = Singleton<SceneTemplateConfig>.instance.Get(_temp_cfg_id);
                // Unknown template ids are logged and skipped, and the rest of the list is still
                // built.
                if (template_cfg == null)
                {
                    DebugLog.LogError("scene template id not found in SceneTemplateConfig : " + _temp_cfg_id.ToString());
                    continue;
                }

                // Empty or null model and effect paths add nothing.
                if (!string.IsNullOrEmpty(template_cfg.ModelPath))
                {
                    _load_file_list.Add(new LoadingItemInfo(template_cfg.ModelPath, LoadingAssetType.Model_Prefab));
                }

                if (!string.IsNullOrEmpty(template_cfg.FxPath))
                {
                    _load_file_list.Add(new LoadingItemInfo(template_cfg.FxPath, LoadingAssetType.Model_Prefab));
                }
            }
            return _load_file_list;
        }

        public override string GetDescription()
        {
            return "Game.PVE.PVELoader";
        }

        #endregion functions

        #region Data Member

        private List<ILoadingItemInfo> m_pve_loading_list;
        private PVELoaderParam m_pve_loader_param;

        #endregion Data Member
    }
}
