/*
 * Loads, owns and tears down the single main menu scene; Instance creates the manager lazily on
 * first access. LoadMainMenuScene either passes a MainMenuSceneLoader to the loading notification
 * or, if the main scene system is inactive, goes straight to PVE. EnterMainMenuScene loads the
 * s_map_mainmenu bundle. Its callback plays the bundle's background music, applies
 * savesenceeffect, adds and builds MainMenuScene, and announces completion. Dispose and
 * SetSceneVisable both work on mMainMenuScene and do nothing while it is null.
 */
using Game.Loading;
using Game.PVE;
using UnityEngine;

namespace Game.MainMenuScene
{
    public class MainMenuSceneManager
    {
        public MainMenuScene mMainMenuScene;

        private static MainMenuSceneManager mInstance;
        public MainMenuSceneManager()
        {
        }

        public static MainMenuSceneManager Instance
        {
            get
            {
                if(mInstance == null)
                {
                    mInstance = new MainMenuSceneManager();
                }
                return mInstance;
            }
        }

        public void LoadMainMenuScene()
        {
            if (Proxy<SystemActiveProxy>.Instance.IsSystemActive(SystemType.e_main_scene))
            {
                GlobalFunction.SendNotification(ENotificationIDs.loading, new MainMenuSceneLoader());
            }
            else
            {
                MainMenuScene.PreGoToPve();
            }
        }

        //加载主菜单场景
        public void EnterMainMenuScene()
        {
            UnityEngineHelper.LoadAssetBundleGo("s_map_mainmenu", LoadMainMenuSceneCallBack);
        }

        /// <summary>
        /// Runs once the bundle object exists. CreateScene must follow AddComponent, and the
        /// completion notification goes out only after the scene is built.
        /// </summary>
        public void LoadMainMenuSceneCallBack(string resName, GameObject obj)
        {
            PlayAudio(obj);
            var savesenceComp = obj.GetComponent<savesenceeffect>();
            if (null != savesenceComp) savesenceComp.DoApply();
            mMainMenuScene = obj.AddComponent<MainMenuScene>();
            mMainMenuScene.CreateScene();
            GlobalFunction.SendNotification(ENotificationIDs.main_menu_scene_load_complete, null);
        }
        private void PlayAudio(GameObject obj)
        {
            SceneObjPlayAudio objAudioCom = obj.GetComponent<SceneObjPlayAudio>();
            // Background music starts only if the loaded object has a SceneObjPlayAudio; its
            // mAudioName selects the track.
            if (objAudioCom != null)
            {
                AudioManager.Instance.PlayAudio(AudioManager.AudioType.eBGMusic, objAudioCom.mAudioName, AudioManager.AudioSpaceType.e2D, AudioManager.AudioCreateType.eOnly);
            }
        }
        private void StopAuido()
        {
            AudioManager.Instance.StopAndDisposeAudio(AudioManager.AudioType.eBGMusic);
        }
        public void Dispose()
        {
            // The music is stopped only when a scene was created, and it stops before the scene
            // destroys its root.
            if(mMainMenuScene != null)
            {
                StopAuido();
                mMainMenuScene.Dispose();
            }
        }

        public void SetSceneVisable(bool b_visable)
        {
            if (this.mMainMenuScene == null) return;
            if (b_visable)
            {
                this.mMainMenuScene.ShowRoot();
            }
            else
            {
                this.mMainMenuScene.HideRoot();
            }
        }
    }
}
