/*
 * Chapter exit: when the traveller stops on it, it shows a dialogue bubble, and clicking the
 * bubble closes the wonderland main panel and enters PVE.
 */
using Game.Graph;
using G = Game.Graph;
using Game.PVE;

namespace Game.Wonderland
{
    public class ExitAttachment : ChapterObject
    {
        public ExitAttachment(
            G.IGraphManager p_graph_manager, int p_attachment_type)
            : base(p_graph_manager, p_attachment_type)
        {
            OnStoppedPriority = 99;
        }

        public override bool WillInterruptOnStopped { get { return true; } }

        public override bool OnTravellerStopped(ITraveller p_traveller, INode p_key_dot)
        {
            LogHelper.Log("ExitAttachment.OnTravellerStopped: "
                + p_traveller.GetDescription()
                + " ==> "
                + GetDescription());

            ShowInteractionBubble_Callback("s_tb_duihua", BubbleClicked);

            // Unlike the key and final-treasure handlers this returns false, and leaving happens
            // only when the bubble is clicked, not on arrival.
            return false;
        }

        public void BubbleClicked()
        {
            GlobalFunction.ClosePanel("ui_wonder_main");
            Game.PVE.PVEManager.EnterPVE();
        }

        public override string GetDescription()
        {
            return "ExitAttachment ==> " + base.GetDescription();
        }
    }
}
