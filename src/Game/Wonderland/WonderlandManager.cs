/*
 * Specialises the PVE graph manager for wonderland chapters. Factory overrides let the base
 * PVEManager build wonderland nodes, edges, views, attachments, travellers and section managers,
 * and path overrides place scene resources and the camera. A lazily created static instance holds
 * turn state, battle info, a mine manager and the list of entered ids, and Dispose clears it so
 * the next Instance access builds a fresh manager. Entry goes through static EnterWonderland,
 * which resets HP, stores the partner ids statically and starts loading only when no instance
 * exists. Death checks combine the current actor's HP, clamped to 1, with every listed partner's
 * HP.
 */
using UnityEngine;
using TDStruct;
using System.Collections.Generic;
using Game.Graph;
using Game.PVE;
using Game.Wonderland;
using Game.Wonderland.Circuit;

using Assets.Game.Proxy.Player;


namespace Game.Wonderland
{
    public class WonderlandManager : PVEManager, IWonderlandManager
    {
        /// <summary>
        /// Null until Instance is first read, and null again after Dispose.
        /// </summary>
        private static WonderlandManager m_wonder_land_manager = null;

        /// <summary>
        /// Side length of one grid cell in world units, used by ConvertGridToWorldPosXZ.
        /// </summary>
        public const float GRAPH_CELL_WIDTH_HEIGHT = 4.8f;
        public const bool OPEN_WONDERLAND_DEBUG = false;
        public const bool DEBUG_SKIP_SERVER_VERIFY = false;
        public const bool DEBUG_SKIP_WONDERLAND_BATTLE = true;
        public const bool DEBUG_WONDERLAND_BATTLE_WIN = true;

        /// <summary>
        /// Set by EnterWonderland; OnCheckRoleAllDead iterates it, so it must be set before that
        /// check runs.
        /// </summary>
        public static List<long> m_partner_id_list = null;

        /// <summary>
        /// Set to true by UpdateNearlyDead when the current actor's HP has reached 0.
        /// </summary>
        private bool m_bCurrentMajorIsDead; // internal use only
        /// <summary>
        /// Each id appears at most once, because SetWonderlandEntered skips ids already present.
        /// </summary>
        protected List<int> m_entered_wonderland_id_list = new List<int>();
        protected int m_turn_count = 1;
        protected WonderlandBattleInfo m_battle_info;
        protected TurnState m_turn_state;
        protected int m_monster_event_executed_turn_count = 0;

        protected MineManager m_mine_manager;
        protected static Dictionary<int, bool> m_temp_archive_dict = new Dictionary<int, bool>();

        /// <summary>
        /// The GO_TO_MAIN_MENU observer registered here is removed only in Dispose, so every
        /// constructed manager must be disposed.
        /// </summary>
        public WonderlandManager()
        {
            m_battle_info = new WonderlandBattleInfo();
            m_mine_manager = new MineManager( this );

            m_turn_count = 1;

            Singleton<NotificationCenter>.instance.AddObserver( this, ENotificationIDs.GO_TO_MAIN_MENU, OnGotoMainMenu );
        }

        #region FACTORY METHOD

		public override INode CreateNode( ISectionManager p_section_manager )
		{
			return new WonderlandNode( this, p_section_manager );
		}

		public override IEdge CreateEdge()
		{
			return new WonderlandEdge( this );
		}

        public override NodeView CreateNodeView( INode p_node )
        {
            return new WonderlandNodeView( p_node );
        }

