/*
 * A monster attachment that moves at most one node per action, by type. Spiling monsters stay put,
 * Trace monsters take the next step on a path toward the wonderland traveller, and Patrol monsters
 * walk a configured array of inner node ids. TakeAction runs only while the monster's circuit is
 * active (or it has none), picks a target and raises MonsterMoveToEvent. Patrol movement advances
 * PathDir through PathArray with wrap-around (Loop) or reversal at the ends (PingPong). When the
 * next node is blocked, PathBreakType either keeps stepping or reverses once. When a box monster
 * stops here, the box's held object is passed on or dropped, and the box is deleted after its
 * death animation.
 */
using UnityEngine;
using System.Collections.Generic;
using Game.Graph;
using DG.Tweening;
using Game.PVE;

namespace Game.Wonderland
{
    public class VisibleMonsterAttachment : WonderlandAttachment, IVisibleMonsterAttachment
    {
        protected TDStruct.WonderlandInstanceCfg m_config;

        protected VisibleMonsterType m_monster_type = VisibleMonsterType.Not_Defined;
        /// <summary>
        /// Patrol step direction: +1 walks forward through PathArray and -1 backward.
        /// GetPatrolTarget rejects 0. Loop and PingPong handling may flip it, and the flip persists
        /// across actions.
        /// </summary>
        protected int m_path_dir = 1;
        protected PatrolPathType m_patrol_path_type = PatrolPathType.Not_Defined;
        protected PatrolPathBreakType m_patrol_path_break_type = PatrolPathBreakType.Not_Defined;


        public VisibleMonsterAttachment(IGraphManager p_graph_manager, int p_attachment_type)
            : base(p_graph_manager, p_attachment_type)
        {
        }

        /// <summary>
        /// Every config sets the start direction, but only configs with InstanceParam 2 parse path
        /// and break types, case-insensitively, from "loop" or "pingpong". Any other string is
        /// logged and leaves the type Not_Defined. GetPatrolTarget later rejects an undefined
        /// PathType, and an undefined break type yields no target when the next node is blocked.
        /// </summary>
        public void InitMonsterConfig(TDStruct.WonderlandInstanceCfg p_monster_cfg)
        {
            m_config = p_monster_cfg;
            PathDir = p_monster_cfg.InitPathDir;

            if (p_monster_cfg.InstanceParam != 2)
            {
                return;
            }

            string t_string = p_monster_cfg.PathType.ToLower();
            if (t_string == "loop")
            {
                PathType = PatrolPathType.Loop;
            }
            else if (t_string == "pingpong")
            {
                PathType = PatrolPathType.PingPong;
            }
            else
            {
                LogHelper.LogError("PathType not defined: " + t_string);
            }


            t_string = p_monster_cfg.PathBreakType.ToLower();
            if (t_string == "loop")
            {
                PathBreakType = PatrolPathBreakType.Loop;
            }
            else if (t_string == "pingpong")
            {
                PathBreakType = PatrolPathBreakType.PingPong;
            }
            else
            {
                LogHelper.LogError("PathBreadkType not defined: " + t_string);

            }
        }

        public TDStruct.WonderlandInstanceCfg MonsterConfig
        {
            get
            {
                return m_config;
            }
        }

        /// <summary>
        /// Cast from the config's InstanceParam on each read rather than taken from a stored field.
        /// </summary>
        public VisibleMonsterType MonsterType
        {
            get
            {
                return (VisibleMonsterType)MonsterConfig.InstanceParam;
            }
        }

        public int PathDir
        {
            get
            {
                return m_path_dir;
            }
            set
            {
                m_path_dir = value;
            }
        }

        public PatrolPathType PathType
        {
            get
            {
                return m_patrol_path_type;
            }
            set
            {
                m_patrol_path_type = value;
            }
        }

        public PatrolPathBreakType PathBreakType
        {
            get
            {
                return m_patrol_path_break_type;
            }
            set
            {
                m_patrol_path_break_type = value;
            }
        }


        public int[] PathArray
        {
            get
            {
                return MonsterConfig.PathArray;
            }
        }

