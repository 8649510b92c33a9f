/*
 * Loader for the main menu: it reports LoaderType.MainMenu, turns pre-rendering off and uses a
 * curtain. Loading and unloading share one cached list holding the main menu map model and the
 * main menu UI prefab. After the bundles load, it finishes the base step and then enters the menu
 * scene; on unload it disposes the menu scene manager and closes the menu panel.
 */
using System.Collections.Generic;
using Game.Loading;

namespace Game.MainMenuScene
{
    public class MainMenuSceneLoader : Loader
    {
        public MainMenuSceneLoader()
        {
        }

        public override LoaderType LoaderType
        {
            get { return LoaderType.MainMenu; }
        }

        public override bool IsPreRender()
        {
            return false;
        }

        public override bool UseCurtain()
        {
            return true;
        }

        /// <summary>
        /// Unloading goes through the base OnStartUnload, which calls the given action at once.
        /// </summary>
        public override void OnStartUnload(System.Action p_on_execute_unload, ILoader p_next_loader)
        {
            base.OnStartUnload(p_on_execute_unload, p_next_loader);
        }

        /// <summary>
        /// The base hook is empty; the scene manager is disposed before the panel is closed.
        /// </summary>
        public override void OnUnload(ILoader p_next_loader)
        {
            base.OnUnload(p_next_loader);

            MainMenuSceneManager.Instance.Dispose();
            GlobalFunction.ClosePanel("ui_main_menu");
        }

        /// <summary>
        /// Returns the same cached list as GetLoadList, so unloading releases exactly the two
        /// bundles that loading brought in.
        /// </summary>
        public override List<ILoadingItemInfo> GetUnloadList(ILoader p_next_loader)
        {
            return GetLoadingList();
        }

        public override void OnStartLoad(System.Action p_on_execute_load, ILoader p_pre_loader)
        {
            base.OnStartLoad(p_on_execute_load, p_pre_loader);
        }

        public override List<ILoadingItemInfo> GetLoadList()
        {
            return GetLoadingList();
        }

        /// <summary>
        /// The base call invokes p_on_load_complete first, so that action runs before
        /// EnterMainMenuScene.
        /// </summary>
        public override void OnLoadABFinish(System.Action p_on_load_complete, ILoader p_pre_loader)
        {
            base.OnLoadABFinish(p_on_load_complete, p_pre_loader);

            MainMenuSceneManager.Instance.EnterMainMenuScene();
        }

        public override string GetDescription()
        {
            return "Game.MainMenuScene.MainMenuSceneLoader";
        }

        /// <summary>
        /// Static, so all instances share one list built on first use, and a change to it affects
        /// both the load and the unload lists.
        /// </summary>
        static List<ILoadingItemInfo> m_main_scene_loading_list = null;

        private List<ILoadingItemInfo> GetLoadingList()
        {
            if (m_main_scene_loading_list == null)
            {
                m_main_scene_loading_list = BuildLoadingList();
            }

            return m_main_scene_loading_list;
        }

        /// <summary>
        /// Builds a new list on each call; only GetLoadingList caches it.
        /// </summary>
        public static List<ILoadingItemInfo> BuildLoadingList()
        {
            return new List<ILoadingItemInfo>()
            {
                new LoadingItemInfo("s_map_mainmenu", LoadingAssetType.Model_Prefab),
                new LoadingItemInfo("ui_main_menu", LoadingAssetType.UI_Prefab),
            };
        }
    }
}
