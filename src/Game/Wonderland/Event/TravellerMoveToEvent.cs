/*
 * Walks the traveller to a neighbouring node with a linear DOTween move. Execute stores the
 * traveller and the destination in static fields, records the start node in the navigator and
 * starts the tween. It then runs TurnStartEvent at once, without waiting for the walk to finish.
 * When the tween completes, DOMoveComplete reads the same static fields, sets the traveller to
 * Idle, moves its NodeId to the destination and runs CheckFirstMoveFinishEvent. Because the fields
 * are static, only the latest move is tracked.
 */
using UnityEngine;
using Game.Graph;
using Game.PVE;
using Game.Wonderland.Event;
using DG.Tweening;

namespace Game.Wonderland.Event
{
    public class TravellerMoveToEvent : IEvent
    {
        // 旅行家要去的目标点
        protected static INode m_dst_node = null;

        public TravellerMoveToEvent()
        {
        }

        public static void Execute(IWonderlandManager p_wonderland_manager
            , int p_dst_node_id)
        {
            // These static fields must stay unchanged until DOMoveComplete fires, because the
            // callback reads them.
            m_traveller = p_wonderland_manager.WonderlandTraveller;
            m_dst_node = p_wonderland_manager.GetNode(p_dst_node_id);
            m_traveller.TravellerNavigator.StartMovingNode
                = m_traveller.AttachedNode;
            m_traveller.TravellerNavigator.RecordMovingPath(
                m_traveller.TravellerNavigator.StartMovingNode);

            // ExecuteMove only starts the tween, so TurnStartEvent below runs in the same call,
            // before the traveller arrives.
            ExecuteMove();

            TurnStartEvent.Execute(p_wonderland_manager);
        }

        protected static void ExecuteMove()
        {
            // Kills any tween already running on the root transform so two moves do not compete.
            // By default, DOTween does not fire the OnComplete of a killed tween.
            m_traveller.TravellerRootGo.transform.DOKill();
            m_traveller.TravellerState = TravellerState.Walking;
            m_traveller.GraphManager.CameraController.CameraMode = CameraMode.Tracing;

            // 计算移动方向和距离
            Vector3 t_local_pos
                = m_traveller.UpdateRotation(m_dst_node);

            // The move target is set before the tween starts, so WonderlandNode.UpdateNodeState
            // keeps the destination node visible during the walk.
            m_traveller.TravellerNavigator.MovingTarget = m_dst_node;
            m_traveller.AttachedNode.SetEdgeTargetNearByPlayerTraveller(false);
            m_traveller.GraphManager.DefaultSectionManager.AttachmentManager.HideInteractionBubble();

            float t_distance = TravellerNavigator.CalculateNeighbourNodeDistance(m_traveller, m_dst_node.NodeId);
            float t_duration = 0f;
            // The state was just set to Walking, so the Walking branch applies: duration =
            // distance / 4. For example, a distance of 10 gives 2.5 seconds.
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
            // ActionDuration exposes the length of the move to other code.
            m_traveller.ActionDuration = t_duration;

            Tweener t_tweener = m_traveller.TravellerRootGo.transform.
                DOLocalMove(t_local_pos, t_duration).SetEase(Ease.Linear);
            t_tweener.OnComplete(DOMoveComplete);

        }

        public static void DOMoveComplete()
        {
            // 之后到达了目的地, 设置NodeId为目的地
            m_traveller.TravellerState = TravellerState.Idle;
            // NodeId changes only on arrival, so while the tween runs the traveller still counts
            // as being on the start node.
            m_traveller.NodeId = m_dst_node.NodeId;

            CheckFirstMoveFinishEvent.Execute((IWonderlandManager)m_traveller.GraphManager);
        }

        protected static WonderlandTraveller m_traveller = null;

    }// TravellerMoveToEvent class
}// Game.Wonderland.Event namespace
