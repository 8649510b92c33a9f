using System;
using Xunit;

public class BranchTaskTests
{
    private const string Box = "UIRoot/ui_common_box(Clone)/b_button_Grid/b_t_sure_item/b_item";
    private const string CharmBubble = "Attachmentview ==> Attachment TemplateName:Jade charm id:102( Template:2) at 1002/s_tb_duihua(Clone)";
    private const string Quest = "UIRoot/ui_main_menu(Clone)/b_right/b_sv/b_ScrollView1/b_branch_Grid/b_t_branch_task(Clone)";
    // A new player's first guide: open the menu, close it again.
    private const string Guide = "click UIRoot/ui_main_menu(Clone)/b_menu\nwait 1\nclick UIRoot/ui_main_menu(Clone)/b_menuback\nwait 1\n";

    // The branch task job: in the first chapter Old Mo offers side quest 1002; once it is accepted
    // its behaviour tree starts the obtain-goods sub-task, which waits for the charm, and the quest's
    // progress shows in the main menu's list and its detail panel; picking the charm up finishes the
    // sub-task, and the tree finishes the quest with its reward.
    [Fact]
    public void AcceptedBranchTaskRunsItsSubTaskAndFinishes()
    {
        GameProcess game = GameProcess.Run(GameProcess.NewFolder(),
            "wait 8\n" +
            "type UIRoot/ui_create_role(Clone)/b_InputField Hero\n" +
            "click UIRoot/ui_create_role(Clone)/b_btn_create\n" +
            "wait 10\n" +
            Guide +
            "click s_map_mainmenu(Clone)/s_wujian_lilian\n" +
            "wait 5\n" +
            "screen\n" +
            "click " + Box + "\n" +
            "wait 0.5\n" +
            "click UIRoot/ui_main_menu(Clone)/b_brightImage\n" +
            "click " + Quest + "\n" +
            "wait 0.5\n" +
            "screen\n" +
            "click UIRoot/ui_news_reward(Clone)/b_closeBtn\n" +
            "click " + CharmBubble + "\n" +
            "wait 1\n" +
            "click " + Quest + "\n" +
            "wait 0.5\n" +
            "screen\n" +
            "quit\n");
        string[] screens = game.Output.Split("UIRoot" + Environment.NewLine);
        Assert.Equal(4, screens.Length);
        Assert.Contains("b_text \"Old Mo lost his jade charm on the road. Will you look for it?\"", screens[1]);
        Assert.Contains("b_text_temp \"Side quest accepted.\"", screens[2]);
        Assert.Contains("b_title \"The Lost Charm\"", screens[2]);
        Assert.Contains("b_desc \"Find the charm 0/1\"", screens[2]);
        Assert.Contains("e_target \"0/1\"", screens[2].Split("ui_news_reward(Clone)")[1]);
        Assert.DoesNotContain("Side quest reward", screens[2]);
        Assert.Contains("b_desc \"Find the charm 1/1\"", screens[3]);
        Assert.Contains("b_title \"Side quest reward\"", screens[3]);
        Assert.Contains("b_nameTxt \"Copper bell\"", screens[3]);
        string detail = screens[3].Split("ui_news_reward(Clone)")[1];
        Assert.Contains("e_target \"1/1\"", detail);
        Assert.Contains("b_completeIcon", detail.Split("b_t_newsItem" + Environment.NewLine)[1]);
        Assert.DoesNotContain("Exception:", game.Log);
    }

    // Finishing saves the quest (the local database and c2s_update_story_list): at the next login
    // the list still shows it done, and Old Mo does not offer it again.
    [Fact]
    public void FinishedBranchTaskComesBackAtTheNextLogin()
    {
        string folder = GameProcess.NewFolder();
        using (GameProcess first = GameProcess.NewRole(folder))
        {
            foreach (string command in Guide.Split('\n', StringSplitOptions.RemoveEmptyEntries))
            {
                first.Send(command);
            }
            first.Send("click s_map_mainmenu(Clone)/s_wujian_lilian");
            Assert.NotEqual(-1f, first.WaitFor("Will you look for it?", 8f));
            first.Send("click " + Box);
            first.Send("wait 0.5");
            first.Send("click " + CharmBubble);
            Assert.NotEqual(-1f, first.WaitFor("Side quest reward", 3f));
            first.Quit();
        }
        using (GameProcess second = GameProcess.Start(folder))
        {
            Assert.NotEqual(-1f, second.WaitFor("b_name \"Hero\"", 15f));
            second.Send("wait 2");
            second.Send("click s_map_mainmenu(Clone)/s_wujian_lilian");
            Assert.NotEqual(-1f, second.WaitFor("b_sceneName \"Misty Vale\"", 8f));
            second.Send("wait 1");
            second.Send("click UIRoot/ui_main_menu(Clone)/b_right/b_branch_task");
            Assert.NotEqual(-1f, second.WaitFor("b_desc \"Find the charm 1/1\"", 3f));
            Assert.DoesNotContain("ui_common_box(Clone)", second.Screen);
            second.Quit();
            Assert.DoesNotContain("Exception:", second.Log);
        }
    }
}
