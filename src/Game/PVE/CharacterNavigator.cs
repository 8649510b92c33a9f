/*
 * Moves a traveller over the graph. For the player traveller only, it first runs OnCheckMoveStart,
 * which refuses a move to the node the player already stands on while idle. A refused MoveTo logs
 * a warning, plus an error outside PVE, and a refused PortalTo just returns. Portaling builds a
 * two-node path from the current node to the destination, with no nodes between, then sets the
 * Portaling state and runs the base path execution.
 */
using Game.Graph;
using System.Collections.Generic;

namespace Game.PVE
{
    /// <summary>
    /// 人物走路（参考ChapterNavigator）
    /// </summary>
    public class CharacterNavigator : TravellerNavigator, ICharacterNavigator
    {
        public CharacterNavigator(ITraveller p_traveller)
            : base(p_traveller)
        {
        }

        private IPVEManager PVEManager
        {
            get { return Traveller.GraphManager as IPVEManager; }
        }

        public override void MoveTo(int p_dst_node_id, bool p_will_check_trigger = true)
        {
            // Other travellers skip the check and always go to the base move.
            if (Traveller == Traveller.GraphManager.PlayerTraveller)
                if (!OnCheckMoveStart(p_dst_node_id))
                {
                    LogHelper.LogWarnning("Move not started.");
                    if (!Traveller.GraphManager.IsPVE())
                        LogHelper.LogError("Not PVE.");
                    return;
                }
            base.MoveTo(p_dst_node_id, p_will_check_trigger);
        }

        public override void PortalTo(int p_dst_node_id)
        {
            if (Traveller == Traveller.GraphManager.PlayerTraveller)
                if (!OnCheckMoveStart(p_dst_node_id))
                {
                    LogHelper.LogWarnning("Turn not started.");
                    return;
                }

            ExecutePortalTo(p_dst_node_id);
        }

        protected virtual void ExecutePortalTo(int p_dst_node_id)
        {
            // Moving is prepared before the path is replaced and the state set, and execution
            // comes last.
            PrepareStartMoving();
            MovingPath = new List<INode>();
            MovingPath.Add(Traveller.AttachedNode);
            MovingPath.Add(Traveller.GraphManager.GetNode(p_dst_node_id));
            Traveller.TravellerState = TravellerState.Portaling;

            ExecuteMovingByPath();
        }

        public override void Stop()
        {
            base.Stop();
        }

        #region 移动检测
        /// <summary>
        /// 检查并移动
        /// </summary>
        public virtual bool OnCheckMoveStart(int p_dst_node_id)
        {
            // Example: idle on node 1001 and asked for 1001 gives false; while moving, the same
            // request gives true, so a move back to the current node can start.
            if (Traveller.TravellerState == TravellerState.Idle)
                if (Traveller.NodeId == p_dst_node_id)
                {
                    LogHelper.LogWarnning("Clicking self, and player is idle, skip turn.");
                    return false;
                }
            return true;
        }
        #endregion
    }
}