        public override IAttachment CreateAttachment( int p_wonderland_instance_type )
        {
            // The int is cast to AttachmentType. Any unlisted value logs a warning and yields a
            // generic ChapterObject, so the caller always gets an attachment, never null.
            switch( (AttachmentType)p_wonderland_instance_type)
			{
				case AttachmentType.Wonderland_VisibleMonster :
					return new VisibleMonsterAttachment( this, p_wonderland_instance_type );
				case AttachmentType.Wonderland_NeedleTrap :
					return new NeedleTrapAttachment( this, p_wonderland_instance_type );
				case AttachmentType.Wonderland_DropTrap :
					return new DropTrapAttachment( this, p_wonderland_instance_type );
				case AttachmentType.Wonderland_TreasureBox :
					return new TreasureBoxAttachment( this, p_wonderland_instance_type );
				case AttachmentType.Wonderland_FinalTreasure :
					return new FinalTreasureAttachment( this, p_wonderland_instance_type );
				case AttachmentType.Wonderland_Portal :
					return new PortalAttachment( this, p_wonderland_instance_type );
				case AttachmentType.Wonderland_Key :
					return new KeyAttachment( this, p_wonderland_instance_type );
				case AttachmentType.Wonderland_Switch :
					return new SwitchAttachment( this, p_wonderland_instance_type );
				case AttachmentType.Wonderland_Shift :
					return new ShiftAttachment( this, p_wonderland_instance_type );
				case AttachmentType.Wonderland_Jump :
					return new JumpAttachment( this , p_wonderland_instance_type );
				case AttachmentType.Wonderland_BoxMonster :
					return new BoxMonsterAttachment( this, p_wonderland_instance_type );
				case AttachmentType.Wonderland_Exit :
					return new ExitAttachment( this, p_wonderland_instance_type );
				default :
					LogHelper.LogWarnning( "CreateWonderlandAttachment, use default attachment: " + p_wonderland_instance_type );
					return new ChapterObject( this, p_wonderland_instance_type );
			}
        }

        public override INodeStateManager CreateNodeStateManager()
        {
            return new WonderlandNodeStateManager( this );
        }

        public override ITraveller CreateTraveller( IGraphManager p_graph_manager )
        {
            return new WonderlandTraveller( p_graph_manager );
        }

        public override TravellerView CreateTravellerView( ITraveller p_traveller )
        {
            return new WonderlandTravellerView( p_traveller );
        }

        public override ITravellerNavigator CreateTravellerNavigator( ITraveller p_traveller )
        {
            return new WonderlandTravellerNavigator( p_traveller );
        }

		public override ISectionManager CreateSectionManager( IGraphManager p_graph_manager, int p_chapter_id )
		{
			return new WonderlandSectionManager( p_graph_manager, p_chapter_id );
		}
        #endregion

        #region OVERRIDE PATH/RESOURCE METHOD
		public override string GetGraphRootGoPath()
		{
			return "wonderland_scene_root";
		}
        /// <summary>
        /// Paths are built from GetDescription, which LoadGraphRootCallback also assigns as the
        /// root object's name, so "Game.Wonderland.WonderlandManager/PVEMonoMain" resolves under
        /// that root.
        /// </summary>
        public override string GetMonoGoPath()
        {
            return GetDescription() + "/PVEMonoMain";
        }

        public override string GetCameraPath()
        {
            return GetDescription() + "/RotRoot/SceneRoot/Main Camera";
        }

        public override string GetBackgroundModelPath( int p_section_id )
        {
            return GetWodnerlandBgModelPath( p_section_id );
        }

		/// <summary>
		/// The section id is ignored; every section gets the same background model.
		/// </summary>
		public static string GetWodnerlandBgModelPath( int p_section_id )
		{
            string string_ret = "s_map_mijing";
            return string_ret;
		}

        public override string GetEdgeModelPath()
        {
            return "e_mijing_lujing";
        }

        /// <summary>
        /// Together with GetCameraRotation, this places the camera 10 units up and 10.92 back,
        /// pitched 40 degrees down about X.
        /// </summary>
        public override Vector3 GetCameraOffset()
        {
            return new Vector3( 0f, 10f, -10.92f );
        }

        public override Vector3 GetCameraRotation()
        {
            return new Vector3( 40f, 0f, 0f );
        }
        #endregion
        #region SYS

        /// <summary>
        /// Creates the manager on demand. GetInstance below never creates one, which is how
        /// EnterWonderland tells whether a wonderland is already running.
        /// </summary>
        public static WonderlandManager Instance
        {
            get
            {
                if( m_wonder_land_manager == null )
                {
                    m_wonder_land_manager = new WonderlandManager();
                }
                return m_wonder_land_manager;
            }
        }

        public static WonderlandManager GetInstance
        {
            get
            {
                return m_wonder_land_manager;
            }
        }

        /// <summary>
        /// The steps run in order: detach the observer, dispose the base, dispose the mine manager,
        /// then clear the static reference.
        /// </summary>
        public override void Dispose()
        {
            LogHelper.Log( "WonderlandManager.Dispose()" );
            Singleton<NotificationCenter>.instance.RemoveObserver( this );

            base.Dispose();

            if( this.MineManager != null )
            {
                this.MineManager.Dispose();
                m_mine_manager = null;
            }

            m_wonder_land_manager = null;
        }
        #endregion
        #region HELP

