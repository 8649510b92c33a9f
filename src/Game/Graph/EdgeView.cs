/*
 * Builds and keeps current the scene objects for one Edge: an empty root placed at the source
 * node, a highlight model, an optional line model and gate effects chosen by gate type. LoadModel
 * and LoadGate request assets asynchronously. Each load callback parents its object under the
 * root, or destroys the object if the root is already gone. UpdateEdgeView, called by the Edge
 * whenever its highlight or gate state changes, decides which objects are active and which gate
 * effect plays. It bases this on visibility, highlight, gate state and the player's keys, and uses
 * CurGateFxName as the remembered current state. OnRemoved and Unload destroy the root, highlight
 * and effects.
 */
using System;
using Game.Graph;
using Game.Wonderland;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Game.Graph
{
    /// <summary>
    /// 关卡图边View
    /// </summary>
    public class EdgeView : IDisposable
    {
        // 关门光效之一：金色
        protected const string FX_NAME__1_GATE_OPEN = "e_pve_zhenjinzhimen_on";
        protected const string FX_NAME__1_GATE_CLOSE = "e_pve_zhenjinzhimen_off";
        protected const string FX_NAME__1_GATE_ONLY_PLAYER = "e_pve_zhenjinzhimen_cross";

        // 关门光效之二：青色
        protected const string FX_NAME__2_GATE_OPEN = "e_pve_duanmuzhimen_on";
        protected const string FX_NAME__2_GATE_CLOSE = "e_pve_duanmuzhimen_off";
        protected const string FX_NAME__2_GATE_ONLY_PLAYER = "e_pve_duanmuzhimen_cross";

        // 关门光效之三：蓝色
        protected const string FX_NAME__3_GATE_OPEN = "e_pve_xunshuizhimen_on";
        protected const string FX_NAME__3_GATE_CLOSE = "e_pve_xunshuizhimen_off";
        protected const string FX_NAME__3_GATE_ONLY_PLAYER = "e_pve_xunshuizhimen_cross";

        // 关门光效之四：红色
        protected const string FX_NAME__4_GATE_OPEN = "e_pve_lihuozhimen_on";
        protected const string FX_NAME__4_GATE_CLOSE = "e_pve_lihuozhimen_off";
        protected const string FX_NAME__4_GATE_ONLY_PLAYER = "e_pve_lihuozhimen_cross";
        
        // 关门光效之五：黄色
        protected const string FX_NAME__5_GATE_OPEN = "e_pve_runtuzhimen_on";
        protected const string FX_NAME__5_GATE_CLOSE = "e_pve_runtuzhimen_off";
        protected const string FX_NAME__5_GATE_ONLY_PLAYER = "e_pve_runtuzhimen_cross";

        // 门状态切换时的过渡粒子效果
        protected const string FX_NAME__LERP = "e_pve_xunshuizhimen_change";

        // 关门光效都通一样的淡出时间
        public const float CROSS_FADE_TIME_SEC = 0.1F;

        /// <summary>
        /// Held as IEdge but read through the Edge property, which casts it to the concrete Edge
        /// class.
        /// </summary>
        protected IEdge m_edge;
        /// <summary>
        /// Parent of the line and highlight models; a null root tells late load callbacks to
        /// destroy what they received.
        /// </summary>
        protected GameObject m_edge_root_go;

        protected GameObject m_edge_model_go;
        protected GameObject m_edge_high_light_model_go;

        /// <summary>
        /// Holds the loaded gate effects by name; OnRemoved and Unload set it to null.
        /// </summary>
        protected FxGoManager m_gate_fx_go_manager;

        /// <summary>
        /// Name of the effect shown now. Empty means none, and UpdateEdgeView treats that as a
        /// fresh start, answering with an open or close effect without the transition effect.
        /// </summary>
        protected String m_cur_gate_fx_name = String.Empty;

        /// <summary>
        /// Stays zero until the highlight model loads; UpdateRotation builds its axes from it.
        /// </summary>
        protected Vector3 m_model_up = Vector3.zero;


        public EdgeView(IEdge p_edge)
        {
            m_edge = p_edge;
            m_gate_fx_go_manager = new FxGoManager();
        } // EdgeView()

        /// <summary>
        /// For example, a source node at XZ (2, 5) puts the root at local (2, 0, 5) under the
        /// parent. The highlight model is requested on every call, but the line model only when
        /// asked for and only when the manager returns a non-empty path.
        /// </summary>
        public void LoadModel(GameObject p_parent_go, bool p_create_line_view)
        {
            GameObject is_member_of_list_go = p_parent_go;

            // 作为Edge的根节点保存下来
            m_edge_root_go = new GameObject();
            m_edge_root_go.name = "Connection " + Edge.SourceNode.GetDescription() + " ==> " + Edge.TargetNode.GetDescription();

            m_edge_root_go.transform.parent = is_member_of_list_go.transform;
            TransformHelper.ResetLocalTransform(m_edge_root_go);
            // 按照起点来算
            m_edge_root_go.transform.localPosition = new Vector3(Edge.SourceNode.Position_XZ.x, 0.0F, Edge.SourceNode.Position_XZ.y);

            // 加载关卡图边的高亮模型
            UnityEngineHelper.LoadAssetBundleGo(Edge.GraphManager.GetEdgeHighLightModelPath(), LoadHighLightCallback);

            if (p_create_line_view)
            {
                string path = Edge.GraphManager.GetEdgeModelPath();
                if (!string.IsNullOrEmpty(path))
                {
                    UnityEngineHelper.LoadAssetBundleGo(path, LoadEdgeModelCallback);
                }
            } // if
        } // LoadModel()

        /// <summary>
        /// Requests all three gate effects for the current gate type plus the shared transition
        /// effect. Each result goes to LoadGateFxCallback, whose body is empty in this class, while
        /// LoadGeneralFxCallback is the method that hands an effect to GateFxGoManager.
        /// </summary>
        public void LoadGate()
        {
            UnityEngineHelper.LoadAssetBundleGo(GateCloseFxName(), LoadGateFxCallback);
            UnityEngineHelper.LoadAssetBundleGo(GateOnlyPlayerFxName(), LoadGateFxCallback);
            UnityEngineHelper.LoadAssetBundleGo(GateOpenFxName(), LoadGateFxCallback);
            UnityEngineHelper.LoadAssetBundleGo(FX_NAME__LERP, LoadGateFxCallback);

        } // LoadGate()

        public void Dispose()
        {
            OnRemoved(); // 处理已经完成加载，然后删除的情况。
        }// Dispose()

        /// <summary>
        /// The cast throws InvalidCastException if the view was built for an IEdge that is not an
        /// Edge.
        /// </summary>
        protected Edge Edge
        {
            get { return (Edge)m_edge; }
        }

        protected GameObject EdgeRootGo
        {
            get { return m_edge_root_go; }
        }

        protected String CurGateFxName
        {
            get { return m_cur_gate_fx_name; }
            set { m_cur_gate_fx_name = value; }
        }

        protected FxGoManager GateFxGoManager
        {
            get { return m_gate_fx_go_manager; }
            set { m_gate_fx_go_manager = value; }
        }

        protected virtual void LoadGateFxCallback(String p_res_name, GameObject p_go)
        {
        } // LoadGateFxCallback()

        /// <summary>
        /// A missing result is logged. A null root means OnRemoved or Unload has already run, so
        /// the new object is destroyed instead of kept.
        /// </summary>
        private void LoadEdgeModelCallback(string p_res_name, GameObject p_go)
        {
            if (p_go == null)
            {
                LogHelper.LogError("p_go is null, not loaded.");
                return;
            } // if

            if (m_edge_root_go == null)
            {
                GameObjectHelper.DestroyGameObject(p_go);
                return;
            } // if

            m_edge_model_go = p_go;
            p_go.transform.parent = m_edge_root_go.transform;
            TransformHelper.ResetLocalPosition(p_go);

            // UpdateRotation reads the highlight model position, so it runs only once the
            // highlight has loaded.
            if (m_edge_high_light_model_go != null)
            {
                // Orients the line model the same way as the highlight; the LookAt that follows
                // then sets the whole rotation again, facing the target node.
                UpdateRotation(m_edge_model_go);
            } // if

            // 保证这个模型的朝向一直是： 朝向终点。
            // The target's position, as its view may not be made yet.
            p_go.transform.LookAt(Edge.TargetNode.Position);

            const string TRANSFORM_NAME = "Scale";
            Transform node = p_go.transform.Find(TRANSFORM_NAME);

            Vector3 scale_v3 = node.localScale;

            //左右门长度为1.6，上下间距为0.2
            float diff = Vector2.Distance(Edge.SourceNode.Position_XZ, Edge.TargetNode.Position_XZ) - 2.2F;
            // 缩小到1米公分母：2.6， 再乘以diff
            const float RATIO = 1 / 2.6F;
            // For example, nodes 5 apart give diff 2.8 and multiply the z scale by 2.8 / 2.6,
            // about 1.08. Nodes 2.2 apart give 0, and closer nodes give a negative scale.
            scale_v3.z = scale_v3.z * diff * RATIO;
            node.localScale = scale_v3;


            // Refreshed so the new model takes on the edge's current visible and highlight state
            // at once.
            UpdateEdgeView();
        } // LoadEdgeModelCallback()

        protected virtual void LoadHighLightCallback(String p_res_name, GameObject p_go)
        {
            if (p_go == null)
            {
                LogHelper.LogError("p_go is null, not loaded.");
                return;
            } // if

            if (m_edge_root_go == null)
            {
                GameObjectHelper.DestroyGameObject(p_go);
                return;
            } // if

            m_edge_high_light_model_go = p_go;

            // Captured here on load and read by UpdateRotation for both the highlight and the line
            // model.
            m_model_up = p_go.transform.up;

            p_go.transform.parent = m_edge_root_go.transform;
            TransformHelper.ResetLocalPosition(p_go);
            // 按照起点来算
            float high_light_length = 1;
            // For example, source (0, 0) and target (3, 4) give direction (0.6, 0.8), so the
            // highlight sits at local (0.6, 0, 0.8), one unit from the root toward the target.
            Vector2 direction = (Edge.TargetNode.Position_XZ - Edge.SourceNode.Position_XZ).normalized;
            p_go.transform.localPosition = new Vector3(direction.x * high_light_length, 0.0F,
                direction.y*high_light_length);

            UpdateRotation(m_edge_high_light_model_go);
            UpdateEdgeView();
        }// LoadHighLightCallback()

        /// <summary>
        /// Same teardown as OnRemoved; the line model is parented to the root, so it is destroyed
        /// along with it.
        /// </summary>
        public void Unload()
        {
            GameObjectHelper.DestroyGameObject(m_edge_root_go);
            m_edge_root_go = null;

            GameObjectHelper.DestroyGameObject(m_edge_high_light_model_go);
            m_edge_high_light_model_go = null;

            if (GateFxGoManager != null)
            {
                GateFxGoManager.DestroyFxGos();
                GateFxGoManager = null;
            } // if
        }// Unload()

        /// <summary>
        /// Does nothing while the edge will not create views, or when the name is already current.
        /// The old effect is hidden first. If the new one has not loaded yet, CurGateFxName keeps
        /// the old name, so the next UpdateEdgeView reactivates the old effect and a later call can
        /// retry.
        /// </summary>
        public void PlayGateFx(String p_fx_name)
        {
            if (!Edge.WillCreateView)
            {
                return;
            } // if
            if (CurGateFxName == p_fx_name)
            {
                LogViewInfo("Fx is the same.");
                return;
            } // if

            GameObject old_fx_go = GateFxGoManager.GetFxGo(CurGateFxName);
            if (old_fx_go != null)
            {
                old_fx_go.SetActive(false);
            } // if

            GameObject new_fx_go = GateFxGoManager.GetFxGo(p_fx_name);
            if (new_fx_go == null)
            {
                return;
            } // if

            LogViewInfo("CurGateFxName ==> " + p_fx_name);
            CurGateFxName = p_fx_name;
            new_fx_go.SetActive(true);
        } // PlayGateFx()

        /// <summary>
        /// 关门完成时调用
        /// </summary>
        protected virtual void GateDOTweenComplete()
        {
        } // GateDOTweenComplete()

        public void UpdateEdgeView()
        {
            // Hiding everything and clearing CurGateFxName means the gate effect is chosen again
            // from the empty state once the edge becomes visible.
            if (Edge.IsVisible == false)
            {
                if (m_edge_high_light_model_go != null)
                {
                    m_edge_high_light_model_go.SetActive(false);
                }
                if (m_edge_model_go != null)
                {
                    m_edge_model_go.SetActive(false);
                }
                if (GateFxGoManager != null)
                {
                    LogViewInfo("Close all fx at UpdateEdgeView.");
                    GateFxGoManager.SetActive(false);
                    CurGateFxName = String.Empty;
                } // if
                return;
            } // if

            // The highlight model follows IsHighLight, and the line model is shown whenever the
            // edge is visible.
            if (m_edge_high_light_model_go != null) m_edge_high_light_model_go.SetActive(Edge.IsHighLight);
            if (Edge.IsVisible && m_edge_model_go != null) m_edge_model_go.SetActive(true);

            if (Edge.HaveGate)
            {
                // Reactivates the current effect, since PlayGateFx may have hidden it without
                // switching.
                GameObject cur_fx = GateFxGoManager.GetFxGo(CurGateFxName);
                if (cur_fx != null) cur_fx.SetActive(true);

                // For an open gate, coming from no effect, from the closed effect or from the
                // player-only effect plays the sound and switches to the open effect. Only the
                // closed case also restarts the transition effect, which is hidden again after 5
                // seconds. An effect that is already open changes nothing.
                if (Edge.IsGateOpen)
                {
                    if (String.IsNullOrEmpty(CurGateFxName))
                    {
                        AudioManager.Instance.PlayAudio(
                            AudioManager.AudioType.eCommon, "wondersound07",
                            AudioManager.AudioSpaceType.e2D, AudioManager.AudioCreateType.eNew, false);
                        PlayGateFx(GateOpenFxName());
                    }

                    else if (CurGateFxName == GateCloseFxName())
                    {
                        AudioManager.Instance.PlayAudio(
                            AudioManager.AudioType.eCommon, "wondersound07",
                            AudioManager.AudioSpaceType.e2D, AudioManager.AudioCreateType.eNew, false);
                        PlayGateFx(GateOpenFxName());
                        // 过渡过程特效，需手动关掉
                        GameObject lerp_fx = GateFxGoManager.GetFxGo(FX_NAME__LERP);
                        if (lerp_fx != null)
                        {
                            GameObjectHelper.ResetFxGameObject(lerp_fx);
                            GameObjectHelper.AutoHideGoByTime(lerp_fx, 5f);
                        } // if
                    }

                    else if (CurGateFxName == GateOnlyPlayerFxName())
                    {
                        AudioManager.Instance.PlayAudio(
                            AudioManager.AudioType.eCommon, "wondersound07",
                            AudioManager.AudioSpaceType.e2D, AudioManager.AudioCreateType.eNew, false);
                        PlayGateFx(GateOpenFxName());
                    }
                }
                else // if (Edge.IsOpen)
                {
                    // beassignedlocked is true when IsGateLocked returns false for the player's
                    // keeper, for example when the player holds a key matching this gate type;
                    // with no player traveller it stays false.
                    bool beassignedlocked = false;
                    if (Edge.GraphManager.PlayerTraveller != null)
                    {
                        beassignedlocked =
                                    !Edge.IsGateLocked(Edge.GraphManager.PlayerTraveller.AttachmentKeeper);
                    }

                    // Shows the player-only effect when the player's keys pass; otherwise switches
                    // to the closed effect from none, open or player-only.
                    if (beassignedlocked)
                    {
                        if (CurGateFxName == GateOnlyPlayerFxName())
                        {
                        }
                        else
                        {
                            PlayGateFx(GateOnlyPlayerFxName());
                        }
                    }
                    else
                    {
                        if (String.IsNullOrEmpty(CurGateFxName) || CurGateFxName == GateOpenFxName() ||
                            CurGateFxName == GateOnlyPlayerFxName())
                        {
                            PlayGateFx(GateCloseFxName());
                        }
                    }
                }
            }
        }// UpdateEdgeView()

        /// <summary>
        /// Passes the effect, together with the edge root, on to GateFxGoManager.
        /// </summary>
        public void LoadGeneralFxCallback(String p_res_name, GameObject p_fx_go)
        {
            GateFxGoManager.LoadGeneralFxCallback(p_res_name, p_fx_go, EdgeRootGo);
        } // LoadGeneralFxCallback()

        /// <summary>
        /// Each part is destroyed only if present and is then nulled, so repeated calls do no
        /// further work.
        /// </summary>
        public void OnRemoved()
        {
            if (m_edge_root_go != null)
            {
                GameObjectHelper.DestroyGameObject(m_edge_root_go);
                m_edge_root_go = null;
            } // if

            if (m_edge_high_light_model_go != null)
            {
                GameObjectHelper.DestroyGameObject(m_edge_high_light_model_go);
                m_edge_high_light_model_go = null;
            } // if

            if (GateFxGoManager != null)
            {
                GateFxGoManager.DestroyFxGos();
                GateFxGoManager = null;
            } // if
        }// OnRemoved()

        /// <summary>
        /// Gate types outside the five cases log an error and return an empty string;
        /// GateOnlyPlayerFxName and GateOpenFxName map in the same way.
        /// </summary>
        protected String GateCloseFxName()
        {
            switch (Edge.GateType)
            {
                case GateType.Gold:
                    return FX_NAME__1_GATE_CLOSE;
                case GateType.Wood:
                    return FX_NAME__2_GATE_CLOSE;
                case GateType.Water:
                    return FX_NAME__3_GATE_CLOSE;
                case GateType.Fire:
                    return FX_NAME__4_GATE_CLOSE;
                case GateType.Soil:
                    return FX_NAME__5_GATE_CLOSE;
                default:
                    LogHelper.LogError("Not defined: " + Edge.GateType);
                    return String.Empty;
            } // switch
        } // GateCloseFxName()

        protected String GateOnlyPlayerFxName()
        {
            switch (Edge.GateType)
            {
                case GateType.Gold:
                    return FX_NAME__1_GATE_ONLY_PLAYER;
                case GateType.Wood:
                    return FX_NAME__2_GATE_ONLY_PLAYER;
                case GateType.Water:
                    return FX_NAME__3_GATE_ONLY_PLAYER;
                case GateType.Fire:
                    return FX_NAME__4_GATE_ONLY_PLAYER;
                case GateType.Soil:
                    return FX_NAME__5_GATE_ONLY_PLAYER;
                default:
                    LogHelper.LogError("Not defined: " + Edge.GateType);
                    return String.Empty;
            } // switch
        } // GateOnlyPlayerFxName()

        protected String GateOpenFxName()
        {
            switch (Edge.GateType)
            {
                case GateType.Gold:
                    return FX_NAME__1_GATE_OPEN;
                case GateType.Wood:
                    return FX_NAME__2_GATE_OPEN;
                case GateType.Water:
                    return FX_NAME__3_GATE_OPEN;
                case GateType.Fire:
                    return FX_NAME__4_GATE_OPEN;
                case GateType.Soil:
                    return FX_NAME__5_GATE_OPEN;
                default:
                    LogHelper.LogError("Not defined: " + Edge.GateType);
                    return String.Empty;
            } // switch
        } // GateOpenFxName()

        /// <summary>
        /// Needs the highlight model and m_model_up from LoadHighLightCallback. The edge direction
        /// goes through LocalToGlobalDirection, and three cross products then give a side axis y.
        /// For example, up (0, 1, 0) and direction (1, 0, 0) give x (0, 0, 1), z (1, 0, 0) and y
        /// (0, 0, -1), so the object looks at the highlight's position plus (0, 0, 1) with
        /// m_model_up as up.
        /// </summary>
        protected void UpdateRotation(GameObject p_go)
        {
            Vector2 p = Edge.GraphManager.GetNode(Edge.SourceNode.NodeId).Position_XZ;

            Vector3 sorce_v3 = new Vector3(p.x, 0.0F, p.y);

            Vector2 p2 = Edge.GraphManager.GetNode(Edge.TargetNode.NodeId).Position_XZ;

            Vector3 target_v3 = new Vector3(p2.x, 0.0F, p2.y);

            Vector3 direction = Edge.GraphManager.LocalToGlobalDirection(target_v3 - sorce_v3);

            Vector3 x = Vector3.Cross(direction, m_model_up);
            Vector3 z = Vector3.Cross(m_model_up, x);
            Vector3 y = Vector3.Cross(m_model_up, z);

            p_go.transform.LookAt(m_edge_high_light_model_go.transform.position - y, m_model_up);
        }

        public String GetHighLightDescription()
        {
            return "EdgeView.HighLight " + Edge.SourceNode.GetDescription() + " ==> " + Edge.TargetNode.GetDescription();
        } // GetHighLightDescription()

        public String GetLineDescription()
        {
            return "EdgeView.Line " + Edge.SourceNode.GetDescription() + " ==> " + Edge.TargetNode.GetDescription();
        } // GetLineDescription()

        protected void LogViewInfo(String p_info)
        {
        }
    }// class EdgeView
}
