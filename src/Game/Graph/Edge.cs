/*
 * Models one directed connection between two graph nodes, stored as node ids and resolved through
 * the graph manager on each access. Init sets the ids and whether a line model is wanted. InitGate
 * and InitLock optionally add a gate and a trigger lock, and return the edge so the calls can be
 * chained. All of these must run before CreateView, which reads the flags they set. OnDrawGizmos
 * treats the edge as blocked when IsGateLocked or IsTriggerLocked returns true. Changes to the
 * highlight or to the gate state refresh the EdgeView.
 */
using System.Collections.Generic;
using Game.Graph;
using UnityEngine;

namespace Game.Graph
{
    /// <summary>
    /// 关卡图边模型
    /// </summary>
    public class Edge : IEdge
    {
        /// <summary>
        /// Source of node lookups and of the player traveller; Unload and Dispose set it to null,
        /// and SourceNode and TargetNode depend on it.
        /// </summary>
        protected IGraphManager m_graph_manager;
        protected EdgeView m_edge_view;

        protected int m_src_node_id = -1;
        protected int m_dst_node_id = -1;

        protected int m_edge_id = -1;

        protected bool m_is_high_light = false;     // 当前选中时是否飘蓝
        /// <summary>
        /// Set by InitGate from its p_create_view argument; EdgeView.PlayGateFx returns without
        /// changing effects while this is false.
        /// </summary>
        protected bool m_create_view;
        protected EdgeLockType m_lock_type;
        /// <summary>
        /// Trigger id for EdgeLockType.Complete_Trigger; it is passed to TriggerProxy.IsTriggered
        /// and drawn as a number in the gizmo.
        /// </summary>
        protected int m_lock_param = -1;

        /// <summary>
        /// While this is false, IsGateOpen reports true and IsGateLocked skips the gate check.
        /// </summary>
        private bool m_have_gate = false;
        protected bool m_is_gate_open = true;
        protected bool m_config_initial_open = false;

        /// <summary>
        /// Read back through the GateType property as Wonderland.GateType; it stays -1 until
        /// InitGate runs.
        /// </summary>
        protected int m_config_gate_type = -1;
        /// <summary>
        /// Read by CreateView: the line flag decides whether LoadModel also loads the line model,
        /// and the gate flag decides whether LoadGate is called.
        /// </summary>
        protected bool m_create_line_view = false;
        protected bool m_create_gate_view = false;

        public Edge(IGraphManager p_graph_manager)
        {
            m_graph_manager = p_graph_manager;
        } // Edge()

        /// <summary>
        /// Virtual so a subclass can supply its own EdgeView type; CreateView is its only caller
        /// here.
        /// </summary>
        protected virtual EdgeView CreateEdgeView()
        {
            return new EdgeView(this);
        } // CreateEdgeView()

        /// <summary>
        /// Only records the ids and the line flag; the nodes themselves are looked up later by
        /// SourceNode and TargetNode.
        /// </summary>
        public void Init(int p_edge_id, int p_src_node_id, int p_dst_node_id, bool p_create_line_view)
        {
            m_edge_id = p_edge_id;
            m_src_node_id = p_src_node_id;
            m_dst_node_id = p_dst_node_id;

            m_create_line_view = p_create_line_view;
        } // Init()

        /// <summary>
        /// HaveGate is set before IsGateOpen, so the stored open state is the one reported; the
        /// setter also refreshes any existing view.
        /// </summary>
        public IEdge InitGate(bool p_is_intial_open, int p_gate_type_config, bool p_create_view)
        {
            HaveGate = true;
            m_config_initial_open = p_is_intial_open;
            m_config_gate_type = p_gate_type_config;
            IsGateOpen = p_is_intial_open;
            WillCreateView = p_create_view;
            m_create_gate_view = p_create_view;
            return this;
        }

        public IEdge InitLock(EdgeLockType p_lock_type, int p_lock_param)
        {
            m_lock_type = p_lock_type;
            m_lock_param = p_lock_param;
            return this;
        }

        public virtual void Dispose()
        {
            LogHelper.NotImplemented();

            if (EdgeView !=null)
            {
                // Disposing the view destroys its scene objects through EdgeView.OnRemoved before
                // the reference is dropped.
                EdgeView.Dispose();
                m_edge_view = null;
            } // if

            if (GraphManager != null)
            {
                m_graph_manager = null;
            } // if
        } // Dispose()