        /// <summary>
        /// Only marks the network as needed and sends the registration request; loading happens
        /// separately, through EnterWonderland.
        /// </summary>
        public static void RequestEnterWonderland( int p_chapter_id, List<long> p_list_partner_id )
        {
            Proxy<LoginProxy>.Instance.NeedNetwork = true;

            Proxy<WonderlandProxy>.Instance.c2s_wonderland_register( p_chapter_id, p_list_partner_id );
        }

        public static void EnterWonderland( int p_chapter_id, List<long> p_list_partner_id, NodeType p_node_type = NodeType.Born, string p_node_param = "" )
        {
            LogHelper.Log( "WonderlandManager.EnteWonderland( " + p_chapter_id + ", " + p_node_type + ", " + p_node_param + " )" );

			List<ActorInfo> list_actor_info = Proxy<PlayerProxy>.Instance.PlayerInfo.actorList;
			// HP of all actors and of the listed partners is reset before the re-entry check, so
			// it happens even when the check then logs an error.
			for( int index = 0; index < list_actor_info.Count; ++index )
			{
				ActorInfo actor_info = list_actor_info[index];
				actor_info.ResetHp();
			}

            m_partner_id_list = p_list_partner_id;
			for( int index = 0; index < m_partner_id_list.Count; ++index )
			{
				long partner_id = m_partner_id_list[index];
				PartnerInfo parther_info = Proxy<PlayerProxy>.Instance.GetPartnerInfo( partner_id );
				parther_info.ResetHp();
			}

			// If an instance already exists, nothing is loaded; ShowWonderland is the path for
			// showing an existing wonderland again.
			if( GetInstance != null )
			{
				LogHelper.LogError( "Should Never ReEnterWonderland, use ShowWonderland after Wonderland.Entered." );
			}
			else
			{
				GlobalFunction.SendNotification( ENotificationIDs.loading, new WonderlandLoader( new PVELoaderParam( p_chapter_id, p_node_type, p_node_param ) ) );
			}
        }

        public void ShowWonderland()
        {
            LogHelper.Log( "WonderlandManager.ShowWonderland()" );

            // Reloads using the static PVELoaderParam values left by the previous load.
            GlobalFunction.SendNotification( ENotificationIDs.loading, new WonderlandLoader( new PVELoaderParam( PVELoaderParam.ChapterId, PVELoaderParam.NodeType, PVELoaderParam.NodeParam ) ) );
        }

        public void ShowWonderland( int p_chapter_id )
        {
            LogHelper.Log( "WonderlandManager.ShowWonderland( " + p_chapter_id + " )" );
            ShowPVE( p_chapter_id );
        }

        public void HideWonderland()
        {
            LogHelper.Log( "WonderlandManager.HideWonderland()" );
            HidePVE();
        }

        /// <summary>
        /// Dispose runs first, so Instance is null by the time the exit trigger is checked one
        /// frame later through the frame timer.
        /// </summary>
        public void ExitWonderland()
        {
            LogHelper.Log( "WonderlandManager.ExitWonderland()" );
            Dispose();
            LogHelper.LogWarnning( "WonderlandManager.Instance ==> null." );

            Proxy<LoginProxy>.Instance.NeedNetwork = false;

            Singleton<TimerManager>.instance.AddFrameTimerAction( 1, delegate(object obj) {
                Proxy<TriggerProxy>.Instance.CheckTrigger( Proxy<TriggerProxy>.Instance.wonderlandExit, TDStruct.TriggerType.WonderlandState );
            } );
        }

		/// <summary>
		/// Creates one section manager per distinct LevelId in the node config that has no manager
		/// yet, and adds it to SectionManagerList. Of those new managers, only ones whose ChapterId
		/// equals PVELoaderParam.ChapterId load data. Example: LevelIds 5, 5, 7 with none existing
		/// gives two managers.
		/// </summary>
		protected override void LoadNodes()
		{
			// The circuit diagram is cleared first so nodes loaded here start from an empty
			// diagram.
			CircuitHelper.ClearCircuitDiagram();

            WonderlandNodeCfg[] wonderland_nodes_cfg = Singleton<WonderlandNodeConfig>.instance.Get();
			List<ISectionManager> list_section_managers = new List<ISectionManager>();

            for (int  i = 0; i < wonderland_nodes_cfg.Length; i++)
			{
				WonderlandNodeCfg node_cfg = wonderland_nodes_cfg[i];
				int section_id = node_cfg.LevelId;
				ISectionManager section_manager = GetSectionManager( section_id );

				if( section_manager == null )
				{
					section_manager = this.CreateSectionManager( this, section_id );
					this.SectionManagerList.Add( section_manager );
					list_section_managers.Add( section_manager );
				}
			}

            list_section_managers.ForEach(delegate(ISectionManager t_section)
            {
                if (t_section.ChapterId == PVELoaderParam.ChapterId)
                {
                    t_section.LoadData();
                }
            });
		}

