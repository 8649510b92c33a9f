/*
 * Shared trap behavior: a trap stays hidden until TrapTriggered is set, and once triggered it
 * kills monsters that stop on it. Subclasses fire it through OnTriggerTrap, which also refreshes
 * the appearance. OnAttachmentStopped returns false only for a monster on a triggered trap, which
 * ends the caller's reaction chain.
 */
using Game.Graph;
using Game.PVE;
using DG.Tweening;
using UnityEngine;

namespace Game.Wonderland
{
    /// <summary>
    /// PvE 之 Wonderland
    /// 陷阱
    /// </summary>
    public class TrapAttachment : WonderlandAttachment
    {
        /// <summary>
        /// Set by OnTriggerTrap and read by TrapAttachmentView to show or hide the model.
        /// </summary>
        protected bool m_trap_triggered = false;

        public TrapAttachment(IGraphManager p_graph_manager, int p_attachment_type)
            : base(p_graph_manager, p_attachment_type)
        {
        }

        /// <summary>
        /// 获取/是否已经触发陷阱
        /// </summary>
        public bool TrapTriggered { get { return m_trap_triggered; } set { m_trap_triggered = value; } }

        public override bool OnAttachmentStopped(IAttachment p_src_attachment, INode p_node)
        {
            if (p_src_attachment.AttachmentType == AttachmentType.Wonderland_BoxMonster
                || p_src_attachment.AttachmentType == AttachmentType.Wonderland_VisibleMonster)
            {
                //怪物经过陷阱
                if (TrapTriggered)
                {
                    // Cleanup waits for the death clip's completion callback. The monster's
                    // carried objects are dropped on this node first, then the monster and this
                    // trap are both deleted.
                    p_src_attachment.AttachmentView.PlayAnimation("die0", WrapMode.Once, () =>
                    {
                        p_src_attachment.AttachmentKeeper.DropAllAttachmentObjects(this.GraphManager, p_node.NodeId);
                        this.GraphManager.DefaultSectionManager.DeleteAttachment(p_src_attachment);
                        this.GraphManager.DefaultSectionManager.DeleteAttachment(this);
                    });
                }
                else
                {
                    // An untriggered trap lets the monster pass and the chain continue.
                    return true;
                }

                return false;
            }
            else
            {
                return true;
            }
        }

        protected override void OnNodeStateToSelfVisibility()
        {
            // The switch only logs unknown node states; every value it sets is overwritten on the
            // last line.
            switch (this.OwnerNode.NodeState)
            {
                case NodeState.Normal:
                case NodeState.Focused:
                case NodeState.Locked:
                    this.SelfVisibility = false;
                    break;
                case NodeState.UnKnown:
                    this.SelfVisibility = false;
                    break;
                default:
                    LogHelper.LogError("State.Appearance not implemented.");
                    break;
            }

            // Final visibility equals TrapTriggered in every node state, so a triggered trap on a
            // Locked node is visible.
            this.SelfVisibility = this.TrapTriggered;
        }



        protected void OnTriggerTrap()
        {
            this.TrapTriggered = true;

            // The appearance is refreshed right after the flag changes so it reflects the
            // triggered state.
            this.UpdateAppearance();
        }
    }
}
