/*
 * View for a Wonderland edge that places two asynchronously loaded objects. One is a highlight
 * model set 1.3 units from the edge root toward the target node. The other is a gate effect,
 * hidden at the edge midpoint and turned to face one end node. Both callbacks drop a failed load,
 * destroy the object if the edge root or effect manager is already gone, and finish with
 * UpdateEdgeView.
 */
using System;
using Game.Graph;
using UnityEngine;

namespace Game.Wonderland
{
    /// <summary>
    /// PvE 之 Wonderland
    /// 节点连线 -- View
    /// </summary>
    public class WonderlandEdgeView : EdgeView
    {
        public WonderlandEdgeView(IEdge p_edge)
            : base(p_edge)
        {
            m_edge = p_edge;
        }

        protected override void LoadHighLightCallback(string p_res_name, GameObject p_go)
        {
            if (p_go == null)
            {
                LogHelper.LogError("p_go is null, not loaded.");
                return;
            }

            // The load can finish after the edge root is gone; then the object is destroyed
            // instead of being left without a parent.
            if (this.m_edge_root_go == null)
            {
                GameObjectHelper.DestroyGameObject(p_go);
                return;
            }

            m_edge_high_light_model_go = p_go;
            // The model's up vector is saved before UpdateRotation turns it.
            m_model_up = p_go.transform.up;

            p_go.transform.parent = this.m_edge_root_go.transform;
            TransformHelper.ResetLocalPosition(p_go);

            float t_offset = 1.3f;
            // Source-to-target direction in the XZ plane, normalized: with source (0,0) and target
            // (0,4) it is (0,1), so the model sits at local (0, CROSS_FADE_TIME_SEC, 1.3).
            Vector2 t_delta = (this.Edge.TargetNode.Position_XZ - this.Edge.SourceNode.Position_XZ).normalized;
            p_go.transform.localPosition = new Vector3(t_delta.x * t_offset, WonderlandEdgeView.CROSS_FADE_TIME_SEC, t_delta.y * t_offset);

            UpdateRotation(m_edge_high_light_model_go);
            UpdateEdgeView();
        }

        /// <summary>
        /// 加载连接完成前的遮罩方法
        /// </summary>
        protected override void LoadGateFxCallback(String p_res_name, GameObject p_go)
        {
            if (p_go == null)
            {
                LogHelper.LogError("p_go is null, not loaded.");
                return;
            }

            if (this.GateFxGoManager == null || this.EdgeRootGo == null)
            {
                GameObjectHelper.DestroyGameObject(p_go);
                return;
            }

            this.GateFxGoManager.Add(p_res_name, p_go);

            p_go.SetActive(false);
            p_go.transform.parent = this.EdgeRootGo.transform;
            TransformHelper.ResetLocalPosition(p_go);
            // Set in world space after the local reset, so the effect sits at the nodes' midpoint
            // whatever the root's own position.
            p_go.transform.position = (this.Edge.SourceNode.Position + this.Edge.TargetNode.Position) / 2f;

            WonderlandNode t_source_node = this.Edge.SourceNode as WonderlandNode;
            WonderlandNode t_target_node = this.Edge.TargetNode as WonderlandNode;

            WonderlandNode t_target = null;
            // On a vertical edge the node with the smaller CoordY is faced, the source on a tie:
            // source (2,5) and target (2,3) give the target.
            if ( t_source_node.CoordX == t_target_node.CoordX )
            {
                if (t_source_node.CoordY > t_target_node.CoordY)
                {
                    t_target = t_target_node;
                }
                else
                {
                    t_target = t_source_node;
                }
            }
            else if ( t_source_node.CoordY == t_target_node.CoordY )
            {
                // On a horizontal edge the node with the larger CoordX is faced: source (1,4) and
                // target (3,4) give the target.
                if (t_source_node.CoordX > t_target_node.CoordX)
                {
                    t_target = t_source_node;
                }
                else
                {
                    t_target = t_target_node;
                }
            }

            p_go.transform.LookAt(t_target.Position);
            // LookAt points the effect's forward axis at the chosen node; the -90 degree turn
            // about the local up axis then offsets that heading.
            p_go.transform.Rotate(Vector3.up, -90f);

            UpdateEdgeView();
        }
    }
}