        protected override void LoadGraphRootCallback( string p_res_name, GameObject p_go )
        {
            // The root is renamed before the base callback so that the GetDescription-based paths
            // resolve.
            p_go.name = GetDescription();

            base.LoadGraphRootCallback( p_res_name, p_go );

            // add camera to adopter for window size
            Transform tran = CameraController.m_cam_go.transform;
            Camera camera = tran.GetComponent<Camera>();
            // Applies the letterbox viewport to the scene camera for the current screen size.
            CameraAdopter.AdoptCamera(camera);
        }

        #endregion
        #region GET/SET
        public WonderlandTraveller WonderlandTraveller
        {
            get
            {
                // A cast, so PlayerTraveller must be the WonderlandTraveller produced by
                // CreateTraveller.
                return (WonderlandTraveller)PlayerTraveller;
            }
        }

        public TurnState TurnState
		{
			get
			{
				return m_turn_state;
			}
			set
			{
				m_turn_state = value;
			}
		}
		public int MonsterEventExecutedTurnCount
		{
			get
			{
				return m_monster_event_executed_turn_count;
			}
			set
			{
				m_monster_event_executed_turn_count = value;
			}
		}
		public int TurnCount
		{
			get
			{
				return m_turn_count;
			}
			set
			{
				m_turn_count = value;
			}
		}
		public MineManager MineManager
		{
			get
			{
				return m_mine_manager;
			}
		}
		public WonderlandBattleInfo BattleInfo
		{
			get
			{
				return m_battle_info;
			}
		}

		public bool CurrentMajorIsDead
		{
			get
			{
				return m_bCurrentMajorIsDead;
			}

			set
			{
				m_bCurrentMajorIsDead = value;
			}
		}

		/// <summary>
		/// Walks the instance config in order and keeps only entries owned by this wonderland with
		/// InstanceType 4. For each one it adds true when the box is not yet opened and false when
		/// it has been opened.
		/// </summary>
		public static List<bool> TreasureInfo( int wonderlandID )
		{
			List<bool> default_accept_state = new List<bool>();
			foreach (WonderlandInstanceCfg instance in Singleton<WonderlandInstanceConfig>.instance.Get())
			{
				if( instance.OwnerDotChapterId != wonderlandID )
				{
					continue;
				}
				if (instance.InstanceType == 4)
				{
					if (Proxy<WonderlandProxy>.Instance.IsBoxOpened(wonderlandID, instance.Id))
					{
						default_accept_state.Add(false);
					}
					else
					{
						default_accept_state.Add(true);
					}
				}
			}
			return default_accept_state;
		}
		
		/// <summary>
		/// Clamps a zero or negative HP to 1 and records the death in the flag instead, so the
		/// actor keeps a positive HP. It writes through Instance, which creates a manager if none
		/// exists.
		/// </summary>
		public void UpdateNearlyDead()
		{
            ActorInfo actor_info = Proxy<PlayerProxy>.Instance.GetActorInfo( Proxy<PlayerProxy>.Instance.PlayerInfo.CurActorId );
            if( actor_info.curHp <= 0 )
            {
                actor_info.curHp = 1;
                Instance.CurrentMajorIsDead = true;
            }
		}

		public void OnWonderlandFail()
		{
            PlayerTraveller.PlayAnimation("c_h_pve_wanglu_die", WrapMode.Once);
		}