        /// <summary>
        /// Draws a line and an arrow icon in the editor, red when the player's keys or an unfired
        /// trigger block the edge and green otherwise.
        /// </summary>
        public void OnDrawGizmos()
        {
            if (SourceNode == null)
            {
                LogHelper.LogWarnning("SourceKeyDot is null.");
                return;
            } // if

            if (TargetNode == null)
            {
                LogHelper.LogWarnning("TargetKeyDot is null.");
                return;
            } // if

            Vector3 a = SourceNode.Position;
            Vector3 b = TargetNode.Position;

            // 有时终点在起点上方，有时则相反，要保持箭头始终朝着终点指向起点，所以需要修正偏移方向。
            float y_diff = 0.25f;
            // For example, a at x 1 and b at x 3 gives y_diff -0.25, so both ends drop by 0.25.
            // With equal x, z decides in the same way, and equal x and z also gives -0.25.
            if (a.x > b.x)
            {
            }
            else if (a.x < b.x)
            {
                y_diff = -y_diff;
            }
            else
            {
                if (a.z > b.z)
                {
                }
                else
                {
                    y_diff = -y_diff;
                }
            }

            a += new Vector3(0, y_diff, 0);
            b += new Vector3(0, y_diff, 0);

            // Without a player traveller the keeper stays null, so a closed gate counts as locked.
            ITraveller player_traveller = GraphManager.PlayerTraveller;
            IAttachmentKeeper player_attachment_keeper = null;
            if (player_traveller != null)
            {
                player_attachment_keeper = player_traveller.AttachmentKeeper;
            } // if

            if (IsGateLocked(player_attachment_keeper) || IsTriggerLocked())
            {
                Gizmos.color = Color.red;
            }
            else
            {
                Gizmos.color = Color.green;
            } // if

            // 画线，和一个箭头
            Gizmos.DrawLine(a, b + 0.25f * (a - b).normalized);
            // The line stops 0.25 short of b, and the arrow icon sits 0.5 from b toward a; with a
            // and b 4 apart, these points are 3.75 and 3.5 units from a.
            Vector3 mid = b + 0.5f * (a - b).normalized;
            Gizmos.DrawIcon(mid, "PVE/arrow.png");

            switch (m_lock_type)
            {
                case EdgeLockType.None:
                    break;
                case EdgeLockType.Complete_Trigger:
                    {

                        // Trigger locks also show a trigger icon and the trigger id above the
                        // midpoint of the raised line.
                        Vector3 pos = (a + b) / 2;
                        Gizmos.DrawIcon(pos + new Vector3(0, 0.5f, 0), "PVE/Trigger_Icon.png");
                        GizmosHelper.DrawNumber(m_lock_param, pos + new Vector3(0f, 0.25f, 0f));
                        break;
                    }
            } // switch
        } // OnDrawGizmos()

        public int EdgeId
        {
            get { return m_edge_id; }
        }

        protected EdgeView EdgeView
        {
            get { return m_edge_view; }
        }

        public IGraphManager GraphManager
        {
            get { return m_graph_manager; }
        }

        /// <summary>
        /// Looked up by id on each read, so it reflects whatever node the manager holds for that id
        /// at that moment.
        /// </summary>
        public INode SourceNode
        {
            get { return GraphManager.GetNode(m_src_node_id); }
        }

        public INode TargetNode
        {
            get { return GraphManager.GetNode(m_dst_node_id); }
        }

