/*
 * A portal attachment that shows an interaction bubble when a traveller stops on its node and does
 * not interrupt the stop. Clicking the bubble plays the portal start effect and a sound, then
 * sends the player traveller to the node in the same chapter whose inner id is InstanceParam.
 */
using Game.Graph;

namespace Game.Wonderland
{
    public class PortalAttachment : WonderlandAttachment
    {
        public PortalAttachment(IGraphManager p_graph_manager, int p_attachment_type)
            : base(p_graph_manager, p_attachment_type)
        {
            OnStoppedPriority = 6;
        }

        protected override AttachmentView CreateAttachmentView()
        {
            return new PortalAttachmentView(this);
        }

        public override bool WillInterruptOnStopped
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true, unlike the jump and shift attachments; the portal itself only opens the
        /// bubble.
        /// </summary>
        public override bool OnTravellerStopped(ITraveller p_traveller, INode p_key_dot)
        {
            LogHelper.Log("PortalAttachment.OnTravellerStopped: " + p_traveller.GetDescription() + " ==> " + this.GetDescription());
            ShowInteractionBubble_Callback("s_tb_duihua", PortalBubbleClicked);


            return true;
        }

        public void PortalBubbleClicked()
        {
            // Built the same way as JumpAttachment's target: the owner node's chapter id combined
            // with InstanceParam.
            int t_dst_node_id = PVE.PVEManager.ComposeId(PVE.PVEManager.DecomposeChapterId(OwnerNode.NodeId), InstanceParam);

            // The cast relies on the view coming from CreateAttachmentView above.
            if (AttachmentView != null)
            {
                ((PortalAttachmentView)AttachmentView).ShowPortalStartFx();
            }

            // Playaudio
            AudioManager.Instance.PlayAudio(AudioManager.AudioType.eCommon, "wondersound05", AudioManager.AudioSpaceType.e2D, AudioManager.AudioCreateType.eNew);
            // Always moves the player traveller, whichever traveller stopped here.
            GraphManager.PlayerTraveller.PortalTo(t_dst_node_id);

        }

        public override string GetDescription()
        {
            return "PortalAttachment ==> " + base.GetDescription();
        }
    }
}
