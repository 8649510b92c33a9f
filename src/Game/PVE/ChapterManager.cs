/*
 * Builds one chapter's graph from config tables and keeps its lock flag and fog manager.
 * InitializeManagers creates the node and attachment managers. LoadChapterData, which forwards to
 * LoadChapterData_Excel, then adds this chapter's nodes, the edges whose both ends lie in it, and
 * its attachments, with saved archive data overriding placement. BranchAttachmentLogic runs with
 * p_init true at the end of loading and can be called with false to add, remove or re-trigger
 * branch attachments as branch task state changes. Node ids throughout are built with
 * PVEManager.ComposeId from a chapter id and an inner id.
 */
using Game.Graph;
namespace Game.PVE
{
    /// <summary>
    /// 章节管理器.用来管理章节数据。
    /// Chapter Manager. To manage chapter data.
    /// </summary>
    public class ChapterManager : SectionManager, IChapterManager
    {
        /// <summary>
        /// 迷雾管理器 。 Manager for fog.
        /// </summary>
        private IChapterFogManager m_fog_manager;

        /// <summary>
        /// 当前章节是否已经被锁住。
        /// True if current chapter is locked.
        /// </summary>
        private bool m_chapter_locked;


        /// <summary>
        /// 构造章节管理器.
        /// Constructor of ChapterManager
        /// </summary>
        /// <param name="p_graph_manager">The graph manager which command this chapter.<see cref="Game.Graph.IGraphManager"/></param>
        /// <param name="p_chapter_id">The chapter id.</param>
        public ChapterManager(Game.Graph.IGraphManager p_graph_manager, int p_chapter_id)
            : base(p_graph_manager, p_chapter_id)
        {
            // The fog manager is created once per chapter here and is returned unchanged by
            // FogManager.
            m_fog_manager = new ChapterFogManager();
        }

        protected override void LoadChapterData()
        {
            LoadChapterData_Excel();
        }

        /// <summary>
        /// Both managers are replaced on each call; the attachment manager receives the graph
        /// manager as well as this chapter.
        /// </summary>
        public override void InitializeManagers()
        {
            m_node_manager = new ChapterDotManager(this);
            m_attach_manager = new ChapterObjectManager(m_graph_manager, this);
        }

        public override void Dispose()
        {
            base.Dispose();
        }
        #region definition inherited from IChapterManager

        /// <summary>
        /// 迷雾管理器
        /// The fog manager 
        /// </summary>
        /// <value></value>
        public IChapterFogManager FogManager
        {
            get { return m_fog_manager; }
        }
        #endregion definition inherited from IChapterManager


