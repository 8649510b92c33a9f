/*
 * Teleports the traveller to another node through a portal. Execute stores the traveller and the
 * destination in static fields and plays the portal animation. It then starts a fixed 0.5-second
 * tween to the traveller's own current local position, which only serves as a delay, and runs
 * TurnStartEvent at once. When the delay ends, DOMoveComplete shows the finish effect of the
 * portal on the node being left. It then sets the traveller to Idle, updates NodeId and snaps the
 * world position onto the destination.
 */
using UnityEngine;
using Game.Graph;
using Game.PVE;
using Game.Wonderland.Event;
using DG.Tweening;

namespace Game.Wonderland.Event
{
    class TravellerPortalToEvent
    {
        // 旅行家要去的目标点
        protected static INode m_dst_node = null;

        public TravellerPortalToEvent()
        {
        }

        /// <summary>
        /// Unlike a walk, this records the start node but does not call RecordMovingPath.
        /// </summary>
        public static void Execute(IWonderlandManager p_wonderland_manager
            , int p_dst_node_id)
        {
            LogHelper.Log("TravellerPortalToEvent.Execute()");

            m_traveller = p_wonderland_manager.WonderlandTraveller;
            m_dst_node = p_wonderland_manager.GetNode(p_dst_node_id);
            m_traveller.TravellerNavigator.StartMovingNode
                = m_traveller.AttachedNode;

            ExecutePortal();

            TurnStartEvent.Execute(p_wonderland_manager);
        }

        protected static void ExecutePortal()
        {
            m_traveller.TravellerRootGo.transform.DOKill();
            // Portaling is set before the switch below, so the switch takes the distance / 16
            // branch.
            m_traveller.TravellerState = TravellerState.Portaling;
            // The animation is played once, with WrapMode.Once, for the departure.
            m_traveller.PlayAnimation("c_h_pve_wanglu_go", WrapMode.Once);
            m_traveller.GraphManager.CameraController.CameraMode = CameraMode.Tracing;
            m_traveller.AttachedNode.SetEdgeTargetNearByPlayerTraveller(false);
            m_traveller.TravellerNavigator.MovingTarget = m_dst_node;

            float t_distance = TravellerNavigator.CalculateNeighbourNodeDistance(m_traveller, m_dst_node.NodeId);
            float t_duration = 0f;
            switch (m_traveller.TravellerState)
            {
                case TravellerState.Walking:
                    t_duration = t_distance / 4f;
                    break;
                case TravellerState.Running:
                    t_duration = t_distance / 8f;
                    break;
                case TravellerState.Portaling:
                    t_duration = t_distance / 16f;
                    break;
                default:

                    LogHelper.LogWarnning("Traveller.State.Speed not setted: "
                        + m_traveller.TravellerState);
                    t_duration = 1f;
                    break;

            }
            // The portal always takes 0.5 seconds, whatever the distance.
            t_duration = 0.5f;
            m_traveller.ActionDuration = t_duration;

            // The tween targets the current local position, so the traveller does not move. It
            // only delays DOMoveComplete by the duration.
            Tweener t_tweener = m_traveller.TravellerRootGo.transform.
                DOLocalMove(m_traveller.TravellerRootGo.transform.localPosition, t_duration).SetEase(Ease.Linear);
            t_tweener.OnComplete(DOMoveComplete);
        }

        public static void DOMoveComplete()
        {
            LogHelper.Log("TravellerPortalToEvent.DOMoveComplete()");

            // portal fx
            var t_attachment = m_traveller.AttachedNode.GetAttachment(AttachmentType.Wonderland_Portal);
            // AttachedNode is still the departure node at this point, because NodeId changes
            // below, so this looks up the portal the traveller entered.
            if (t_attachment != null)
            {
                // These are direct casts, so an attachment of another type throws instead of being
                // skipped.
                var t_portal_attachment = (PortalAttachment)t_attachment;
                var t_portal_attachment_view = (PortalAttachmentView)t_portal_attachment.AttachmentView;
                t_portal_attachment_view.ShowPortalFinishFx(m_dst_node);
            }
            else
            {
                LogHelper.LogWarnning("Portal.Attachment is null.");
            }

            // 之后到达了目的地, 设置NodeId为目的地
            m_traveller.TravellerState = TravellerState.Idle;
            m_traveller.NodeId = m_dst_node.NodeId;
            // The tween did not move the transform, so the world position is set directly onto the
            // destination node.
            m_traveller.TravellerRootGo.transform.position = m_dst_node.Position;

            CheckFirstMoveFinishEvent.Execute((IWonderlandManager)m_traveller.GraphManager);
        }

        protected static WonderlandTraveller m_traveller = null;

    }// TravellerPortalToEvent class
}// Game.Wonderland.Event namespace
