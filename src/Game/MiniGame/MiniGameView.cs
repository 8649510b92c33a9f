/*
 * Loads, tracks and destroys the scene objects of one mini-game: the root with its camera, the
 * level's scene, the player and its collider, effect and drop-item prefabs through the preloader,
 * and four PlayMaker objects. CreateView starts every load with a callback that stores the loaded
 * object. The root's callback attaches MiniGameMono, which polls ViewCreated each frame and runs
 * the caller's completion action once everything is present. PlayMaker objects arrive inactive
 * until ActivatePlayMakerGo. DestroyView tears it all down, including the preloader, and
 * PlayAnimation cross-fades the player's looping clip.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Game.MiniGame
{
	public class MiniGameView
	{
		#region Lifecycle
		
        /// <summary>
        /// Held until the root object loads, then passed to MiniGameMono.WaitCreateView. CreateView
        /// sets it before starting any load, so it is in place even if a load calls back at once.
        /// </summary>
        private Action              m_on_create_view_complete = null;
		
		#endregion

		#region GameObject

		private GameObject			m_mini_game_root_go;
		private GameObject			m_scene_root_go;
		private GameObject			m_player_go;
        private GameObject          m_player_collider_go;
		private Camera				m_cam;
		private GameObject			m_play_maker_main_logic_go;
		private GameObject			m_play_maker_player_control_go;
		private GameObject			m_play_maker_drop_item_generator_go;
		private GameObject			m_play_maker_drop_item_go;
		/// <summary>
		/// DestroyView destroys and empties every object in this list.
		/// </summary>
		private List<GameObject>	m_play_maker_drop_item_go_list = new List<GameObject>();

        public GameObject           MiniGameRootGo                      {  set { m_mini_game_root_go = value; }             get { return m_mini_game_root_go; }             }
        public GameObject           MiniGameSceneGo                     {  set { m_scene_root_go = value; }                 get { return m_scene_root_go; }                 }
        public GameObject           PlayerGo                            {  set { m_player_go = value; }                     get { return m_player_go; }                     }
        public GameObject           PlayerColliderGo                    {  set { m_player_collider_go = value; }            get { return m_player_collider_go; }            }
        /// <summary>
        /// Fetched on every access and null until PlayerGoCallback adds the component. PlayerGo
        /// must already be set.
        /// </summary>
        public PlayerMono           PlayerMono                          {  get { return this.PlayerGo.GetComponent<PlayerMono>(); }                                 }
        public Camera				Camera								{  set { m_cam = value; }							get { return m_cam; }							}
        public MiniGamePreLoader    PreLoader                           {  get { return m_preloader; }                                                              }

		#endregion

		#region PlayMakerFsm
		
		public GameObject			PlayMakerMainLogicGo				{  set { m_play_maker_main_logic_go = value; }			get { return m_play_maker_main_logic_go; }			}
		public GameObject			PlayMakerPlayerControlGo			{  set { m_play_maker_player_control_go = value; }		get { return m_play_maker_player_control_go; }		}
		public GameObject			PlayMakerDropItemGeneratorGo		{  set { m_play_maker_drop_item_generator_go = value; }get { return m_play_maker_drop_item_generator_go; }	}
		public List<GameObject>		PlayMakerDropItemGoList				{  get { return m_play_maker_drop_item_go_list; }	                                                }
		public GameObject			PlayMakerDropItemGo					{  set { m_play_maker_drop_item_go = value; }		get { return m_play_maker_drop_item_go; }			}
		
		#endregion

		#region Resource

        /// <summary>
        /// Asset names of the collision effects that CreateView preloads.
        /// </summary>
        public const string GET_GOLD_FX = "e_xiaoyouxi_jiedaojinbi";
        public const string GET_HITTED = "e_xiaoyouxi_tongyonshouji";
        public const string GET_DIZZIED = "e_xiaoyouxi_xuanyun";

        protected MiniGamePreLoader m_preloader = new MiniGamePreLoader();

        #endregion

        #region AnimationPlayer

        /// <summary>
        /// Name of the last clip PlayAnimation cross-faded to; empty until the first successful
        /// call.
        /// </summary>
        protected string			m_cur_playing_anim_name = string.Empty;
        protected string            CurPlayingAnimName { set { m_cur_playing_anim_name = value; } get { return m_cur_playing_anim_name; } }

        #endregion


		#region Interface

        public bool ViewCreated()
        {
            // Returns false at the first missing object, so the warning names the earliest gap.
            // MiniGameMono calls this every frame until it returns true.
            if (MiniGameRootGo == null)
            {
                LogHelper.LogWarnning("MiniGameRootGo is null.");
                return false;
            }

            if (MiniGameSceneGo == null)
            {
                LogHelper.LogWarnning("MiniGameSceneGo is null.");
                return false;
            }

            if (PlayerGo == null)
            {
                LogHelper.LogWarnning("PlayerGo is null.");
                return false;
            }

            if (Camera == null)
            {
                LogHelper.LogWarnning("Camera is null.");
                return false;
            }

            // An entry whose value is still null counts as not loaded, and an empty dictionary
            // passes this check.
            foreach (KeyValuePair<string, GameObject> t_pair in this.PreLoader.PreloadedPrefabDict)
            {
                if (t_pair.Value == null)
                {
                    LogHelper.LogWarnning("PreloadedPrefabDict is null: " + t_pair.Key);
                    return false;
                }
            }

            if (PlayMakerMainLogicGo == null)
            {
                LogHelper.LogWarnning("PlayMakerMainLogicGo is null.");
                return false;
            }

            if (PlayMakerPlayerControlGo == null)
            {
                LogHelper.LogWarnning("PlayMakerPlayerGo is null.");
                return false;
            }

			if (PlayMakerDropItemGeneratorGo == null)
			{
				LogHelper.LogWarnning("PlayMakerDropItemGenerator is null.");
				return false;
			}

			if (PlayMakerDropItemGo == null)
			{
				LogHelper.LogWarnning("PlayMakerDropItemGo is null.");
				return false;
			}
            
            return true;
        }

        /// <summary>
        /// MiniGameMono作为信号，回调后标志着资源加载完成
        /// </summary>
        public void CreateView(Action p_on_complete)
        {
            LogHelper.Log("MiniGameView.CreateView()");

            m_on_create_view_complete = p_on_complete;

            // 1、Load Path By PrefabName Convention，以后 prefab 随着关卡不同而变化，目前写死
            string t_root_prefab_name = "mini_game__root_go";
            // The root loads first because its callback attaches MiniGameMono and starts the
            // completion wait. The scene prefab after it comes from the current level's
            // MiniGameMain row, so EnterMiniGame must already have set the level id.
            UnityEngineHelper.LoadAssetBundleGo(t_root_prefab_name, MiniGameRootCallback);

            // 	根据选择读取资源
            UnityEngineHelper.LoadAssetBundleGo(MiniGameManager.GetInstance.MiniGameMain.ScenePrefab, MiniGameSceneCallback);

            // 加载：LocalPlayer
            // 	Prefab: c_h_pve_wanglu
            UnityEngineHelper.LoadAssetBundleGo("c_h_pve_wanglu", PlayerGoCallback);

            // 加载：MiniGame_PlayerCollider
            // 	Prefab: mini_game_player_collider
            UnityEngineHelper.LoadAssetBundleGo("mini_game__player_collider", PlayerColliderGoCallback);

            // other Scene
            {
                // 预加载碰撞响应特效

                this.PreLoader.PreloadPrefab(MiniGameView.GET_GOLD_FX);
                this.PreLoader.PreloadPrefab(MiniGameView.GET_HITTED);
                this.PreLoader.PreloadPrefab(MiniGameView.GET_DIZZIED);

				// 预加载掉落物
				foreach (TDStruct.MiniGameDropTemplate t_stuct in Singleton<MiniGameDropTemplateConfig>.instance.Get())
				{
					// A template without a prefab is skipped whole, collider included. One with a
					// prefab but no collider name loads only the prefab.
					if (string.IsNullOrEmpty(t_stuct.PrefabName))
					{
						LogHelper.Log("skip null prefab: " + t_stuct.DropTemplateId);
						continue;
					}

					this.PreLoader.PreloadPrefab(t_stuct.PrefabName);

                    if (string.IsNullOrEmpty(t_stuct.ColliderName))
                    {
                        LogHelper.Log("skip null prefab: " + t_stuct.ColliderName);
                        continue;
                    }
                    this.PreLoader.PreloadPrefab(t_stuct.ColliderName);
                }
            }
            
            // 加载 PlayMaker Gameobject
            {
                // 逻辑
                UnityEngineHelper.LoadAssetBundleGo("mini_game__main_logic", PlayMakerMainLogicCallback);

                // 角色控制
                UnityEngineHelper.LoadAssetBundleGo("mini_game__player_control", PlayMakerPlayerControlGoCallback);

                // Drop Item 发射器
                UnityEngineHelper.LoadAssetBundleGo("mini_game__drop_item_launcher", PlayMakerDropItemGeneratorCallback);

                // Drop Item
                UnityEngineHelper.LoadAssetBundleGo("mini_game__drop_item", PlayMakerDropItemCallback);
            }
		}

        /// <summary>
        /// 激活玩法逻辑，
        /// </summary>
        public void ActivatePlayMakerGo()
        {
            LogHelper.Log("ActivatePlayMakerGo()");

            // PlayMakerDropItemGo is not activated here and stays inactive.
            GameObjectHelper.SetActive(PlayMakerMainLogicGo, true);
            GameObjectHelper.SetActive(PlayMakerPlayerControlGo, true);
			GameObjectHelper.SetActive(PlayMakerDropItemGeneratorGo, true);
        }

        protected void MiniGameRootCallback(string p_res_name, GameObject p_go)
        {
            this.MiniGameRootGo = p_go;

            // Without a root object no MiniGameMono is added, so the completion action never runs.
            if (this.MiniGameRootGo != null)
            {
                MiniGameMono t_mini_game_mono = this.MiniGameRootGo.AddComponent<MiniGameMono>();

                MiniGameManager.GetInstance.MiniGameMono = t_mini_game_mono;

                t_mini_game_mono.WaitCreateView(m_on_create_view_complete);
            }

            // Cam
            if (this.MiniGameRootGo != null)
            {
                Camera[] t_cams = this.MiniGameRootGo.GetComponentsInChildren<Camera>();
                // Exactly one camera must sit under the root. With 0 or 2, the error is logged,
                // Camera stays null and ViewCreated never returns true.
                if (t_cams.Length != 1)
                {
                    LogHelper.LogError("Cam.count error: " + t_cams.Length);
                }
                else
                {
                    this.Camera = t_cams[0];
                    CameraAdopter.AdoptCamera(this.Camera);
                }
            }
            else
            {
                LogHelper.LogError("MiniGameRoot is null.");
            }
        }

        protected void MiniGameSceneCallback(string p_res_name, GameObject p_go)
        {
            this.MiniGameSceneGo = p_go;
        }

        protected void PlayerGoCallback(string p_res_name, GameObject p_go)
        {
            this.PlayerGo = p_go;

            // 设置位置

            Vector3 t_position = Vector3.zero;
            t_position.z = 9;
            this.PlayerGo.transform.localPosition = t_position;

            this.PlayerGo.AddComponent<PlayerMono>();

            // Whichever of the player and collider callbacks arrives second does the parenting,
            // since UpdateColliderGoHierarchy returns until both objects exist.
            this.UpdateColliderGoHierarchy();

            // The player controller exists from the manager's constructor, so its state can be set
            // as soon as the player loads.
            MiniGameManager.GetInstance.MiniGamePlayerController.PlayerState = PlayerState.Stand;
        }

        protected void PlayerColliderGoCallback(string p_res_name, GameObject p_go)
        {
            this.PlayerColliderGo = p_go;

            this.UpdateColliderGoHierarchy();
        }

        private void UpdateColliderGoHierarchy()
        {
            if (this.PlayerGo == null)
            {
                return;
            }

            if (this.PlayerColliderGo == null)
            {
                return;
            }

            // Parenting and then zeroing the local position puts the collider on the player's
            // origin, so it moves with the player.
            this.PlayerColliderGo.transform.parent = this.PlayerGo.transform;
            TransformHelper.ResetLocalPosition(this.PlayerColliderGo);
        }

        protected void PlayMakerMainLogicCallback(string p_res_name, GameObject p_go)
        {
            LogHelper.Log("PlayMakerMainLogicCallback: " + p_res_name);
            this.PlayMakerMainLogicGo = p_go;

            // Each PlayMaker object is switched off on arrival, so its FSM stays idle until
            // ActivatePlayMakerGo.
            GameObjectHelper.SetActive(this.PlayMakerMainLogicGo, false);
        }

        protected void PlayMakerPlayerControlGoCallback(string p_res_name, GameObject p_go)
        {
            LogHelper.Log("PlayMakerPlayerGoCallback: " + p_res_name);
            this.PlayMakerPlayerControlGo = p_go;

            GameObjectHelper.SetActive(this.PlayMakerPlayerControlGo, false);
        }

        protected void PlayMakerDropItemGeneratorCallback(string p_res_name, GameObject p_go)
        {
            LogHelper.Log("PlayMakerDropItemGeneratorCallback: " + p_res_name);
            this.PlayMakerDropItemGeneratorGo = p_go;

            GameObjectHelper.SetActive(this.PlayMakerDropItemGeneratorGo, false);
        }

		protected void PlayMakerDropItemCallback(string p_res_name, GameObject p_go)
		{
			LogHelper.Log("PlayMakerDropItemCallback: " + p_res_name);
			this.PlayMakerDropItemGo = p_go;

			GameObjectHelper.SetActive(this.PlayMakerDropItemGo, false);
		}
		
		public void DestroyView()
		{
            LogHelper.Log("MiniGameView.DestroyView()");

            // MiniGame
            if (this.MiniGameRootGo != null)
            {
                // Destroying the root also destroys the MiniGameMono on it, which stops its
                // coroutines.
                GameObjectHelper.DestroyGameObject(this.MiniGameRootGo);
            }

            // MiniGame Scene
            if (this.MiniGameSceneGo != null)
            {
                GameObjectHelper.DestroyGameObject(this.MiniGameSceneGo);
            }

            // Player
            if (this.PlayerGo != null)
            {
                GameObjectHelper.DestroyGameObject(this.PlayerGo);
            }

			// Drop
			while (PlayMakerDropItemGoList.Count != 0)
			{
				GameObject t_go = PlayMakerDropItemGoList[0];
				GameObjectHelper.DestroyGameObject(t_go);
				PlayMakerDropItemGoList.RemoveAt(0);
			}

            foreach (KeyValuePair<string, GameObject> t_pair in this.PreLoader.PreloadedPrefabDict)
            {
                GameObjectHelper.DestroyGameObject(t_pair.Value);
            }

            this.PreLoader.PreloadedPrefabDict.Clear();

            // PlayMaker
            if (this.PlayMakerMainLogicGo != null)
            {
                GameObjectHelper.DestroyGameObject(this.PlayMakerMainLogicGo);
            }

            if (this.PlayMakerPlayerControlGo != null)
            {
                GameObjectHelper.DestroyGameObject(this.PlayMakerPlayerControlGo);
            }

            if (this.PlayMakerDropItemGeneratorGo != null)
            {
                GameObjectHelper.DestroyGameObject(this.PlayMakerDropItemGeneratorGo);
            }

            if (this.PlayMakerDropItemGo != null)
            {
                GameObjectHelper.DestroyGameObject(this.PlayMakerDropItemGo);
            }

            // Manager
            if (this.PreLoader != null)
            {
                this.PreLoader.Dispose();
                // After this, PreLoader returns null, so the view cannot load again. The manager
                // drops its reference in DestroyView.
                m_preloader = null;
            }
        }

        public const float CROSS_FADE_TIME_SEC = 0.1f;

        /// <summary>
        /// 播放Avatar动作
        /// </summary>
        /// <param name="p_anim_name"></param>
        public void PlayAnimation(string p_anim_name)
        {
            if (this.PlayerGo == null)
            {
                LogHelper.LogWarnning("PlayerGo is null.");
                return;
            }

            // Repeated calls with the same name do nothing; for example, PlayAnimation("run")
            // twice cross-fades once. The name is recorded only when an Animation component is
            // found.
            if (CurPlayingAnimName == p_anim_name)
            {
                LogHelper.Log("Anim is the same.");
                return;
            }

            Animation t_animation = this.PlayerGo.GetComponent<Animation>();
            if (t_animation == null)
            {
                LogHelper.Log("TravellerView's animation is null: " + TransformHelper.GetHierarchyPath(this.PlayerGo.transform));
                return;
            }

            {
                CurPlayingAnimName = p_anim_name;

                // Blends from the current clip over CROSS_FADE_TIME_SEC (0.1 s), and the loop wrap
                // mode makes the new clip repeat.
                t_animation.CrossFade(p_anim_name, CROSS_FADE_TIME_SEC);
                t_animation.wrapMode = WrapMode.Loop;
            }
        }

		#endregion
	}
}
