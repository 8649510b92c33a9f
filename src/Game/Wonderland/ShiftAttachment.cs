/*
 * An attachment that pushes a stopped traveller one edge in a fixed direction, chosen by
 * InstanceParam in 45-degree steps. On a stop it looks for the edge whose target lies within 10
 * degrees of that direction. If that edge has a gate locked for the traveller's keys, the
 * traveller tweens halfway, gets hurt, updates the needle-trap HP and flashes back to the node
 * where its move started. Otherwise it tweens to the target node and settles there. The target
 * node, edge, final node and traveller are kept in fields across the tween so the completion
 * callbacks can read them.
 */
using System.Collections.Generic;
using UnityEngine;
using Game.Graph;
using DG.Tweening;
using Game.PVE;

namespace Game.Wonderland
{
    public class ShiftAttachment : WonderlandAttachment
    {
        protected INode m_shift_target_node;
        protected INode m_shift_final_node;
        protected IEdge m_shift_target_edge;

        protected ITraveller m_traveller;

        public ShiftAttachment(IGraphManager p_graph_manager, int p_attachment_type)
            : base(p_graph_manager, p_attachment_type)
        {
            OnStoppedPriority = 9;
        }

        /// <summary>
        /// Rotates the view to the shift angle once the parameter is known, so the view's rotation
        /// matches the push direction.
        /// </summary>
        public override IAttachment InitInstanceParam(int p_instance_param)
        {
            base.InitInstanceParam(p_instance_param);
            AttachmentView.RotAngle = ShiftTargetAngle();
            AttachmentView.ResetRotation();
            return this;
        }

        public override bool WillInterruptOnStopped
        {
            get
            {
                return true;
            }
        }

        protected INode ShiftTargetNode
        {
            get
            {
                return m_shift_target_node;
            }
        }

        protected INode ShiftFinalNode
        {
            get
            {
                return m_shift_final_node;
            }
            set
            {
                m_shift_final_node = value;
            }
        }

        protected IEdge ShiftTargetEdge
        {
            get
            {
                return m_shift_target_edge;
            }
        }

        protected ITraveller Traveller
        {
            get
            {
                if (m_traveller != null)
                {
                    return m_traveller;
                }

                return GraphManager.PlayerTraveller;
            }
        }



        /// <summary>
        /// Uses m_traveller directly, so OnTravellerStopped must store it first. ShiftFinalNode
        /// must also be set first, because it becomes the navigator's moving target before the
        /// tween. Speed is 8 local units per second, as in JumpAttachment.
        /// </summary>
        protected void TravellerShiftTo(ITraveller p_traveller, Vector3 p_target_pos, TweenCallback p_callback)
        {
            Traveller.UpdateRotation(p_target_pos);

            Traveller.TravellerState = TravellerState.Shifting;

            // Attachment Event
            Traveller.AttachedNode.SetEdgeTargetNearByPlayerTraveller(false);

            // Set Final Node
            m_traveller.TravellerNavigator.MovingTarget = ShiftFinalNode;

            // Movements
            float t_distance = Vector3.Distance(Traveller.TravellerRootGo.transform.localPosition, p_target_pos);
            float t_duration = t_distance / 8;

            var tweener = Traveller.TravellerRootGo.transform.DOLocalMove(p_target_pos, t_duration);
            tweener.SetEase(Ease.Linear);
            tweener.OnComplete(p_callback);
        }

        /// <summary>
        /// Sin goes on x and cos on z, so 0 degrees points along +z and 90 degrees along +x. For
        /// example, an angle of 90 gives (1, 0, 0). Every edge within 10 degrees overwrites the
        /// fields, so the last match in EdgeList wins.
        /// </summary>
        protected void CalculateTargetInfo(INode p_key_dot)
        {
            float t_angle = ShiftTargetAngle();

            LogHelper.Log("Target angle: " + t_angle);

            Vector3 t_dir = new Vector3(Mathf.Sin(Mathf.Deg2Rad * t_angle), 0, Mathf.Cos(Mathf.Deg2Rad * t_angle));

            List<IEdge> t_edge_list = p_key_dot.EdgeList;
            t_edge_list.ForEach((t_edge) =>
            {
                INode t_target = t_edge.TargetNode;
                float t_result = Vector3.Angle(t_target.Position - p_key_dot.Position, t_dir);
                if (t_result <= 10)
                {
                    LogHelper.Log("Target found: " + t_target.GetDescription());
                    m_shift_target_node = t_target;
                    m_shift_target_edge = t_edge;
                }
            });
        }