        /// <summary>
        /// Order matters: the circuit check first, then target selection, then the skip while the
        /// wonderland traveller is heading to this monster's node, then the null-target check.
        /// Because selection runs before that skip, a patrol may already have reversed PathDir in
        /// an action where it does not move.
        /// </summary>
        public void TakeAction()
        {
            if (!IsActive())
            {
                return;
            }

            INode t_target_node = null;

            switch (MonsterType)
            {

                case VisibleMonsterType.Spiling:
                    {
                        // No movement
                        return;
                    }

                case VisibleMonsterType.Trace:
                    {
                        t_target_node = GetTraceTarget();
                        break;
                    }
                case VisibleMonsterType.Patrol:
                    {
                        t_target_node = GetPatrolTarget();
                        break;
                    }
                default:
                    {
                        LogHelper.LogError("Type not defined: " + MonsterType);
                        return;
                    }
            }

            // 如果当前在所移动的界面,就暂时不移动寻光怪.
            if (WonderlandManager.WonderlandTraveller.TravellerNavigator.MovingTarget.NodeId == NodeId)
            {
                return;
            }

            if (t_target_node == null)
            {
                LogHelper.LogWarnning("VisibleMonster's target node is null: " + GetDescription());
                return;
            }

            Game.Wonderland.Event.MonsterMoveToEvent.Execute(WonderlandManager, this, t_target_node);
        }


        /// <summary>
        /// A box monster stopping here is handled and the stop is interrupted with false; any other
        /// attachment gets true.
        /// </summary>
        public override bool OnAttachmentStopped(IAttachment p_box_attachment, INode p_node)
        {
            if (p_box_attachment.AttachmentType == AttachmentType.Wonderland_BoxMonster)
            {
                ExecuteVisibleMonsterAndBoxMonster(this, (BoxMonsterAttachment)p_box_attachment, p_node);
                // Visible monster always interrupts
                return false;
            }

            return true;
        }

        /// <summary>
        /// When the box holds objects and the monster holds none, the box's first object goes to
        /// the monster and the box's list is cleared. When both hold objects, every box object is
        /// dropped on the node instead. The box is deleted only from the death-animation callback,
        /// so it stays in the section until the animation ends.
        /// </summary>
        public static void ExecuteVisibleMonsterAndBoxMonster(VisibleMonsterAttachment p_visible_monster_attachment, BoxMonsterAttachment p_box_attachment, INode p_node)
        {
            // Attachment transfer
            if (p_box_attachment.AttachmentKeeper.AttachmentObjectList.Count > 0)
            {
                if (p_visible_monster_attachment.AttachmentKeeper.AttachmentObjectList.Count == 0)
                {
                    // Visible monster empty, Move to it.
                    IAttachmentObject t_attachment_obj = p_box_attachment.AttachmentKeeper.AttachmentObjectList[0];
                    p_box_attachment.AttachmentKeeper.AttachmentObjectList.Clear();
                    p_visible_monster_attachment.AttachmentKeeper.AddAttachmentObject(t_attachment_obj.InstanceId, p_visible_monster_attachment);
                }
                else
                {
                    // Visible monster not empty, drop it to node
                    p_box_attachment.AttachmentKeeper.DropAllAttachmentObjects(p_visible_monster_attachment.GraphManager, p_node.NodeId);
                }
            }

            // 死亡动画
            p_box_attachment.AttachmentView.PlayAnimation("die0", WrapMode.Once, () =>
            {
                p_visible_monster_attachment.GraphManager.DefaultSectionManager.DeleteAttachment(p_box_attachment);
                return;
            });
        }


        /// <summary>
        /// Finds a path from this monster to the traveller, respecting gates against the monster's
        /// own keeper. Index 0 is taken as the monster's own node, so index 1 is the single step to
        /// take. A path shorter than 2, such as when already on the traveller's node, logs an error
        /// and returns null.
        /// </summary>
        public INode GetTraceTarget()
        {
            List<INode> t_path = PathFinding.FindPath(WonderlandManager, NodeId, WonderlandManager.WonderlandTraveller.NodeId, AttachmentKeeper);
            if (t_path == null)
            {
                return null;
            }

            if (t_path.Count < 2)
            {
                LogHelper.LogError("Path Count: " + t_path.Count);
                return null;
            }

            return t_path[1];
        }

