/*
 * Moves a traveller along a path of graph nodes, one tween per node. MoveTo checks the PVE story
 * state first. ExecuteMoveTo then records the start node, finds a path and picks walking or
 * running from its length. MoveByPath tweens toward the head of the path, and each tween's
 * completion (DOCompleteNodePassedBy) pops that node and calls MoveByPath again until the path is
 * empty. MovingPath, MovingTarget and RecordedMovingPath are the state shared by these calls; Stop
 * and FlashTo clear the path and kill the pending tween, which ends the chain.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace Game.Graph
{
    public class TravellerNavigator : ITravellerNavigator, IDisposable
    {
        /// <summary>
        /// MoveByPath divides a node-to-node distance by one of these values to get a tween
        /// duration in seconds, so a larger value gives faster movement.
        /// </summary>
        public const float WALK_SPEED = 4.0F;
        public const float RUN_SPEED = 8.0F;
        public const float PORTAL_SPEED = 16.0F;
        public const float SHIFT_SPEED = 8.0F;
        public const float JUMP_SPEED = 8.0F;

        protected ITraveller m_traveller = null;
        protected INode m_start_moving_node = null;
        /// <summary>
        /// Nodes still to visit; index 0 is the node currently being tweened to, and null means no
        /// movement is active.
        /// </summary>
        protected List<INode> m_traveller_moving_path = null;
        /// <summary>
        /// The node the current tween is heading for; it survives a new MoveTo so that the new path
        /// can be trimmed to keep heading toward it.
        /// </summary>
        protected INode m_traveller_moving_target_dot = null;
        /// <summary>
        /// Nodes in the order reached during the latest move: the start node, then each node passed
        /// or stopped at while trigger checks are on. GetReviveNode reads this list.
        /// </summary>
        protected List<INode> m_recorded_moving_path = null;
        protected INode m_pre_navigation_target = null;
        protected float m_pre_navigation_duration = 0f;
        /// <summary>
        /// When false, passing or stopping at a node neither records it nor notifies the traveller.
        /// </summary>
        protected bool m_will_check_trigger = true;

        public TravellerNavigator(ITraveller p_traveller)
        {
            m_traveller = p_traveller;
            m_recorded_moving_path = new List<INode>();
        }

        public void Dispose()
        {
            LogHelper.NotImplemented();

            if (this.MovingPath != null)
            {
                this.MovingPath.Clear();
            }
        }

        public ITraveller Traveller
        {
            get { return m_traveller; }
        }

        public INode PreNavgationTarget
        {
            get { return m_pre_navigation_target; }
            set { m_pre_navigation_target = value; }
        }

        public List<INode> MovingPath
        {
            get { return m_traveller_moving_path; }
            set { m_traveller_moving_path = value; }
        }

        public INode MovingTarget
        {
            get { return m_traveller_moving_target_dot; }
            set { m_traveller_moving_target_dot = value; }
        }

        public List<INode> RecordedMovingPath
        {
            get { return m_recorded_moving_path; }
        }

        public INode StartMovingNode
        {
            get { return m_start_moving_node; }
            set { m_start_moving_node = value; }
        }

        /// <summary>
        /// In PVE graphs the move is dropped while the story proxy says the traveller cannot move;
        /// outside PVE the move always goes ahead.
        /// </summary>
        public virtual void MoveTo(int p_dst_node_id, bool p_will_check_trigger)
        {
            if (this.Traveller != null && this.Traveller.GraphManager != null)
            {
                if (this.Traveller.GraphManager.IsPVE())
                {
                    if (!Proxy<GameStoryProxy>.Instance.PVEGetCanMove())
                    {
                        LogHelper.LogWarnning("PVE.Story is playing, skip moving.");
                        return;
                    }
                }
            }

            ExecuteMoveTo(p_dst_node_id, p_will_check_trigger);
        }

        protected virtual void ExecuteMoveTo(int p_dst_node_id, bool p_will_check_trigger)
        {
            m_will_check_trigger = p_will_check_trigger;

            // PrepareStartMoving runs before the state is set below, so it still sees the
            // traveller's previous state, such as Idle.
            PrepareStartMoving();

            this.MovingPath = PathFinding.FindPath(this.Traveller.GraphManager, this.Traveller.NodeId, p_dst_node_id,
                this.Traveller.AttachmentKeeper);

            // A path with more than two nodes is a run. For example, a 3-node path runs at
            // RUN_SPEED and a 2-node path walks at WALK_SPEED.
            if (this.MovingPath.Count > 2)
                this.Traveller.TravellerState = TravellerState.Running;
            else
                this.Traveller.TravellerState = TravellerState.Walking;

            // 1. Check if need to remove target dot.
            if (this.MovingTarget != null && this.MovingPath.IndexOf(this.MovingTarget) >= 0)
            {
                // If the new path passes through the node already being tweened to, nodes in front
                // of it are dropped until it is first, so the traveller carries on to it instead
                // of turning back. For example, path [A, B, C] with MovingTarget B becomes [B, C].
                // If it is already at index 0 the loop ends at once.
                while (this.MovingPath.IndexOf(this.MovingTarget) >= 0)
                {
                    if (this.MovingPath.IndexOf(this.MovingTarget) != 0)
                    {
                        this.MovingPath.RemoveAt(0);
                    }
                    else
                    {
                        break;
                    }
                }
            }

            ExecuteMovingByPath();
        }

        /// <summary>
        /// Here this only logs a warning; subclasses override it.
        /// </summary>
        public virtual void PortalTo(int p_dst_node_id)
        {
            LogHelper.LogWarnning("Should only be used in PVE&Wonderland.");
        }

        /// <summary>
        /// Teleports without a tween. Stop kills any movement, the old node is updated as left,
        /// NodeId switches to the destination, and the root is placed at the node's XZ position
        /// plus the traveller's offset, at height zero.
        /// </summary>
        public void FlashTo(int p_dst_node_id)
        {
            LogHelper.Log("TravellerNavigator.FlashTo( " + p_dst_node_id + " )");
            // Reset
            Stop();
            // Record current node lattice states.
            this.Traveller.AttachedNode.SetEdgeTargetNearByPlayerTraveller(false);
            this.Traveller.AttachedNode.PlayOpenAnimation(true);
            // Move to dest node
            this.Traveller.NodeId = p_dst_node_id;
            this.Traveller.AttachedNode.SetEdgeTargetNearByPlayerTraveller(true);
            Vector2 t_pos_xz = this.Traveller.GraphManager.GetNode(p_dst_node_id).Position_XZ;
            this.Traveller.TravellerRootGo.transform.localPosition = new Vector3(
                t_pos_xz.x + this.Traveller.NodeOffset_XZ.x,
                0f,
                t_pos_xz.y + this.Traveller.NodeOffset_XZ.y
            );
            this.Traveller.TravellerRootGo.name = this.Traveller.GetDescription();
        }

        /// <summary>
        /// DOKill(false) kills the tween without completing it, so DOCompleteNodePassedBy is not
        /// called and the move chain ends. The path and target are cleared, and the attached node
        /// gets its near-player state back.
        /// </summary>
        public virtual void Stop()
        {
            if (this.Traveller.TravellerRootGo != null)
            {
                this.Traveller.TravellerRootGo.transform.DOKill(false);
            }

            this.Traveller.TravellerState = TravellerState.Idle;
            this.MovingPath = null;
            this.MovingTarget = null;

            if (this.Traveller.AttachedNode != null)
            {
                this.Traveller.AttachedNode.SetEdgeTargetNearByPlayerTraveller(true);
                this.Traveller.AttachedNode.PlayOpenAnimation(false);
            }
        }

        //////////////////////////////////////////
        // Protected Function
        //////////////////////////////////////////

        protected void PrepareStartMoving()
        {
            // Recording restarts from the node the traveller is on, so the first recorded entry is
            // the start node.
            RecordedMovingPath.Clear();
            RecordMovingPath(this.Traveller.AttachedNode);

            this.StartMovingNode = this.Traveller.AttachedNode;
            if (this.Traveller.TravellerState == TravellerState.Walking)
            {
            }
            else if (this.Traveller.TravellerState == TravellerState.Idle)
            {
                this.Traveller.AttachedNode.PlayOpenAnimation(true);
            }

            // Killing the running tween here stops a previous move's completion callback from
            // advancing the old path. The next tween then starts from wherever the root currently
            // is, even partway along an edge.
            this.Traveller.TravellerRootGo.transform.DOKill(false);
        }

        /// <summary>
        /// The camera switches to tracing right after the first tween of the path is started.
        /// </summary>
        protected void ExecuteMovingByPath()
        {
            MoveByPath();
            this.Traveller.GraphManager.CameraController.CameraMode = CameraMode.Tracing;
        }

        /// <summary>
        /// A null path ends movement quietly. An empty path means the last node was reached, so the
        /// traveller stops and, if trigger checks are on, the stop is recorded and reported for the
        /// attached node.
        /// </summary>
        private void MoveByPath()
        {
            if (this.MovingPath == null)
            {
                Stop();
                return;
            }

            if (this.MovingPath.Count <= 0)
            {
                Stop();
                if (m_will_check_trigger)
                {
                    OnTravellerStopped(this.Traveller.AttachedNode);
                }

                return;
            }

            MovingTarget = this.MovingPath[0];
            // UpdateRotation turns the traveller toward the target and returns the position the
            // tween moves to.
            Vector3 t_dst_pos = this.Traveller.UpdateRotation(MovingTarget);

            this.Traveller.AttachedNode.SetEdgeTargetNearByPlayerTraveller(false);

            // Speed can only affect the moving by path, not the local scale.
            float t_neighbour_dst = CalculateNeighbourNodeDistance(this.Traveller, MovingTarget.NodeId);
            // Despite its name, t_speed is a duration in seconds: distance divided by units per
            // second. For example, 6 units while running gives 6 / 8 = 0.75 s; any other state
            // falls back to 1 s.
            float t_speed = 0;
            switch (this.Traveller.TravellerState)
            {
                case TravellerState.Walking:
                    t_speed = t_neighbour_dst / WALK_SPEED;
                    break;
                case TravellerState.Running:
                    t_speed = t_neighbour_dst / RUN_SPEED;
                    break;
                case TravellerState.Portaling:
                    t_speed = t_neighbour_dst / PORTAL_SPEED;
                    break;
                default:
                    LogHelper.LogWarnning("Traveller.State.Speed not setted: " + this.Traveller.TravellerState);
                    t_speed = 1.0f;
                    break;
            }

            // The completion callback of this linear tween drives the next step.
            Tweener t_tweener = this.Traveller.TravellerRootGo.transform.DOLocalMove(t_dst_pos, t_speed);
            t_tweener.SetEase(DG.Tweening.Ease.Linear).OnComplete(new TweenCallback(DOCompleteNodePassedBy));
        }

        /// <summary>
        /// Called when a tween reaches MovingPath[0]: NodeId becomes that node and the node is
        /// removed from the path. Only intermediate nodes fire OnPassedBy. When the reached node
        /// was the last one, the following MoveByPath sees an empty path and reports a stop
        /// instead.
        /// </summary>
        public void DOCompleteNodePassedBy()
        {
            if (this.MovingPath == null)
            {
                LogHelper.LogError("KeyDotPassedby, moving.path is null.");
                return;
            }

            INode t_passed_node = this.MovingPath[0];
            this.Traveller.NodeId = t_passed_node.NodeId;
            this.MovingPath.RemoveAt(0);
            if (this.MovingPath.Count >= 1)
            {
                if (m_will_check_trigger)
                {
                    OnPassedBy(t_passed_node);
                }
            }

            MoveByPath();
        }

        protected void OnPassedBy(INode p_node)
        {
            if (p_node == null)
            {
                LogHelper.LogError("dot is null.");
                return;
            }

            // Recording before notifying means the traveller's handler already sees this node in
            // RecordedMovingPath.
            RecordMovingPath(p_node);

            this.Traveller.OnPassedBy(p_node);
        }

        // stop at p_node
        protected bool OnTravellerStopped(INode p_node)
        {
            // A null node logs an error and reports true; otherwise the node is recorded and the
            // traveller's own result is returned.
            if (p_node == null)
            {
                LogHelper.LogError("dot is null.");
                return true;
            }

            RecordMovingPath(p_node);
            return this.Traveller.OnTravellerStopped(p_node);
        }

        public virtual void RecordMovingPath(INode p_key_dot_object)
        {
            if (this.RecordedMovingPath == null)
            {
                LogHelper.LogError("recorded moving path is null.");
                return;
            }

            this.RecordedMovingPath.Add(p_key_dot_object);
        }

        /// <summary>
        /// Returns the entry before the last recorded one; for example, [S, A, B] gives A. With one
        /// entry or none it logs an error and returns null.
        /// </summary>
        public virtual INode GetReviveNode()
        {
            if (this.RecordedMovingPath == null)
            {
                LogHelper.LogError("recorded moving path is null.");
                return null;
            }

            if (this.RecordedMovingPath.Count <= 1)
            {
                LogHelper.LogError("recored moving path count: " + this.RecordedMovingPath.Count);
                return null;
            }

            return this.RecordedMovingPath[this.RecordedMovingPath.Count - 2];
        }

        /// <summary>
        /// Looks up the node by id in the graph manager and passes it to the overload below.
        /// </summary>
        public static float CalculateNeighbourNodeDistance(ITraveller p_traveller, int p_2nd_node_id)
        {
            INode t_2nd_node = p_traveller.GraphManager.GetNode(p_2nd_node_id);
            return CalculateNeighbourNodeDistance(p_traveller, t_2nd_node);
        }

        /// <summary>
        /// Measures from the root's current local position, not from the attached node, so a
        /// traveller stopped partway along an edge gets a shorter distance. A null node gives 0,
        /// which makes the tween instant.
        /// </summary>
        public static float CalculateNeighbourNodeDistance(ITraveller p_traveller, INode p_target_node)
        {
            if (p_target_node == null)
            {
                LogHelper.LogError("2nd node is null: " + p_target_node);
                return 0;
            }

            Vector3 t_2nd_node_offset_pos = new Vector3(
                p_target_node.Position_XZ.x + p_traveller.NodeOffset_XZ.x,
                0,
                p_target_node.Position_XZ.y + p_traveller.NodeOffset_XZ.y
            );

            float t_distance = Vector3.Distance(p_traveller.TravellerRootGo.transform.localPosition,
                t_2nd_node_offset_pos);
            return t_distance;
        }
    }
}
