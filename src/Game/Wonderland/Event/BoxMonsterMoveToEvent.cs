/*
 * Moves a fleeing box monster to its target node and, when it arrives, hands off to
 * BoxMonsterCheckEvent. Execute saves the monster and destination in static fields, starts the run
 * clip and a sound, and tweens the model root at a constant speed. EscapeDoneCallback reads those
 * fields back to commit the new node, restore idle and stop the sound.
 */
using DG.Tweening;
using Game.Graph;
using UnityEngine;

namespace Game.Wonderland.Event
{
    /// <summary>
    /// 宝箱怪逃跑事件
    /// </summary>
    public class BoxMonsterMoveToEvent
    {
        /// <summary>
        /// EscapeDoneCallback takes no arguments and reads this field and m_box_monster, so both
        /// must still hold this move's values when the tween ends.
        /// </summary>
        protected static INode m_dst_node = null;
        /// <summary>
        /// Handle returned by PlayAudio, kept so the callback can stop this sound.
        /// </summary>
        private static int mAudioID;

        public BoxMonsterMoveToEvent()
        {
        }

        public static void Execute(IWonderlandManager p_wonderland_manager, BoxMonsterAttachment p_box_monster, INode p_target_node)
        {
            LogHelper.Log("BoxMonsterMoveToEvent.Execute()");

            m_box_monster = p_box_monster;
            m_dst_node = p_target_node;

            p_wonderland_manager.TurnState = TurnState.BoxMonsterMoveTo;
            p_box_monster.AttachmentState = AttachmentState.Walking;
            p_box_monster.UpdateRotation(p_target_node.Position);

            p_box_monster.AttachmentView.PlayAnimation("c_mj_xiangziguai_run", WrapMode.Once);

            mAudioID = AudioManager.Instance.PlayAudio(AudioManager.AudioType.eCommon, "wondersound02", 
                AudioManager.AudioSpaceType.e2D, AudioManager.AudioCreateType.eNew, true);

            float t_distance = Vector3.Distance(p_box_monster.AttachmentView.AttachmentRootGo.transform.localPosition, p_target_node.Position);
            // Constant speed of 8 units per second: a distance of 16 gives a 2 second move.
            float t_duration = t_distance / 8f;

            // The node changes only in the callback, so during the tween the monster still belongs
            // to its old node.
            Tweener t_tweener = p_box_monster.AttachmentView.AttachmentRootGo.transform.DOLocalMove(p_target_node.Position, t_duration, false).SetEase(Ease.Linear);
            t_tweener.OnComplete(EscapeDoneCallback);
        }

        protected static void EscapeDoneCallback()
        {
            LogHelper.Log("EscapeDoneCallback ==> " + m_dst_node.GetDescription());

            // NodeId is reassigned before the node refreshes and before the check event looks up
            // attachments through OwnerNode.
            m_box_monster.NodeId = m_dst_node.NodeId;
            m_dst_node.UpdateNodeState();

            m_box_monster.AttachmentState = AttachmentState.Idle;
            m_box_monster.AttachmentView.PlayAnimation("c_mj_xiangziguai_idle", WrapMode.Loop);

            AudioManager.Instance.StopAudio(mAudioID);

            BoxMonsterCheckEvent.Execute(WonderlandManager.Instance, m_box_monster);
        }

        protected static BoxMonsterAttachment m_box_monster = null;
    }
}
