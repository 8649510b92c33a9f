/*
 * A trap attachment for when a traveller stops on it. It plays the drop sound, triggers the trap
 * and its effect, and puts the traveller into the Dropping state with a drop animation. After
 * DROP_ANIM_DURATION_SEC it sends the player traveller back to the node where its move started.
 * The delay comes from a tween on the view's root object when one exists, otherwise from a
 * TimerManager action. Either way, DOTweenComplete then resets the traveller to Idle and runs the
 * battle check event.
 */
using DG.Tweening;
using UnityEngine;

namespace Game.Wonderland
{
    public class DropTrapAttachment : TrapAttachment
    {
        public const float DROP_ANIM_DURATION_SEC = 1.5f;

        public DropTrapAttachment(Graph.IGraphManager p_graph_manager, int p_attachment_type) : base(p_graph_manager, p_attachment_type)
        {
            OnStoppedPriority = 2;
        }

        protected override Graph.AttachmentView CreateAttachmentView()
        {
            return new DropTrapAttachmentView(this);
        }

        #region IAttachment

        public override bool WillInterruptOnStopped
        {
            get
            {
                return true;
            }
        }

        public override bool OnAttachmentStopped(Graph.IAttachment p_src_attachment, Graph.INode p_node)
        {
            AudioManager.Instance.PlayAudio(AudioManager.AudioType.eCommon, "wondersound04", AudioManager.AudioSpaceType.e2D, AudioManager.AudioCreateType.eNew);
            return base.OnAttachmentStopped(p_src_attachment, p_node);
        }

        public override bool OnTravellerStopped(Graph.ITraveller p_traveller, Graph.INode p_key_dot)
        {
            LogHelper.Log("DropTrapAttachment.OnTravellerStopped: " + p_traveller.GetDescription() + " ==> " + GetDescription());

            WonderlandManager.TurnState = TurnState.TravellerMoveEvent;

            AudioManager.Instance.PlayAudio(AudioManager.AudioType.eCommon, "wondersound04", AudioManager.AudioSpaceType.e2D, AudioManager.AudioCreateType.eNew);

            OnTriggerTrap();

            (AttachmentView as DropTrapAttachmentView).ShowFx();

            p_traveller.TravellerState = Graph.TravellerState.Dropping;
            p_traveller.PlayAnimation("c_h_pve_wanglu_drop", WrapMode.Once);

            NeedleTrapAttachment.UpdateTrapHP();

            if (null != AttachmentView.AttachmentRootGo)
            {
                AttachmentView.AttachmentRootGo.transform.DOKill();
                // Tweens the root to its own current position, so nothing moves; the tween only
                // serves as a DROP_ANIM_DURATION_SEC delay whose OnComplete calls DOTweenComplete.
                // DOKill first stops any tween still running on that transform.
                DG.Tweening.Tweener tweener = AttachmentView.AttachmentRootGo.transform.DOLocalMove(AttachmentView.AttachmentRootGo.transform.localPosition, DROP_ANIM_DURATION_SEC);
                tweener.SetEase(DG.Tweening.Ease.Linear);
                tweener.OnComplete(DOTweenComplete);
            }
            else
            {
                Singleton<TimerManager>.instance.AddTimerAction(DROP_ANIM_DURATION_SEC, (p_obj) => DOTweenComplete());
            }

            return false;
        }

        protected void DOTweenComplete()
        {
            // Moves the player traveller, not necessarily the traveller passed to
            // OnTravellerStopped, back to StartMovingNode, the node where its current move began.
            int start_node_id = GraphManager.PlayerTraveller.TravellerNavigator.StartMovingNode.NodeId;
            LogHelper.Log("DropTrap FlashTo: " + start_node_id);
            GraphManager.PlayerTraveller.FlashTo(start_node_id);
            WonderlandManager.WonderlandTraveller.TravellerState = Graph.TravellerState.Idle;

            Game.Wonderland.Event.TravellerCheckBattleEvent.Execute(WonderlandManager);
        }

        #endregion IAttachment

        #region Implement_IWonderlandAttachment

        public override string GetDescription()
        {
            return "DropTrapAttachment ==> " + base.GetDescription();
        }

        #endregion Implement_IWonderlandAttachment
    }
}
