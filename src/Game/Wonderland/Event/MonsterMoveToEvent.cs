/*
 * Moves one visible monster to a target node over the traveller's action duration. On arrival it
 * commits the monster's new node and asks CheckFirstMoveFinishEvent whether every monster is done.
 * The monster and destination travel to MoveDoneCallback through static fields.
 */
using DG.Tweening;
using Game.Graph;
using UnityEngine;

namespace Game.Wonderland.Event
{
    /// <summary>
    /// 怪物移动事件
    /// </summary>
    public class MonsterMoveToEvent
    {
        protected static INode m_dst_node = null;

        public MonsterMoveToEvent()
        {
        }

        public static void Execute(IWonderlandManager p_wonderland_manager, VisibleMonsterAttachment p_monster, INode p_target_node)
        {
            LogHelper.Log("MonsterMoveToEvent.Execute()");

            m_monster = p_monster;
            m_dst_node = p_target_node;

            p_monster.AttachmentState = AttachmentState.Walking;

            p_monster.UpdateRotation(p_target_node.Position);
            p_monster.AttachmentView.PlayAnimation("c_m_pve_minglei_move", WrapMode.Loop);

            // Using the traveller's ActionDuration makes a monster move last as long as a
            // traveller action.
            float t_duration = p_wonderland_manager.WonderlandTraveller.ActionDuration;

            Tweener t_tweener = p_monster.AttachmentView.AttachmentRootGo.transform.DOLocalMove(p_target_node.Position, t_duration, false).SetEase(Ease.Linear);
            t_tweener.OnComplete(() =>
            {
                // Several monsters can move in one turn, and each Execute overwrites the statics;
                // refilling them from this closure makes the callback finish this monster's move.
                m_monster = p_monster;
                m_dst_node = p_target_node;
                MoveDoneCallback();
            });
        }

        protected static void MoveDoneCallback()
        {
            LogHelper.Log("EscapeDoneCallback ==> " + m_dst_node.GetDescription());

            // NodeId changes only here, so during the tween the monster still counts as on its old
            // node.
            m_monster.NodeId = m_dst_node.NodeId;
            m_dst_node.UpdateNodeState();

            m_monster.AttachmentState = AttachmentState.Idle;
            m_monster.AttachmentView.PlayAnimation("c_m_pve_minglei_idle", WrapMode.Loop);

            // Every finished move re-runs the check, which goes on to the battle check only when
            // no visible monster is still walking.
            CheckFirstMoveFinishEvent.Execute(m_monster.WonderlandManager);
        }

        protected static VisibleMonsterAttachment m_monster = null;
    }
}