        /// <summary>
        /// Converts the monster's node id to its inner id and finds the first matching index in
        /// PathArray. PathDir is checked before the index, and a monster that is not on its path
        /// logs an error and yields null.
        /// </summary>
        public INode GetPatrolTarget()
        {
            int t_at_path_index = -1;
            int t_at_path_node_id = Game.PVE.PVEManager.DecomposeInnerId(NodeId);

            for (int i = 0; i < PathArray.Length; i++)
            {
                int t_path_cell = PathArray[i];
                if (t_path_cell == t_at_path_node_id)
                {
                    t_at_path_index = i;
                    break;
                }
            }

            if (PathDir == 0)
            {
                LogHelper.LogError("PathDir error: " + PathDir);
                return null;
            }

            if (IsOutOfBound(t_at_path_index))
            {
                LogHelper.LogError("Monster should stand in path: " + GetDescription() + " at " + OwnerNode.NodeId);
                return null;
            }

            // Get target node
            int t_target_index = -1;
            switch (PathType)
            {
                case PatrolPathType.Loop:
                    {
                        t_target_index = GetLoopPathTargetIndex(t_at_path_index);
                        break;
                    }
                case PatrolPathType.PingPong:
                    {
                        t_target_index = GetPingPongPathTargetIndex(t_at_path_index);
                        break;
                    }
                default:
                    {
                        LogHelper.LogError("PathType not defined: " + PathType);
                        return null;
                    }

            }

            // Get targetnode fail
            if (IsOutOfBound(t_target_index))
            {
                LogHelper.LogWarnning("Monster target not found: " + GetDescription() + ", target.index: " + t_target_index + " at " + OwnerNode.NodeId);
                return null;
            }

            // Get target node
            return GetNodeByArrayIndex(t_target_index);
        }

        /// <summary>
        /// Tries the next index with wrap-around. If that node is blocked, Loop break keeps
        /// stepping the same way until it finds an open node or returns to the start index (-1).
        /// PingPong break reverses PathDir and tries one step the other way. For example, with four
        /// cells at index 3, PathDir +1 and cell 0 blocked: Loop break tries 1, then 2, then 3, and
        /// returns -1 because 3 is the start.
        /// </summary>
        protected int GetLoopPathTargetIndex(int p_at_path_index)
        {
            int t_target_index = GetLoopPathNextIndex(p_at_path_index);
            INode t_target_node = GetNodeByArrayIndex(t_target_index);
            if (IsAvailable(t_target_node))
            {
                return t_target_index;
            }

            // target block.
            switch (PathBreakType)
            {
                case PatrolPathBreakType.Loop:
                    {
                        while (true)
                        {
                            t_target_index = GetLoopPathNextIndex(t_target_index);
                            t_target_node = GetNodeByArrayIndex(t_target_index);
                            if (IsAvailable(t_target_node))
                            {
                                return t_target_index;
                            }

                            // loop fail
                            if (t_target_index == p_at_path_index)
                            {
                                return -1;
                            }
                        }
                    }

                case PatrolPathBreakType.PingPong:
                    {
                        // The flip is kept even when the reversed step is also blocked, so the
                        // next action starts in the new direction.
                        PathDir = -PathDir;

                        t_target_index = GetLoopPathNextIndex(p_at_path_index);
                        t_target_node = GetNodeByArrayIndex(t_target_index);
                        if (IsAvailable(t_target_node))
                        {
                            return t_target_index;
                        }

                        return -1;
                    }
                default:
                    {
                        LogHelper.LogError("PathBreakType not defined; " + PathBreakType);
                        break;
                    }
            }

            return -1;
        }