		/// <summary>
		/// Returns true only when the current actor is flagged dead and every partner in
		/// m_partner_id_list has curHp &lt;= 0. With the actor dead and an empty partner list, it
		/// returns true.
		/// </summary>
		public bool OnCheckRoleAllDead()
		{
			Instance.UpdateNearlyDead();
			if( CurrentMajorIsDead )
			{
				bool all_dead= true;
                for( int i = 0; i < m_partner_id_list.Count; i++ )
                {
                    PartnerInfo info = Proxy<PlayerProxy>.Instance.GetPartnerInfo( m_partner_id_list[i] );
					if (info.curHp > 0)
					{
						all_dead = false;
						break;
					}
				}
				if (all_dead)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Linear search over the player's partner list; when the id is absent it logs an error and
		/// returns null.
		/// </summary>
		public PartnerInfo GetPartnerInfo( long p_partner_id )
		{
			List<PartnerInfo> list_partner_info = Proxy<PlayerProxy>.Instance.PlayerInfo.partnerList;
			for( int index = 0; index < list_partner_info.Count; ++index )
			{
				if( list_partner_info[index].id == p_partner_id )
				{
					return list_partner_info[index];
				}
			}

			LogHelper.LogError( "Partner.id not found: " + p_partner_id );
			return null;
		}

		public override string GetDescription()
		{
            return "Game.Wonderland.WonderlandManager";
		}
		#endregion
        #region GRID SYS


		/// <summary>
		/// Converts grid coordinates to a diamond layout. half = sin(45°) * 4.8 ≈ 3.394, x = (cx +
		/// cy) * half and y = (cy - cx) * half. Example: (1, 0) gives (3.394, -3.394) and (1, 1)
		/// gives (6.788, 0).
		/// </summary>
		public static UnityEngine.Vector2 ConvertGridToWorldPosXZ( int p_coord_x, int p_coord_y )
		{
			Vector2 world_pos = Vector2.zero;
			float cell_distance_half = Mathf.Sin( Mathf.PI * 0.25f ) * GRAPH_CELL_WIDTH_HEIGHT;

			world_pos.x += p_coord_x * cell_distance_half;
			world_pos.x += p_coord_y * cell_distance_half;
			world_pos.y -= p_coord_x * cell_distance_half;
			world_pos.y += p_coord_y * cell_distance_half;

			return world_pos;
		}

        #endregion
		
		/// <summary>
		/// Background music plays only when the config has an entry for id; the scene-object audio
		/// notification is sent one frame later either way.
		/// </summary>
		public override void PlayAudio(int id)
		{
            TDStruct.Wonderland tdInfo = Singleton<WonderlandConfig>.instance.Get(id);
			if (null != tdInfo)
			{
				AudioManager.Instance.PlayAudio(AudioManager.AudioType.eBGMusic, tdInfo.Audio_name, AudioManager.AudioSpaceType.e2D, AudioManager.AudioCreateType.eOnly);
			}
			Singleton<TimerManager>.instance.AddFrameTimerAction(1, (object obj) => 
			{
				GlobalFunction.SendNotification(ENotificationIDs.play_scene_obj_audio);
			});
		}

		/// <summary>
		/// Stops and disposes both the background music and the scene-object audio channels.
		/// </summary>
		public void StopAudio()
		{
            AudioManager.Instance.StopAndDisposeAudio(AudioManager.AudioType.eBGMusic);
			AudioManager.Instance.StopAndDisposeAudio(AudioManager.AudioType.eSceneObj);
		}

        public bool CheckWonderlandEntered(int wonderlandID)
        {
            if( m_entered_wonderland_id_list.Contains( wonderlandID ) )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Keeps the list free of duplicates; CheckWonderlandEntered reads the same list.
        /// </summary>
        public void SetWonderlandEntered( int p_wonderland_id )
        {
            if( m_entered_wonderland_id_list.Contains( p_wonderland_id ) )
            {
                return;
            }
            m_entered_wonderland_id_list.Add( p_wonderland_id );
        }

        /// <summary>
        /// Exits through the wonderland UI, clears the network flag, closes stacked and sub UIs,
        /// and ends any story in progress together with its panel.
        /// </summary>
        private void OnGotoMainMenu(INotification notification)
        {
            ui_wonder_main.ExitWonderland();

            Proxy<LoginProxy>.Instance.NeedNetwork = false;

            Singleton<ViewControl>.instance.CloseStackAndSubUI();
            if( Proxy<GameStoryProxy>.Instance.is_story_playing )
            {
                GlobalFunction.ClosePanel( "ui_story" );
                Proxy<GameStoryProxy>.Instance.EndStory();
            }
        }
	}
}
