/*
 * Needle trap on a map node. A traveller stopping on it triggers the trap, shows the hurt effect
 * and clip, and takes 10% of max HP from the current actor and every listed partner. Triggering
 * sets TrapTriggered, so TrapAttachment shows the model and from then on kills monsters that stop
 * here. The static UpdateTrapHP calls OnWonderlandFail when OnCheckRoleAllDead reports everyone
 * dead, and always notifies the UI.
 */
using Game.Graph;
using Game.PVE;
using UnityEngine;

namespace Game.Wonderland
{
    /// <summary>
    /// 针刺陷阱
    /// </summary>
    public class NeedleTrapAttachment : TrapAttachment
    {
        public NeedleTrapAttachment(IGraphManager p_graph_manager, int p_attachment_type)
            : base(p_graph_manager, p_attachment_type)
        {
            this.OnStoppedPriority = 1;
        }

        protected override AttachmentView CreateAttachmentView()
        {
            return new NeedleTrapAttachmentView(this);
        }

        public override bool WillInterruptOnStopped
        {
            get
            {
                return false;
            }
        }

        public override bool OnAttachmentStopped(IAttachment p_src_attachment, INode p_node)
        {
            //陷阱的声音可以叠加
            AudioManager.Instance.PlayAudio(AudioManager.AudioType.eCommon, "wondersound03", AudioManager.AudioSpaceType.e2D, AudioManager.AudioCreateType.eNew);

            // The sound plays whether or not the trap has fired; the base class decides whether
            // the monster dies and the chain stops.
            return base.OnAttachmentStopped(p_src_attachment, p_node);
        }

        public override bool OnTravellerStopped(ITraveller p_traveller, INode p_key_dot)
        {
            LogHelper.Log("NeedleTrapAttachment.OnTravellerStopped: " + p_traveller.GetDescription() + " ==> " + this.GetDescription());

            // Sets TrapTriggered and refreshes the appearance, which makes the trap's model
            // visible from now on.
            this.OnTriggerTrap();

            (this.AttachmentView as NeedleTrapAttachmentView).ShowFx();

            //帧动画写死
            p_traveller.PlayAnimation("c_h_pve_wanglu_hurt", WrapMode.Once);

            UpdateTrapHP();

            AudioManager.Instance.PlayAudio(AudioManager.AudioType.eCommon, "wondersound03", AudioManager.AudioSpaceType.e2D, AudioManager.AudioCreateType.eNew);

            return true;
        }

        public static void UpdateTrapHP()
        {
            float t_percent = 0.1f;
            var t_role_info = PlayerProxy.Instance.GetActorInfo(PlayerProxy.Instance.PlayerInfo.CurActorId);

            // Damage is 10% of max hp, not of current hp: with hp 1000 and curHp 600 the actor
            // drops to 500.
            double delta = t_role_info.hp * t_percent;
            double t_hp = t_role_info.curHp - delta;
            LogHelper.Log("Trap HP.Change: " + t_role_info.curHp + " ==> " + t_hp);
            t_role_info.curHp = t_hp;

            // Partners come from WonderlandManager's static id list; each loses 10% of its own max
            // hp.
            for (int i = 0; i < WonderlandManager.m_partner_id_list.Count; i++)
            {
                long t_partner_id = WonderlandManager.m_partner_id_list[i];
                var t_partner_info = PlayerProxy.Instance.GetPartnerInfo(t_partner_id);
                
                t_partner_info.curHp -= t_partner_info.hp * t_percent;
            }

            // The death check runs after all HP changes, so it sees their combined result.
            if ( WonderlandManager.Instance.OnCheckRoleAllDead() )
            {
                WonderlandManager.Instance.OnWonderlandFail();
            }

            GlobalFunction.SendNotification(ENotificationIDs.ui_wonderland_role_state_update, null);
        }

        public override string GetDescription()
        {
            return "NeedleTrapAttachment ==> " + base.GetDescription();
        }
    }
}