        /// <summary>
        /// Same break handling as the loop version, but each step bounces off the array ends
        /// instead of wrapping. With three cells at index 2 and PathDir +1, the next step flips
        /// PathDir to -1 and targets index 1.
        /// </summary>
        protected int GetPingPongPathTargetIndex(int p_at_path_index)
        {
            int t_target_index = GetPingPongPathNextIndex(p_at_path_index);
            INode t_target_node = GetNodeByArrayIndex(t_target_index);
            if (IsAvailable(t_target_node))
            {
                return t_target_index;
            }

            // target block.
            switch (PathBreakType)
            {
                case PatrolPathBreakType.Loop:
                    {
                        while (true)
                        {
                            t_target_index = GetPingPongPathNextIndex(t_target_index);
                            t_target_node = GetNodeByArrayIndex(t_target_index);
                            if (IsAvailable(t_target_node))
                            {
                                return t_target_index;
                            }

                            // loop fail
                            if (t_target_index == p_at_path_index)
                            {
                                return -1;
                            }
                        }
                    }

                case PatrolPathBreakType.PingPong:
                    {
                        PathDir = -PathDir;

                        t_target_index = GetPingPongPathNextIndex(p_at_path_index);
                        t_target_node = GetNodeByArrayIndex(t_target_index);
                        if (IsAvailable(t_target_node))
                        {
                            return t_target_index;
                        }

                        return -1;
                    }
                default:
                    {
                        LogHelper.LogError("PathBreakType not defined; " + PathBreakType);
                        break;
                    }
            }

            return -1;
        }


        /// <summary>
        /// A target is available only when it is not the monster's own node and some edge from the
        /// owner node leads straight to it without a gate locked for the monster's keeper. Patrol
        /// steps can therefore only reach direct neighbours, even after skipping ahead in
        /// PathArray.
        /// </summary>
        protected bool IsAvailable(INode p_target_node)
        {
            INode t_curr_node = OwnerNode;
            if (p_target_node == t_curr_node)
            {
                return false;
            }

            // Test Next Node can be access.
            List<IEdge> t_edgelist = t_curr_node.EdgeList;
            for (int i = 0; i < t_edgelist.Count; i++)
            {
                IEdge t_edge = t_edgelist[i];
                if (t_edge.TargetNode == p_target_node)
                {
                    if (t_edge.HaveGate && t_edge.IsGateLocked(AttachmentKeeper))
                    {
                        return false;
                    }

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Wraps past the ends without changing PathDir. With four cells, index 3 with +1 gives 0,
        /// and index 0 with -1 gives 3.
        /// </summary>
        protected int GetLoopPathNextIndex(int p_at_path_index)
        {
            int t_target_index = p_at_path_index + PathDir;
            if (IsOutOfBound(t_target_index))
            {
                if (PathDir > 0)
                {
                    t_target_index = 0;
                }
                else
                {
                    t_target_index = PathArray.Length - 1;
                }
            }

            return t_target_index;
        }

        /// <summary>
        /// At an end it flips PathDir, which persists, and steps back the other way. With four
        /// cells, index 3 with +1 sets PathDir to -1 and returns 2.
        /// </summary>
        protected int GetPingPongPathNextIndex(int p_at_path_index)
        {
            int t_target_index = p_at_path_index + PathDir;
            if (IsOutOfBound(t_target_index))
            {
                PathDir = -PathDir;
                t_target_index = p_at_path_index + PathDir;
            }

            return t_target_index;
        }

        /// <summary>
        /// PathArray holds inner ids; each is joined with the current chapter id before the node
        /// lookup.
        /// </summary>
        protected INode GetNodeByArrayIndex(int p_at_path_array_index)
        {
            int t_path_cell = PathArray[p_at_path_array_index];
            int t_target_id = Game.PVE.PVEManager.ComposeId(WonderlandManager.DefaultSectionManager.ChapterId, t_path_cell);
            return GraphManager.GetNode(t_target_id);
        }

        protected bool IsOutOfBound(int p_at_path_index)
        {
            if (p_at_path_index < 0 || p_at_path_index >= PathArray.Length)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A monster with no circuit is always active. Otherwise the loaded circuit's output
        /// decides, and CircuitHelper.GetCircuitNode throws if the diagram was never loaded.
        /// </summary>
        public bool IsActive()
        {
            string t_circuit_diagram_desc = MonsterConfig.CircuitDiagram;
            if (t_circuit_diagram_desc == Circuit.CircuitHelper.CIRCUIT_DEFAULT_NONE)
            {
                return true;
            }

            Circuit.ICircuitNode t_circuit_node = Circuit.CircuitHelper.GetCircuitNode(t_circuit_diagram_desc);
            bool t_result = t_circuit_node.CircuitOut;

            return t_result;
        }

        public override string GetDescription()
        {
            return "VisibleMonsterAttachment ==> " + base.GetDescription();
        }
    }
}