        /// <summary>
        /// True only when both end nodes are visible; otherwise EdgeView hides every model and
        /// effect.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                if (SourceNode.IsVisible && TargetNode.IsVisible)
                {
                    return true;
                } // if
                return false;
            } // get
        }

        public bool IsHighLight
        {
            get { return m_is_high_light; }
            set
            {
                m_is_high_light = value;
                if (EdgeView != null)
                {
                    EdgeView.UpdateEdgeView();
                }
            }
        }

        public bool WillCreateView
        {
            get { return m_create_view; }
            set { m_create_view = value; }
        }

        /// <summary>
        /// Edges without a gate always read as open, whatever value was last assigned; the setter
        /// stores the value and refreshes the view in either case.
        /// </summary>
        public bool IsGateOpen
        {
            get
            {
                if (HaveGate)
                {
                    return m_is_gate_open;
                } // if
                return true;
            }
            set
            {
                m_is_gate_open = value;
                if (m_edge_view != null)
                {
                    m_edge_view.UpdateEdgeView();
                } // if
            }
        }

        public bool HaveGate
        {
            get { return m_have_gate; }
            set { m_have_gate = value; }
        }

        public Wonderland.GateType GateType
        {
            get { return ((Wonderland.GateType)m_config_gate_type); }
        }

        /// <summary>
        /// Unlike DestroyView, this also drops the graph manager; the view's Unload destroys its
        /// root, highlight and gate effects.
        /// </summary>
        public void Unload()
        {
            if (m_edge_view != null)
            {
                m_edge_view.Unload();
                m_edge_view = null;
            } // if

            if (GraphManager != null)
            {
                m_graph_manager = null;
            } // if
        } // Unload()

        /// <summary>
        /// A second call while a view exists logs an error and keeps the existing view.
        /// </summary>
        public void CreateView(GameObject p_parent_go)
        {
            if (m_edge_view == null)
            {
                m_edge_view = CreateEdgeView();
                m_edge_view.LoadModel(p_parent_go, m_create_line_view);
                if (m_create_gate_view) m_edge_view.LoadGate();
            }
            else
            {
                LogHelper.LogError("EdgeView already exist.");
            } // if ... else ...
        } // CreateView()

        /// <summary>
        /// Calling this without a view logs an error; the view's Dispose routes to its OnRemoved.
        /// </summary>
        public void DestroyView()
        {
            if (m_edge_view != null)
            {
                m_edge_view.Dispose();
                m_edge_view = null;
            }
            else
            {
                LogHelper.LogError("EdgeView is null.");
            } // if ... else ...
        } // DestroyView()

        public void UpdateEdgeAppearance()
        {
            if (m_edge_view != null)
            {
                m_edge_view.UpdateEdgeView();
            } // if
        } // UpdateEdgeAppearance()

        /// <summary>
        /// The highlight on this edge and the near-by flag on its target node always move together.
        /// </summary>
        public void SetTargetNearByPlayerTraveller(bool p_is_near_by)
        {
            IsHighLight = p_is_near_by;
            if (TargetNode != null)
            {
                TargetNode.IsNearByPlayerTraveller = p_is_near_by;
            } // if
        } // SetTargetNearPlayerTraveller()

        /// <summary>
        /// Forwards to the view but keeps the reference, unlike DestroyView.
        /// </summary>
        public void OnRemoved()
        {
            if (m_edge_view != null)
            {
                m_edge_view.OnRemoved();
            } // if
        }// OnRemoved()

        /// <summary>
        /// Missing end nodes count as locked. With a gate, open means unlocked, and closed means
        /// unlocked only if the keeper holds a record whose config is a Wonderland_Key with
        /// InstanceParam equal to this gate's type; for example, gate type 3 matches a key with
        /// param 3. A null keeper leaves a closed gate locked, and edges without a gate are never
        /// locked here.
        /// </summary>
        public bool IsGateLocked(IAttachmentKeeper p_attachment_keeper)
        {
            INode target;
            target = TargetNode;
            if (target == null)
            {
                LogHelper.LogError("Target key.dot not exist.");
                return true;
            } // if

            INode source;
            source = SourceNode;
            if (source == null)
            {
                LogHelper.LogError("Source key.dot not exist.");
                return true;
            } // if


            //物件锁
            #region 门
            if (HaveGate)
            {
                if (IsGateOpen) return false;
                if (p_attachment_keeper != null)
                {
                    List<IAttachmentObject> saved_attachment_list = p_attachment_keeper.AttachmentObjectList;
                    for (int i = 0; i < saved_attachment_list.Count; i++)
                    {
                        IAttachmentObject saved_attachment_obj = saved_attachment_list[i];
                        TDStruct.WonderlandInstanceCfg excel_cfg = saved_attachment_obj.ExcelConfig;
                        if (excel_cfg.InstanceType == (int) PVE.AttachmentType.Wonderland_Key &&
                            excel_cfg.InstanceParam == (int) GateType)
                        {
                            return false;
                        } // if
                    } // for
                } // if
                return true;
            }
            #endregion
            
            return false;
        } // IsGateLocked()

        /// <summary>
        /// Complete_Trigger stays locked until the trigger with id m_lock_param has fired; an
        /// unknown lock type is logged and treated as unlocked.
        /// </summary>
        public virtual bool IsTriggerLocked()
        {
            switch (m_lock_type)
            {
                case EdgeLockType.None:
                    return false;
                case EdgeLockType.Complete_Trigger:
                {
                    if (IsTriggerComplete())
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    } // if
                } // case
                default:
                    LogHelper.LogError("Connection.lock.type error: " + m_lock_type);
                    break;
            } // switch
            return false;
        } // IsTriggerLocked()

        private bool IsTriggerComplete()
        {
            if (Proxy<TriggerProxy>.Instance.IsTriggered(m_lock_param))
            {
                return true;
            } // if
            return false;
        } // IsTriggerComplete()

        public string GetDescription()
        {
            return "Edge " + SourceNode.GetDescription() + " ==> " + TargetNode.GetDescription();
        } // GetDescription()
    } // class Edge
} // namespace Game.Graph
