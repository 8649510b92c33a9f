using System;
using Xunit;

public class BranchTaskTests
{
    private const string Box = "UIRoot/ui_common_box(Clone)/b_button_Grid/b_t_sure_item/b_item";
    private const string CharmBubble = "Attachmentview ==> Attachment TemplateName:Jade charm id:102( Template:2) at 1002/s_tb_duihua(Clone)";

    // The branch task job: in the first chapter Old Mo offers side quest 1002; once it is accepted
    // its behaviour tree starts the obtain-goods sub-task, which waits for the charm; picking the
    // charm up finishes the sub-task, and the tree finishes the quest with its reward.
    [Fact]
    public void AcceptedBranchTaskRunsItsSubTaskAndFinishes()
    {
        GameProcess game = GameProcess.Run(GameProcess.NewFolder(),
            "wait 8\n" +
            "type UIRoot/ui_create_role(Clone)/b_InputField Hero\n" +
            "click UIRoot/ui_create_role(Clone)/b_btn_create\n" +
            "wait 10\n" +
            "click s_map_mainmenu(Clone)/s_wujian_lilian\n" +
            // The opening story of a new player's first entry (while trigger 1 is the main one): taps end it.
            "wait 3\ntap\nwait 1\ntap\nwait 1\ntap\n" +
            "wait 5\n" +
            "screen\n" +
            "click " + Box + "\n" +
            "wait 0.5\n" +
            "click UIRoot/ui_main_menu(Clone)/b_brightImage\n" +
            "screen\n" +
            "click " + CharmBubble + "\n" +
            "wait 1\n" +
            "screen\n" +
            "quit\n");
        string[] screens = game.Output.Split("UIRoot" + Environment.NewLine);
        Assert.Equal(4, screens.Length);
        Assert.Contains("b_text \"Old Mo lost his jade charm on the road. Will you look for it?\"", screens[1]);
        Assert.Contains("b_text_temp \"Side quest accepted.\"", screens[2]);
        Assert.Contains("b_title \"The Lost Charm\"", screens[2]);
        Assert.Contains("b_desc \"Find the charm 0/1\"", screens[2]);
        Assert.DoesNotContain("Side quest reward", screens[2]);
        Assert.Contains("b_desc \"Find the charm 1/1\"", screens[3]);
        Assert.Contains("b_title \"Side quest reward\"", screens[3]);
        Assert.Contains("b_nameTxt \"Copper bell\"", screens[3]);
    }
}
