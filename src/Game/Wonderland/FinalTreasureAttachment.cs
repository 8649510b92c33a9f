/*
 * Final treasure of a wonderland chapter, handled in steps. Stopping on it shows a bubble, and
 * clicking the bubble plays story 1000010. The end of the story sends c2s_wonderland_pass with
 * this attachment, and ExecuteFinalTreasureGained then clears the treasure and arms the reward
 * panel. Closing that panel returns to PVE and the main menu.
 */
using Game.Graph;
using G = Game.Graph;

namespace Game.Wonderland
{
    public class FinalTreasureAttachment : WonderlandAttachment
    {
        public FinalTreasureAttachment(
            G.IGraphManager p_graph_manager, int p_attachment_type)
            : base(p_graph_manager, p_attachment_type)
        {
            OnStoppedPriority = 5;
        }

        public override bool WillInterruptOnStopped { get { return false; } }

        public override bool OnTravellerStopped(ITraveller p_traveller, INode p_key_dot)
        {
            LogHelper.Log("FinalTreasureAttachment.OnTravellerStopped: "
                + p_traveller.GetDescription()
                + " ==> "
                + GetDescription());

            ShowInteractionBubble_Callback("s_tb_duihua",TreasureBoxBubbleClicked);
            return true;
        }

        public void TreasureBoxBubbleClicked()
        {
            LogHelper.Log("FinalTreasureBubbleClicked()");

            Proxy<GameStoryProxy>.Instance.StartStory(1000010, FinalTreasureStoryFinish);

        }

        protected void FinalTreasureStoryFinish()
        {
            Proxy<WonderlandProxy>.Instance.c2s_wonderland_pass(this);
        }

        public void ExecuteFinalTreasureGained()
        {
            HideInteractionBubble();
            // Set before the attachment is deleted, so closing the reward panel leads to
            // OnRewardUIClosed; it replaces any callback already stored there.
            ui_reward._call_back = OnRewardUIClosed;
            WonderlandManager.Instance.DeleteAttachment(this);
            GlobalFunction.SendNotification(ENotificationIDs.ui_wonderland_update);
        }

        public void OnRewardUIClosed()
        {
            LogHelper.Log("FinalTreasureAttachment.OnRewardUIClosed()");

            // PVE is entered before the wonderland panel closes and the main menu opens with ePVE.
            PVE.PVEManager.EnterPVE();

            GlobalFunction.ClosePanel("ui_wonder_main");
            ui_main_menu.OpenPanel(null, ui_main_menu.UIType.ePVE);
        }

        public override string GetDescription()
        {
            return "FinalTreasureAttachment ==> " + base.GetDescription();
        }
    }
}