        public override bool OnTravellerStopped(ITraveller p_traveller, INode p_key_dot)
        {
            LogHelper.Log("ShiftAttachment.OnTravellerStopped: " + p_traveller.GetDescription() + " ==> " + this.GetDescription());

            // Find Matchable Target
            CalculateTargetInfo(p_key_dot);

            // With no matching edge the stop logs an error and returns without moving or recording
            // the traveller.
            if (ShiftTargetNode == null)
            {
                LogHelper.LogError("Matchable Target Node not found: " + InstanceParam + " at " + p_key_dot.GetDescription());
                return false;
            }

            m_traveller = p_traveller;

            WonderlandManager.TurnState = TurnState.TravellerMoveEvent;

            if (IsShiftFail(p_traveller))
            {
                LogHelper.Log("Gate blocked.");
                ShiftFinalNode = ShiftFailTargetNode();
                // The halfway point is (stop node position + target position) / 2, so a blocked
                // traveller stops at the gate before being sent back.
                TravellerShiftTo(p_traveller, (p_key_dot.Position + ShiftTargetNode.Position) / 2, ShiftFailCallback);

            }
            else
            {
                LogHelper.Log("Gate passed.");
                ShiftFinalNode = ShiftTargetNode;
                TravellerShiftTo(p_traveller, ShiftTargetNode.Position, ShiftSuccessCallback);
            }

            return false;
        }

        /// <summary>
        /// Uses FlashTo, an instant move, to return the traveller to the navigator's start node,
        /// and applies the same static HP update that NeedleTrapAttachment owns.
        /// </summary>
        protected void ShiftFailCallback()
        {
            INode t_node = ShiftFailTargetNode();
            LogHelper.Log("ShiftFailCallback ==> " + t_node.GetDescription());

            Traveller.PlayAnimation("c_h_pve_wanglu_hurt", WrapMode.Once);
            NeedleTrapAttachment.UpdateTrapHP();

            Traveller.FlashTo(t_node.NodeId);

            Traveller.TravellerState = TravellerState.Idle;

            Game.Wonderland.Event.TravellerCheckBattleEvent.Execute(WonderlandManager);

        }

        protected void ShiftSuccessCallback()
        {
            LogHelper.Log("ShiftSuccessCallback ==> " + ShiftTargetNode.GetDescription());

            Traveller.NodeId = ShiftTargetNode.NodeId;
            ShiftTargetNode.UpdateNodeState();

            Traveller.TravellerState = TravellerState.Idle;

            Game.Wonderland.Event.TravellerCheckBattleEvent.Execute(WonderlandManager);
        }

        /// <summary>
        /// InstanceParam 1 gives 0 degrees, 3 gives 90, and 8 gives 315.
        /// </summary>
        public float ShiftTargetAngle()
        {
            return (InstanceParam - 1) * 45f;
        }

        /// <summary>
        /// Only a gate that exists and is locked for the traveller's attachment keeper blocks the
        /// shift; an edge without a gate always passes.
        /// </summary>
        protected bool IsShiftFail(ITraveller p_traveller)
        {
            bool t_result = ShiftTargetEdge.HaveGate && ShiftTargetEdge.IsGateLocked(p_traveller.AttachmentKeeper);
            return t_result;
        }

        /// <summary>
        /// Read again on each call. It is used once before the tween to set the moving target and
        /// again in ShiftFailCallback.
        /// </summary>
        protected INode ShiftFailTargetNode()
        {
            return Traveller.TravellerNavigator.StartMovingNode;
        }

        public override string GetDescription()
        {
            return "ShiftAttachment ==> " + base.GetDescription();
        }



    }
}