        /// <summary>
        /// 从excel表格中读取章节数据.
        /// Load section data from excel table.
        /// </summary>
        protected virtual void LoadChapterData_Excel()
        {
            // Scans the whole node table and keeps only rows whose ChapterId matches this chapter.
            // Each node is placed at Coord[0], Coord[1] and then given its trigger list, lock tip
            // and node type through chained setters on the returned node.
            foreach (TDStruct.SceneNodeCfg l_current_scene_node in SceneNodeConfig.instance.Get())
            {
                int l_chapter_id = l_current_scene_node.ChapterId;
                int l_innter_id = l_current_scene_node.InnerId;
                if (l_chapter_id != this.ChapterId)
                {
                    continue;
                }
                this.AddNode(PVEManager.ComposeId(l_current_scene_node.ChapterId, l_current_scene_node.InnerId), l_current_scene_node.Coord[0], l_current_scene_node.Coord[1])
                    .SetTriggerList(l_current_scene_node.TriggerList)
                    .InitLockTip((NodeLockTipType)l_current_scene_node.LockTipType, l_current_scene_node.LockTipParam)
                    .InitNodeType((NodeType)l_current_scene_node.NodeType, l_current_scene_node.TypeParam);

            }

            // A null line table ends loading here, so no attachments or branch attachments are
            // added either.
            TDStruct.SceneNodeLineCfg[] l_scene_node_line_cfg_ary = SceneNodeLineConfig.instance.Get();
            if (l_scene_node_line_cfg_ary == null)
            {
                LogHelper.LogError("SceneNodeLineConfig.instance.Get() is null.");
                return;
            }
            foreach (TDStruct.SceneNodeLineCfg l_line in l_scene_node_line_cfg_ary)
            {
                TDStruct.SceneNodeLineCfg l_temp_line = l_line;
                // A line is kept only when both its source and destination chapter equal this
                // chapter; lines leading to or from another chapter are skipped.
                if (l_temp_line.ChapterId != this.ChapterId)
                {
                    continue;
                }
                if (l_temp_line.DstChapterId != this.ChapterId)
                {
                    continue;
                }
                // Connection type 1 adds a one-way edge from source to destination. Type 2 adds a
                // pair of edges and gives both the same lock. Any other value is logged and the
                // line is dropped.
                if (l_temp_line.ConnectionType == 1)
                {
                    this.AddSimplexEdge(l_temp_line.Id, PVEManager.ComposeId(l_temp_line.ChapterId, l_temp_line.SrcDotId), PVEManager.ComposeId(l_temp_line.DstChapterId, l_temp_line.DstInnerDotId), true)
                        .InitLock((EdgeLockType)l_temp_line.LockType, l_temp_line.LockParam);
                }
                else if (l_temp_line.ConnectionType == 2)
                {
                    IEdge[] l_t_edge_ary = this.AddDuplexEdge(l_temp_line.Id, PVEManager.ComposeId(l_temp_line.ChapterId, l_temp_line.SrcDotId), PVEManager.ComposeId(l_temp_line.DstChapterId, l_temp_line.DstInnerDotId));
                    if (l_t_edge_ary == null)
                    {
                        LogHelper.LogError("edge list is null.");
                        continue;
                    }
                    // The duplex call must return exactly two edges; a null or differently sized
                    // result is logged and no locks are set for that line.
                    if (l_t_edge_ary.Length != 2)
                    {
                        LogHelper.LogError("edge list's len error: " + l_t_edge_ary.Length);
                        continue;
                    }
                    for (int k = 0; k < l_t_edge_ary.Length; k++)
                    {
                        IEdge l_e = l_t_edge_ary[k];
                        l_e.InitLock((EdgeLockType)l_temp_line.LockType, l_temp_line.LockParam);
                    }
                }
                else
                {
                    LogHelper.LogError("Error type: " + l_temp_line.ConnectionType);
                }

            }
            // For each scene instance, the CreateOnLoad flag and the saved archive record decide
            // whether it is added. With flag 1 it is added unless a record says it left the scene;
            // with flag 0 it is added only when a record says it is in the scene. Any other flag
            // value skips it with a warning.
            foreach (TDStruct.SceneInstanceCfg l_instance in SceneInstanceConfig.instance.Get())
            {
                // A null entry ends the whole scan, so entries after it are not considered.
                if (l_instance == null)
                {
                    LogHelper.LogError("Node cfg is null.");
                    break;
                }
                AttachmentArchiveData arch_data = PVEProxy.LoadAttachment(l_instance.Id);
                if (l_instance.CreateOnLoad == 1)
                {
                    if (arch_data.HaveRecord)
                    {
                        if (arch_data.ExistInScene)
                        {
                        }
                        else
                        {
                            continue;     //继续循环！
                        }
                    }
                    else
                    {
                        //创建该附件
                    }
                }
                else if (l_instance.CreateOnLoad == 0)
                {
                    if (arch_data.HaveRecord)
                    {
                        if (arch_data.ExistInScene)
                        {
                            //创建该附件
                        }
                        else
                        {
                            continue;     //继续循环！
                        }
                    }
                    else
                    {
                        continue;    //继续循环！
                    }
                }
                else
                {
                    LogHelper.LogWarnning("CreateOnLoad param error: " + l_instance.CreateOnLoad);
                    continue;
                }

                int l_template_id = l_instance.TemplateId;


                // The owner chapter check comes after the archive load, so the archive is read
                // even for instances that belong to other chapters.
                if (l_instance.OwnerDotChapterId != ChapterId)
                {
                    continue;
                }
                int l_rot = l_instance.Rot;
                int l_node_id = PVEManager.ComposeId(l_instance.OwnerDotChapterId, l_instance.OwnerDotInnerId);
                // A saved record replaces both the configured rotation and the owner node, so the
                // saved angle and node take precedence.
                if (arch_data.HaveRecord)
                {
                    l_rot = arch_data.Angle;
                    l_node_id = arch_data.NodeId;
                }
                this.AddAttachment(l_instance, false, l_rot, l_node_id)
                    .SetTriggerList(l_instance.TriggerList)
                    .SetGlobalTriggerList(l_instance.GlobalTriggerList)
                    .SetInstanceType((InstanceType)l_instance.InstanceType);
            }
            // Branch attachments are added last in init mode, which only adds them without
            // creating views or sending stop events.
            BranchAttachmentLogic(true);
        }

        /// <summary>
        /// 章节是否已经被锁住。
        /// True if current chapter is locked.
        /// </summary>
        /// <returns>True if current chapter is locked.</returns>
        public bool IsChapterLocked()
        {
            return m_chapter_locked;
        }

        /// <summary>
        /// 将章节设置为锁住。
        /// Set chapter as locked.
        /// </summary>
        public void LockChapter()
        {
            m_chapter_locked = true;
        }

        /// <summary>
        /// 取消章节的锁住状态。
        /// Cancel the locked state of chapter.
        /// </summary>
        public void UnLockChapter()
        {
            m_chapter_locked = false;
        }

