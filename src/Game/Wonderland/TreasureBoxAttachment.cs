/*
 * Treasure box on a map node, either opened by the player through an interaction bubble or carried
 * off by a monster. Clicking the bubble runs two steps: the open clip, then the pick-up clip. Each
 * step is held for one second by a tween that leaves the model in place, and DOTweenComplete picks
 * the next step from the clip playing. The box is then deleted. If WonderlandProxy does not yet
 * list it as opened for this chapter, c2s_wonderland_open_box is sent first.
 */
using System;
using Game.Graph;
using Game.PVE;
using DG.Tweening;
using UnityEngine;

namespace Game.Wonderland
{
    /// <summary>
    /// 宝箱
    /// </summary>
    public class TreasureBoxAttachment : WonderlandAttachment
    {
        #region 动画名称

        protected const String ANIM_NAME__OPEN_TREASURE = "s_shilian_baoxiang_open";
        protected const String ANIM_NAME__PICK_TREASURE = "s_shilian_baoxiang_lost";
        #endregion

        protected bool m_box_interaction_opened = false;

        public TreasureBoxAttachment(Game.Graph.IGraphManager p_graph_manager, int p_attachment_type)
            : base(p_graph_manager, p_attachment_type)
        {
            this.OnStoppedPriority = 4;
        }

        public override bool WillInterruptOnStopped
        {
            get
            {
                return false;
            }
        }

        protected bool BoxInteractionOpened { get { return m_box_interaction_opened; } }

        //玩家走到身边触发对话 触发宝箱拾取动画
        public override bool OnTravellerStopped(ITraveller p_traveller, INode p_key_dot)
        {
            LogHelper.Log("TreasureBoxAttachment.OnTravellerStopped: " + p_traveller.GetDescription() + " ==> " + this.GetDescription());

            //宝箱对话
            if (!BoxInteractionOpened)
            {
                // The bubble appears only while BoxInteractionOpened is false; clicking it calls
                // TreasureBoxBubbleClicked.
                this.ShowInteractionBubble_Callback("s_tb_duihua", TreasureBoxBubbleClicked);
            }
            else
            {
            }

            return true;
        }

        //战后逻辑
        public override bool OnAttachmentStopped(IAttachment p_src_attachment, INode p_node)
        {
            // Every path returns true, so the box never ends the caller's reaction chain.
            if (p_src_attachment.AttachmentType == AttachmentType.Wonderland_BoxMonster
                || p_src_attachment.AttachmentType == AttachmentType.Wonderland_VisibleMonster)
            {
                // A monster with an empty keeper takes this box: its AttachmentId goes into the
                // keeper and the box leaves the map. A later DropAllAttachmentObjects, from
                // MonsterDefeatedEvent or a triggered trap, empties the keeper onto the node.
                if (p_src_attachment.AttachmentKeeper.AttachmentObjectList.Count == 0)
                {
                    p_src_attachment.AttachmentKeeper.AddAttachmentObject(this.AttachmentId, p_src_attachment);
                    GraphManager.DeleteAttachment(this);
                    return true;
                }
                else
                {
                    //Monster 自带的箱子
                    return true;
                }
            }
            else
            {
                return true;
            }
        }

        public void TreasureBoxBubbleClicked()
        {
            LogHelper.Log("TreasureBoxBubbleClicked()");
            // Both branches run the same animation; a box already opened first shows the text with
            // id 1340.
            this.HideInteractionBubble();
            if(Proxy<WonderlandProxy>.Instance.IsBoxOpened(WonderlandManager.DefaultSectionManager.ChapterId, this.AttachmentId))
            {
                GlobalFunction.ShowBox1(Singleton<CommonMsgConfig>.instance.GetString(1340));
                ExecuteBoxGainedAnimation();
            }
            else
            {
                ExecuteBoxGainedAnimation();
            }
        }

        public void ExecuteBoxGainedAnimation()
        {
            // Without a view nothing plays and DOTweenComplete never runs, so the box is neither
            // deleted nor sent to the server.
            if (this.AttachmentView != null)
            {
                var t_att_go = this.AttachmentView.AttachmentModelGo;

                this.AttachmentView.PlayAnimation(ANIM_NAME__OPEN_TREASURE, WrapMode.Once);

                // Moving to its own local position changes nothing; the tween only serves as a
                // one-second timer before DOTweenComplete.
                var t_dtween = t_att_go.transform.DOLocalMove(t_att_go.transform.localPosition, 1, false).SetEase(Ease.Linear);
                t_dtween.OnComplete(DOTweenComplete);
            }
        }

        protected virtual void DOTweenComplete()
        {
            // The open clip leads to the pick-up clip and another one-second wait, and the pick-up
            // clip leads to the final step; any other clip name ends the chain with nothing done.
            if (this.AttachmentView.CurPlayingAnimName ==  ANIM_NAME__OPEN_TREASURE)
            {
                //拾取宝箱
                var t_att_go = this.AttachmentView.AttachmentModelGo;
                this.AttachmentView.PlayAnimation(ANIM_NAME__PICK_TREASURE, WrapMode.Once);

                var t_dtween = t_att_go.transform.DOLocalMove(t_att_go.transform.localPosition, 1, false).SetEase(Ease.Linear);
                t_dtween.OnComplete(DOTweenComplete);
            }
            else if (this.AttachmentView.CurPlayingAnimName == ANIM_NAME__PICK_TREASURE)
            {
                {
                    // Checked again at the end: only a box not yet opened sends the open request,
                    // and the box is deleted in both cases.
                    if (Proxy<WonderlandProxy>.Instance.IsBoxOpened(WonderlandManager.DefaultSectionManager.ChapterId, AttachmentId))
                    {
                        WonderlandManager.Instance.DeleteAttachment(this);
                    }
                    else
                    {
                        //拾取宝箱
                        //发放物品
                        Proxy<WonderlandProxy>.Instance.c2s_wonderland_open_box(this);
                        WonderlandManager.Instance.DeleteAttachment(this);
                    }
                }   
            }
        }

        public override string GetDescription()
        {
            return "TreasureAttachment ==> " + base.GetDescription();
        }
    }
}
