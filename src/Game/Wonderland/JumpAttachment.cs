/*
 * An attachment that, when a traveller stops on its node, slides the traveller in a straight line
 * to another node in the same chapter. OnTravellerStopped records the traveller, sets the turn
 * state to a move event and starts a DOTween move. JumpSuccessCallback runs when the tween
 * completes: it sets the traveller's node to the target, refreshes that node, sets the traveller
 * back to idle and triggers the battle check. The target node is built from the owner node's
 * chapter id and InstanceParam.
 */
using Game.Graph;
using UnityEngine;
using DG.Tweening;
using Game.PVE;

namespace Game.Wonderland
{
    public class JumpAttachment : WonderlandAttachment
    {
        protected ITraveller m_traveller;

        public JumpAttachment(IGraphManager p_graph_manager, int p_attachment_type)
            : base(p_graph_manager, p_attachment_type)
        {
            OnStoppedPriority = 9;
        }

        public override bool WillInterruptOnStopped
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Recomputed on every access: the chapter part of the owner node's id is combined with
        /// InstanceParam as the inner id, then looked up in the default section.
        /// </summary>
        protected INode JumpTargetNode
        {
            get
            {
                return GraphManager.DefaultSectionManager.GetNode(Game.PVE.PVEManager.ComposeId(Game.PVE.PVEManager.DecomposeChapterId(OwnerNode.NodeId), InstanceParam));
            }
        }

        /// <summary>
        /// Falls back to the player traveller until OnTravellerStopped has stored one.
        /// </summary>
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
        /// Every step acts on the Traveller property, so the traveller stored by OnTravellerStopped
        /// is the one that moves. Duration is distance / 8, a constant speed of 8 local units per
        /// second with linear easing; a distance of 16 gives 2 seconds.
        /// </summary>
        protected void TravellerJumpTo(ITraveller p_traveller, Vector3 p_target_pos, TweenCallback p_callback)
        {
            Traveller.UpdateRotation(p_target_pos);

            Traveller.TravellerState = TravellerState.Jumping;

            // Attachment Event
            Traveller.AttachedNode.SetEdgeTargetNearByPlayerTraveller(false);

            // Movements
            float t_distance = Vector3.Distance(Traveller.TravellerRootGo.transform.localPosition, p_target_pos);
            float t_duration = t_distance / 8;

            var tweener = Traveller.TravellerRootGo.transform.DOLocalMove(p_target_pos, t_duration);
            tweener.SetEase(Ease.Linear);
            tweener.OnComplete(p_callback);
        }

        public override bool OnTravellerStopped(ITraveller p_traveller, INode p_key_dot)
        {
            LogHelper.Log("JumpAttachment.OnTravellerStopped: " + p_traveller.GetDescription() + " ==> " + this.GetDescription());

            // Stored before the tween starts so JumpSuccessCallback, which runs later, acts on the
            // same traveller.
            m_traveller = p_traveller;
            WonderlandManager.TurnState = TurnState.TravellerMoveEvent;

            TravellerJumpTo(p_traveller, JumpTargetNode.Position, JumpSuccessCallback);

            return false;
        }

        /// <summary>
        /// The node id is set before UpdateNodeState so the target node refreshes with the
        /// traveller already on it. The battle check runs last, after position and state are
        /// settled.
        /// </summary>
        protected void JumpSuccessCallback()
        {
            LogHelper.Log("JumpSuccessCallback ==> " + JumpTargetNode.GetDescription());

            Traveller.NodeId = JumpTargetNode.NodeId;
            JumpTargetNode.UpdateNodeState();

            Traveller.TravellerState = TravellerState.Idle;

            Game.Wonderland.Event.TravellerCheckBattleEvent.Execute(WonderlandManager);

        }

        public override string GetDescription()
        {
            return "JumpAttachment ==> " + base.GetDescription();
        }


    }
}