        /// <summary>
        /// 激活或者关闭迷雾。
        /// Active or close a fog by inner id.
        /// </summary>
        /// <param name="p_inner_fog_id">The inner id of fog.</param>
        /// <param name="p_is_active">True if active the fog.</param>
        public void SetFog(int p_inner_fog_id, bool p_is_active)
        {
            LogHelper.NotImplemented();
        }
        /// <summary>
        /// Shared by loading (p_init true) and calls with p_init false. Both modes select the same
        /// branch instances of this chapter and use the same saved position, but differ in what
        /// they do with an instance once it is selected.
        /// </summary>
        public void BranchAttachmentLogic(bool p_init)
        {
            foreach (TDStruct.BranchSceneInstance l_instance in BranchSceneInstanceConfig.instance.Get())
            {
                // As in the load loop, a null entry ends the whole scan.
                if (l_instance == null)
                {
                    LogHelper.LogError("Node cfg is null.");
                    break;
                }
                // Branch instances are filtered by their Chapter field, and the archive is read
                // only for instances that pass.
                if (l_instance.Chapter != ChapterId)
                {
                    continue;
                }

                AttachmentArchiveData arch_data = PVEProxy.LoadAttachment(l_instance.Id);

                // Outside init, once the related branch task is finished, the interaction bubble
                // on the attachment whose id is Main_line is hidden. A Main_line of 0 skips this
                // step.
                if (!p_init)
                {
                    if (l_instance.Main_line != 0)
                        if (Proxy<BranchTaskProxy>.Instance.IsFinsihBranchTask(l_instance.Relation_task) == true)
                        {
                            IAttachment attachment = GetAttachment(l_instance.Main_line);
                            if (attachment != null)
                                attachment.HideInteractionBubble();
                        }
                }

                // An instance is placed only when the proxy says it needs loading and, if an
                // archive record exists, that record says the instance is still in the scene.
                if (Proxy<BranchTaskProxy>.Instance.IsAttachmentNeedLoad(l_instance) == true)
                {
                    if (arch_data.HaveRecord)
                    {
                        if (arch_data.ExistInScene)
                        {
                            //创建该附件
                        }
                        else
                        {
                            continue;     //继续循环！
                        }
                    }
                    else
                    {
                        //创建该附件
                    }
                }
                else
                {
                    continue;     //继续循环！
                }

                int l_template_id = l_instance.Template_id;


                int l_rot = l_instance.Rot;
                int l_node_id = PVEManager.ComposeId(l_instance.Chapter, l_instance.Node);

                // Same override as in the load loop: saved angle and node replace the configured
                // ones.
                if (arch_data.HaveRecord)
                {
                    l_rot = arch_data.Angle;
                    l_node_id = arch_data.NodeId;
                }
                if (p_init)
                {
                    // Result type 3 with at least one parameter checks whether the player holds
                    // the goods in Trigger_para[0]; if so, the attachment is not created.
                    if (l_instance.Trigger_result == 3)
                        if (l_instance.Trigger_para.Length > 0)
                        {
                            if (Proxy<BranchTaskProxy>.Instance.IsHaveGoods(l_instance.Trigger_para[0]) == true)
                            {
                                continue;
                            }
                        }
                    this.AddAttachment(l_instance, false, l_rot, l_node_id);
                }
                else
                {
                    // Outside init, a missing attachment is created with its view on the logic
                    // layer. It then immediately receives a stop event from the player traveller
                    // at the configured (Chapter, Node) key dot, not at the archive node, which
                    // for a BranchAttachment can trigger the task or show its bubble.
                    IAttachment t_attachment = this.GetAttachment(l_instance.Id);
                    if (t_attachment == null)
                    {
                        if (l_instance.Trigger_result == 3)
                            if (l_instance.Trigger_para.Length > 0)
                                if (Proxy<BranchTaskProxy>.Instance.IsHaveGoods(l_instance.Trigger_para[0]) == true)
                                {
                                    continue;
                                }
                        t_attachment = this.AddAttachment(l_instance, false, l_rot, l_node_id);
                        t_attachment.CreateView(PVEManager.Instance.GetLayerGo(LayerEnum.Attachment_Logic));
                        if (!p_init)
                        {
                            IKeyDotObject t_key_dot = PVEManager.Instance.GetKeyDotObject(l_instance.Chapter, l_instance.Node);
                            t_attachment.OnTravellerStopped(PVEManager.Instance.PlayerTraveller, t_key_dot);
                        }
                    }
                    else
                    {
                        // An existing attachment is deleted once the player holds the goods named
                        // by its first parameter under result type 3; otherwise it is left as is.
                        if (l_instance.Trigger_result == 3)
                            if (l_instance.Trigger_para.Length > 0)
                                if (Proxy<BranchTaskProxy>.Instance.IsHaveGoods(l_instance.Trigger_para[0]) == true)
                                {
                                    this.DeleteAttachment(t_attachment);
                                }
                    }
                }
            }
        }
    }//Class Definition End
}//namespace end
