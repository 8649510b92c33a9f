/*
 * Builds one chapter of the wonderland graph from four config tables, keeping only rows whose
 * chapter id matches ChapterId. It adds nodes first, at world positions converted from grid
 * coordinates. Then it adds edges between composed node ids, then attachments created on load,
 * then switches. Each node, edge and attachment row also loads its circuit diagram. Ids are
 * composed with PVEManager.ComposeId from a chapter id and an inner id, so an edge can name a
 * destination in another chapter through DstLevelId.
 */
using Game.PVE;
using Game.Graph;

namespace Game.Wonderland
{
    public class WonderlandSectionManager : ChapterManager
    {
        public WonderlandSectionManager(IGraphManager p_graph_manager, int p_chapter_id)
            : base(p_graph_manager, p_chapter_id)
        {
        }

        protected override void LoadChapterData_Excel()
        {
            #region ++ 加载节点 ++

            // Rows that are null, belong to another chapter or have no Coord are skipped; Coord
            // holds the grid x and y at indices 0 and 1.
            foreach (TDStruct.WonderlandNodeCfg t_node in Singleton<WonderlandNodeConfig>.instance.Get())
            {
                if (t_node == null)
                {
                    LogHelper.LogError("Node.config is null.");
                    continue;
                }

                int t_chapter_id = t_node.LevelId;
                int t_node_id = t_node.InnerId;

                if (t_chapter_id != this.ChapterId)
                {
                    continue;
                }

                // 加载【格子坐标】，代替【世界空间的绝对坐标】。
                if (t_node.Coord == null)
                {
                    LogHelper.LogError("Node.config.Coord is null.");
                    continue;
                }
                // The grid coordinate becomes a world X/Z pair. The node is added there under its
                // composed id, given its configured type, and cast to WonderlandNode.
                UnityEngine.Vector2 t_world_pos_xz = WonderlandManager.ConvertGridToWorldPosXZ(t_node.Coord[0], t_node.Coord[1]);

                // ; 加载【节点】
                WonderlandNode new_node = (WonderlandNode)AddNode(PVEManager.ComposeId(t_node.LevelId, t_node.InnerId),
                    t_world_pos_xz.x, t_world_pos_xz.y)
                    .InitNodeType((NodeType)t_node.NodeType, t_node.TypeParam);
                // The grid coordinate is kept on the node too, along with the block-stone setting.
                new_node.InitCoord(t_node.Coord[0], t_node.Coord[1]);
                new_node.InitBlockStone(t_node.AddStone);

                // ; 加载【可见性】
                int t_init_visibility = t_node.InitVisibility;
                // Any positive InitVisibility means initially visible; zero and negative values
                // mean hidden.
                bool t_init_visibility_bool = false;
                if (t_init_visibility > 0)
                {
                    t_init_visibility_bool = true;
                }
                else
                {
                    t_init_visibility_bool = false;
                }
                new_node.InitNodeVisibilityConfig(t_init_visibility_bool, (NodeVisibilityChangeMode)t_node.VisibilityChangeMode, t_node.VisibilityParam);

                // ; 加载【电路图】，存储在节点上。
                Circuit.CircuitHelper.LoadCircuitDiagram(GraphManager, t_node.CircuitDiagram);
            }

            #endregion

            #region ++ 加载连线 ++

            // If the line table is missing, the method returns here, so neither attachments nor
            // switches are loaded for the chapter.
            TDStruct.WonderlandNodeLineCfg[] t_nodes_line_cfg = Singleton<WonderlandNodeLineConfig>.instance.Get();
            if (t_nodes_line_cfg == null)
            {
                LogHelper.LogError("WonderlandNodeLineConfig.instance.Get() is null.");
                return;
            }

            foreach (TDStruct.WonderlandNodeLineCfg to_foreach in t_nodes_line_cfg)
            {
                TDStruct.WonderlandNodeLineCfg t_simplex_edge = to_foreach;
                if (t_simplex_edge.LevelId != this.ChapterId
                    || t_simplex_edge.LevelId != this.ChapterId)
                {
                    continue;
                }

                // ConnectionType 1 adds one directed edge and 2 adds a pair of edges. Any other
                // value is logged and adds no edge, though the row's circuit diagram is still
                // loaded.
                if (t_simplex_edge.ConnectionType == 1)
                {
                    // 单向通道
                    AddSimplexEdge(
                        t_simplex_edge.Id,
                        PVEManager.ComposeId(t_simplex_edge.LevelId, t_simplex_edge.SrcDotId),
                        PVEManager.ComposeId(t_simplex_edge.DstLevelId, t_simplex_edge.DstInnerDotId),
                        true);
                }
                else if (t_simplex_edge.ConnectionType == 2)
                {
                    // 双向通道
                    IEdge[] t_edge_list = AddDuplexEdge(
                        t_simplex_edge.Id,
                        PVEManager.ComposeId(t_simplex_edge.LevelId, t_simplex_edge.SrcDotId),
                        PVEManager.ComposeId(t_simplex_edge.DstLevelId, t_simplex_edge.DstInnerDotId));

                    if (t_edge_list == null)
                    {
                        LogHelper.LogError("edge list is null.");
                    }
                    else if (t_edge_list.Length != 2)
                    {
                        LogHelper.LogError("edge list's len error: " + t_edge_list.Length);
                    }
                    else
                    {
                        // Both edges of a pair get the same gate setup; only the first, at index
                        // 0, has its arrow hidden.
                        for (int i = 0; i < t_edge_list.Length; i++)
                        {
                            IEdge to_foreach_2 = t_edge_list[i];
                            bool t_is_hide_arrow = (i == 0) ? true : false;

                            // GateStateConfig -1 leaves the edge without a gate. Values 0 and 1
                            // pass false and true as the gate flag to InitGate with the configured
                            // gate type. Any other value is logged.
                            if (t_simplex_edge.GateStateConfig == -1)
                            {
                                // 天然的无门的路
                            }
                            else if (t_simplex_edge.GateStateConfig == 0)
                            {
                                // 没有门的路，暂时初始化为【空闲】
                                to_foreach_2.InitGate(false, t_simplex_edge.GateTypeConfig, t_is_hide_arrow);
                            }
                            else if (t_simplex_edge.GateStateConfig == 1)
                            {
                                // 有门的路，暂时初始化为【空闲】
                                to_foreach_2.InitGate(true, t_simplex_edge.GateTypeConfig, t_is_hide_arrow);
                            }
                            else
                            {
                                // 错误
                                LogHelper.LogError("GateConfig error: " + t_simplex_edge.GateStateConfig + ", " + t_simplex_edge.GateTypeConfig);
                            }
                        }
                    }
                }
                else
                {
                    LogHelper.LogError("Error type: " + t_simplex_edge.ConnectionType);
                }

                // 加载电路
                Circuit.CircuitHelper.LoadCircuitDiagram(GraphManager, t_simplex_edge.CircuitDiagram);
            }

            #endregion

            #region ++ 加载附着物 ++

            // A null row ends the loop, so later rows are not added.
            foreach (TDStruct.WonderlandInstanceCfg t_instance in Singleton<WonderlandInstanceConfig>.instance.Get())
            {
                if (t_instance == null)
                {
                    LogHelper.LogError("Node cfg is null.");
                    break;
                }

                #region ; 过滤

                if (t_instance.OwnerDotChapterId != this.ChapterId)
                {
                    continue;
                }

                // Only CreateOnLoad 1 is created here. Value 0 is left for trigger-driven
                // creation, and any other value is warned about and skipped.
                if (t_instance.CreateOnLoad == 1)
                {
                    // 预先创建
                }
                else if (t_instance.CreateOnLoad== 0)
                {
                    // 响应触发事件创建
                    continue;
                }
                else
                {
                    LogHelper.LogWarnning("CreateOnLoad param error: " + t_instance.CreateOnLoad);
                    continue;
                }

                // 跳过通行证奖励
                if (t_instance.InstanceType == 99 && !Proxy<WonderlandProxy>.Instance.IsGetPassReward(ChapterId))
                {
                    // Types 99 and 5 depend on this chapter's pass reward in opposite ways: type
                    // 99 loads only once the reward is gained, and type 5 loads only while it is
                    // not.
                    continue;
                }

                // 最后一个宝箱：不在关卡加载中加载（使用动态生成的方式）。
                if (t_instance.InstanceType == 5 && Proxy<WonderlandProxy>.Instance.IsGetPassReward(ChapterId))
                {
                    LogHelper.LogWarnning("Final Treasure gained: " + t_instance.Id);
                    continue;
                }

                #endregion

                #region ; 添加附着物

                // Placed on the owner node's composed id with the configured relative coordinate
                // and rotation, then cast to ChapterObject.
                ChapterObject new_attachment = (ChapterObject)AddAttachment((int)t_instance.InstanceType,
                    (int)t_instance.Id,
                    t_instance.TemplateId,
                    PVEManager.ComposeId(t_instance.OwnerDotChapterId, t_instance.OwnerDotInnerId),
                    t_instance.RelCoord[0],
                    t_instance.RelCoord[1],
                    (float)t_instance.Rot);

                #endregion

                #region ; 初始化剩余通用数据

                // InitVisibility 1 shows the attachment and 0 hides it; any other value is logged
                // and the default of visible stands.
                bool t_init_visibility = true;
                if (t_instance.InitVisibility == 1)
                {
                    t_init_visibility = true;
                }
                else if (t_instance.InitVisibility == 0)
                {
                    t_init_visibility = false;
                }
                else
                {
                    LogHelper.LogError("Instance cfg error: " + t_instance.InitVisibility);
                }
                new_attachment.InitAttachmentVisibilityConfig(t_init_visibility);

                // Visible attachments of types 2 and 3 are cast to TrapAttachment and marked as
                // already triggered.
                if (t_init_visibility)
                {
                    // 本来有陷阱，玩家可能会经过，为了模拟正常状态；现在只要出现，就认为已经触发过了
                    if (t_instance.InstanceType == 3 || t_instance.InstanceType == 2)
                    {
                        TrapAttachment t_trap = (TrapAttachment)new_attachment;
                        t_trap.TrapTriggered = true;
                    }
                }

                new_attachment.InitInstanceParam(t_instance.InstanceParam);

                // Type 1 rows are cast to VisibleMonsterAttachment and receive the whole config
                // row.
                if (t_instance.InstanceType == 1)
                {
                    VisibleMonsterAttachment t_visible_monster = (VisibleMonsterAttachment)new_attachment;
                    t_visible_monster.InitMonsterConfig(t_instance);
                }

                if ((t_instance.InstanceType == 1) || (t_instance.InstanceType == 11))
                {
                    // For types 1 and 11, a positive KeepId is registered with the attachment's
                    // keeper, with null as the object.
                    if (t_instance.KeepId > 0)
                    {
                        new_attachment.AttachmentKeeper.AddAttachmentObject(t_instance.KeepId, null);
                    }
                }

                // ; 加载【电路图】，存储在节点上。
                Circuit.CircuitHelper.LoadCircuitDiagram(GraphManager, t_instance.CircuitDiagram);

                #endregion
            }
            #endregion

            #region ++ 加载开关 ++

            // Each switch row of this chapter becomes an attachment of type 8 on its owner node,
            // at relative coordinate 0,0 with rotation 0, and is then initialised. A null row ends
            // the loop.
            foreach (TDStruct.WonderlandSwitchCfg t_wonderland_switch in Singleton<WonderlandSwitchConfig>.instance.Get())
            {
                if (t_wonderland_switch == null)
                {
                    LogHelper.LogError("Node cfg is null.");
                    break;
                }

                #region ; 过滤

                if (t_wonderland_switch.OwnerDotChapterId != this.ChapterId)
                {
                    continue;
                }
                #endregion

                #region ; 添加附着物

                SwitchAttachment t_switch_attachment = (SwitchAttachment)AddAttachment(8,
                    (int)t_wonderland_switch.SwitchId,
                    t_wonderland_switch.TemplateId,
                    PVEManager.ComposeId(t_wonderland_switch.OwnerDotChapterId, t_wonderland_switch.OwnerDotInnerId),
                    0,
                    0,
                    0);
                t_switch_attachment.Init();
                #endregion
            }
            #endregion
        }
    }
}
