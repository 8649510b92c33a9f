/*
 * Restricts and redirects traveller movement in wonderland chapters. MoveTo ignores new orders
 * unless the traveller is idle, and OnCheckMoveStart also rejects moves unless the turn state is
 * WaitingForInput. Accepted moves and portal jumps are sent as wonderland events instead of being
 * carried out here. The recorded path holds only the most recent key node, which GetReviveNode
 * returns as the revive point.
 */
using Game.Graph;
using UnityEngine;
using System;
using Game.PVE;
using Game.Wonderland.Event;

namespace Game.Wonderland
{
    public class WonderlandTravellerNavigator : CharacterNavigator
    {
        public WonderlandTravellerNavigator(ITraveller p_traveller)
            : base(p_traveller)
        {
        }

        /// <summary>
        /// Casts the traveller's graph manager, which throws InvalidCastException if that manager
        /// does not implement IWonderlandManager.
        /// </summary>
        protected IWonderlandManager WonderlandManager
        { get { return (IWonderlandManager)this.Traveller.GraphManager; } }

        public override void MoveTo(int p_dst_node_id, bool p_will_check_trigger)
        {
            if (Traveller.TravellerState != TravellerState.Idle)
            {
                LogHelper.LogWarnning("Char is moving, skip new order: " + p_dst_node_id);
                // 采用这种方式 GraphView中的方法也不会被调用
                return;
            }

            base.MoveTo(p_dst_node_id, p_will_check_trigger);
        }

        /// <summary>
        /// Both moves and portals pass the destination id, with the wonderland manager, to the
        /// event that handles them.
        /// </summary>
        protected override void ExecuteMoveTo(int p_dst_node_id, bool p_will_check_trigger)
        {
            TravellerMoveToEvent.Execute((IWonderlandManager)Traveller.GraphManager, p_dst_node_id);
        }

        protected override void ExecutePortalTo(int p_dst_node_id)
        {
            // 传送点
            TravellerPortalToEvent.Execute((IWonderlandManager)Traveller.GraphManager, p_dst_node_id);
        }

        public override bool OnCheckMoveStart(int p_dst_node_id)
        {
            if (Traveller.TravellerState != TravellerState.Idle)
            {
                LogHelper.LogError("Traveller is moving");
                return false;
            }

            if (this.WonderlandManager.TurnState != TurnState.WaitingForInput)
            {
                LogHelper.LogError("Graph is already executing: " + this.WonderlandManager.TurnState);
                return false;
            }

            return base.OnCheckMoveStart(p_dst_node_id);
        }

        /// <summary>
        /// Clears before adding, so the list never holds more than the latest key node.
        /// </summary>
        public override void RecordMovingPath(INode p_key_dot_object)
        {
            if (RecordedMovingPath == null)
            {
                LogHelper.LogError("recorded moving path is null.");
                return;
            }

            // 只留首尾两个关键状态。
            RecordedMovingPath.Clear();
            RecordedMovingPath.Add(p_key_dot_object);
        }

        /// <summary>
        /// Returns null, with an error log, when the path list is missing or empty.
        /// </summary>
        public override INode GetReviveNode()
        {
            if (RecordedMovingPath == null)
            {
                LogHelper.LogError("recorded moving path is null.");
                return null;
            }

            if (RecordedMovingPath.Count == 0)
            {
                LogHelper.LogError("recored moving path count is 0.");
                return null;
            }

            return RecordedMovingPath[0];
        }
    }
}
