/*
 * A PVE map node whose single node id packs a chapter id and an inner id through PVEManager's
 * compose and decompose helpers. It stores per-node visibility settings. In a wonderland graph it
 * declines the highlight while the player stands on it with an interrupt pending. A portal node
 * picks a target node from its parameter string and hands it to PVEManager.PortalToPVE. When the
 * string has several entries, the current trigger progress decides which one is used.
 * IsChapterLocked asks the node's own chapter manager.
 */
namespace Game.PVE
{
    using Graph;

    public class KeyDotObject : Node, IKeyDotObject
    {
        #region Property

        /// <summary>
        /// Explicit cast, so reading it throws InvalidCastException when the node's graph manager
        /// is not a PVEManager.
        /// </summary>
        public PVEManager PVEManager
        {
            get { return (PVEManager)this.GraphManager; }
        }

        public int ChapterId
        {
            get { return Game.PVE.PVEManager.DecomposeChapterId(NodeId); }
        }

        public int InnerId
        {
            get { return Game.PVE.PVEManager.DecomposeInnerId(NodeId); }
        }

        #endregion Property

        #region Construct & Destroy

        public KeyDotObject(IGraphManager p_graph_manager, ISectionManager p_section_manager) : base(p_graph_manager, p_section_manager)
        {
        }

        /// <summary>
        /// Composes the node id from the two parts; ChapterId and InnerId decompose that same id to
        /// read them back.
        /// </summary>
        public void Init(int p_chapter_id, int p_inner_id, float p_coord_x, float p_coord_y)
        {
            Init(Game.PVE.PVEManager.ComposeId(p_chapter_id, p_inner_id), p_coord_x, p_coord_y);
        }

        protected Game.Wonderland.NodeVisibilityChangeMode m_config_visibility_change_mode = Wonderland.NodeVisibilityChangeMode.Always_Visible_After_Leave;
        protected bool m_config_initial_visibility = true;
        protected int m_config_visibility_param = -1;
        /// <summary>
        /// Also resets the current self visibility to the initial value. Without this call the
        /// field defaults apply: visible, Always_Visible_After_Leave and parameter -1.
        /// </summary>
        public void InitNodeVisibilityConfig(bool p_initial_visibility, Wonderland.NodeVisibilityChangeMode p_visibility_change_mode, int p_visibility_param)
        {
            m_config_initial_visibility = p_initial_visibility;
            m_config_visibility_change_mode = p_visibility_change_mode;
            m_config_visibility_param = p_visibility_param;
            m_self_visibility = m_config_initial_visibility;
        }


        override public void Dispose()
        {
            base.Dispose();

            LogHelper.NotImplemented();
        }

        #endregion Construct & Destroy

        #region Check - Interrupt

        override public void SetEdgeTargetNearByPlayerTraveller(bool p_is_high_light)
        {
            // Only turning the highlight on is filtered; turning it off always reaches the base.
            if (p_is_high_light)
            {
                if (this.GraphManager.IsWonderland() == true)
                {
                    Wonderland.IWonderlandManager _wolderland_manager = (this.GraphManager as Wonderland.IWonderlandManager);
                    // The highlight is skipped only when all four hold: a turn is running rather
                    // than waiting for input, a player traveller exists, it is attached to this
                    // node, and an interrupt will fire when it stops.
                    if ((_wolderland_manager.TurnState != Wonderland.TurnState.WaitingForInput) && (_wolderland_manager.PlayerTraveller != null) && (_wolderland_manager.PlayerTraveller.AttachedNode == this) && _wolderland_manager.WillInterruptOnStopped())
                    {
                        //NOTE:Wonderland High Light only when not at Interrupt
                        return;
                    }
                }
            }

            base.SetEdgeTargetNearByPlayerTraveller(p_is_high_light);
        }

        override public void CheckPortal()
        {
            if (NodeType == NodeType.Portal)
            {
                LogHelper.LogWarnning("Portal Found: " + GetDescription());
                // Stays 0 when no entry matches, and 0 is then passed to PortalToPVE.
                int _portal_target_node_id = 0;
                char _separator = ';';
                // Two formats. With ';' the string is a list of "start,end,chapter,node" entries
                // chosen by trigger progress. Without ';' the whole string is one node id. E.g.
                // "0,10,2,5;11,99,3,1" with progress 12: the first range 0..10 fails, the second
                // 11..99 matches, giving ComposeId(3,1).
                if (m_node_type_param.IndexOf(_separator) >= 0)
                {
                    string[] _object_array = m_node_type_param.Split(_separator);
                    char _target_separator = ',';
                    int _curTriggerId = Proxy<TriggerProxy>.Instance.GetCurrentProgress(0);
                    LogHelper.Log("Cur Trigger Progress: " + _curTriggerId);
                    for (int i = 0; i < _object_array.Length; i++)
                    {
                        string _object = _object_array[i];

                        string[] _target_node_array = _object.Split(_target_separator);

                        // Entries without exactly four comma fields are logged and skipped; a
                        // non-numeric field makes int.Parse throw a FormatException.
                        if (_target_node_array.Length != 4)
                        {
                            LogHelper.LogError("Section Length error: " + _target_node_array.Length);
                            continue;
                        }

                        int _trigger_target_node_start = int.Parse(_target_node_array[0]);
                        int _trigger_target_node_end = int.Parse(_target_node_array[1]);
                        int _target_chapter_id = int.Parse(_target_node_array[2]);
                        int _target_node_id = int.Parse(_target_node_array[3]);

                        // Both ends are inclusive and the first matching entry wins.
                        if (_curTriggerId >= _trigger_target_node_start && _curTriggerId <= _trigger_target_node_end)
                        {
                            _portal_target_node_id = Game.PVE.PVEManager.ComposeId(_target_chapter_id, _target_node_id);
                            LogHelper.Log("Portal Section: " + _portal_target_node_id);
                            break;
                        }
                    }
                }
                else
                {
                    _portal_target_node_id = Game.PVE.PVEManager.ParseNodeId(m_node_type_param);
                    LogHelper.Log("One Portal Target: " + _portal_target_node_id);
                }

                PVEManager.Instance.PortalToPVE(_portal_target_node_id);
            }
        }
        #endregion Check - Interrupt

        #region Event

        override public void OnTravellerPassedBy()
        {
            base.OnTravellerPassedBy();
        }

        override public bool OnTravellerStopped(ITraveller p_traveller)
        {
            bool _ret = base.OnTravellerStopped(p_traveller);

            return _ret;
        }
        #endregion Event

        /// <summary>
        /// A missing chapter manager counts as locked. The explicit cast throws if the section
        /// manager is not an IChapterManager.
        /// </summary>
        public bool IsChapterLocked()
        {
            var chapter_mgr = (IChapterManager)PVEManager.GetSectionManager(this.ChapterId);
            if (chapter_mgr == null)
            {
                LogHelper.LogError("chapter mgr is null: " + this.ChapterId);
                return true;
            }

            if (chapter_mgr.IsChapterLocked())
            {
                return true;
            }

            return false;
        }

        public override bool CheckTrigger_AttachmentStopped(ITraveller p_traveller)
        {
            bool ret = base.CheckTrigger_AttachmentStopped(p_traveller);

            return ret;
        }

    }
}
