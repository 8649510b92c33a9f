using System;
using Xunit;

public class BranchTaskTests
{
    private const string Box = "UIRoot/ui_common_box(Clone)/b_button_Grid/b_t_sure_item/b_item";
    private const string CharmBubble = "Attachmentview ==> Attachment TemplateName:Jade charm id:102( Template:2) at 1002/s_tb_duihua(Clone)";
    private const string Quest = "UIRoot/ui_main_menu(Clone)/b_right/b_sv/b_ScrollView1/b_branch_Grid/b_t_branch_task(Clone)";

    // The branch task job: in the first chapter Old Mo offers side quest 1002; once it is accepted
    // its behaviour tree starts the obtain-goods sub-task, which waits for the charm, and the quest's
    // progress shows in the main menu's list and its detail panel; picking the charm up finishes the
    // sub-task, and the tree finishes the quest with its reward.
    [Fact]
    public void AcceptedBranchTaskRunsItsSubTaskAndFinishes()
    {
        using (GameProcess game = GameProcess.NewRole(GameProcess.NewFolder()))
        {
            EnterMapAsNewPlayer(game);
            game.Send("click " + Box);
            game.Send("wait 0.5");
            game.Send("click UIRoot/ui_main_menu(Clone)/b_brightImage");
            game.Send("click " + Quest);
            Assert.NotEqual(-1f, game.WaitFor("ui_news_reward(Clone)", 2f));
            Assert.Contains("b_text_temp \"Side quest accepted.\"", game.Screen);
            Assert.Contains("b_title \"The Lost Charm\"", game.Screen);
            Assert.Contains("b_desc \"Find the charm 0/1\"", game.Screen);
            Assert.Contains("e_target \"0/1\"", game.Screen.Split("ui_news_reward(Clone)")[1]);
            Assert.DoesNotContain("Side quest reward", game.Screen);

            game.Send("click UIRoot/ui_news_reward(Clone)/b_closeBtn");
            game.Send("click " + CharmBubble);
            Assert.NotEqual(-1f, game.WaitFor("b_title \"Side quest reward\"", 2f));
            Assert.Contains("b_desc \"Find the charm 1/1\"", game.Screen);
            Assert.Contains("b_nameTxt \"Copper bell\"", game.Screen);
            game.Send("click " + Quest);
            Assert.NotEqual(-1f, game.WaitFor("ui_news_reward(Clone)", 2f));
            string detail = game.Screen.Split("ui_news_reward(Clone)")[1];
            Assert.Contains("e_target \"1/1\"", detail);
            Assert.Contains("b_completeIcon", detail.Split("b_t_newsItem" + Environment.NewLine)[1]);
            game.Quit();
            Assert.DoesNotContain("Exception:", game.Log);
        }
    }

    // Finishing saves the quest (the local database and c2s_update_story_list): at the next login
    // the list still shows it done, and Old Mo does not offer it again.
    [Fact]
    public void FinishedBranchTaskComesBackAtTheNextLogin()
    {
        string folder = GameProcess.NewFolder();
        using (GameProcess first = GameProcess.NewRole(folder))
        {
            EnterMapAsNewPlayer(first);
            first.Send("click " + Box);
            first.Send("wait 0.5");
            first.Send("click " + CharmBubble);
            Assert.NotEqual(-1f, first.WaitFor("Side quest reward", 3f));
            first.Quit();
        }
        using (GameProcess second = GameProcess.Start(folder))
        {
            Assert.NotEqual(-1f, second.WaitFor("b_name \"Hero\"", 15f));
            // A click while the main scene still loads is dropped: the player clicks again.
            for (int i = 0; i < 10 && !second.Screen.Contains("b_sceneName \"Misty Vale\""); i++)
            {
                second.Send("click s_map_mainmenu(Clone)/s_wujian_lilian");
                second.WaitFor("b_sceneName \"Misty Vale\"", 3f);
            }
            second.Send("wait 1");
            second.Send("click UIRoot/ui_main_menu(Clone)/b_right/b_branch_task");
            Assert.NotEqual(-1f, second.WaitFor("b_desc \"Find the charm 1/1\"", 3f));
            Assert.DoesNotContain("ui_common_box(Clone)", second.Screen);
            second.Quit();
            Assert.DoesNotContain("Exception:", second.Log);
        }
    }

    // Saved progress is read back by sub-task: a first sub-task with no progress yet keeps its
    // place, so the second one's count stays with the second.
    [Fact]
    public void SavedProgressStaysWithItsSubTask()
    {
        Assert.True(ReconnectTests.s_Game.Value);
        BranchTaskStuct.BranchTaskMain task = new BranchTaskStuct.BranchTaskMain(1002);
        task._sub_list.Add(new BranchTaskStuct.BranchSubTaskInfo(101));
        task.SetSubTaskProgress(";1;");
        Assert.Empty(task._sub_list[0]._target);
        Assert.Equal(new[] { 1 }, task._sub_list[1]._target);
        Assert.Equal(";1;", task.GetSubTaskProgress());
    }

    // A new player's way into the map: the first guide (open the menu, close it), the main scene's
    // trial building, the opening story tapped through, until Old Mo's offer shows.
    internal static void EnterMapAsNewPlayer(GameProcess game)
    {
        game.Send("click UIRoot/ui_main_menu(Clone)/b_menu");
        game.Send("click UIRoot/ui_main_menu(Clone)/b_menuback");
        game.Send("wait 1");
        game.Send("click s_map_mainmenu(Clone)/s_wujian_lilian");
        for (int i = 0; i < 40 && game.WaitFor("ui_common_box(Clone)", 0f) == -1f; i++)
        {
            game.Send(game.Screen.Contains("ui_story(Clone)") ? "tap" : "wait 0.5");
        }
        Assert.Contains("b_text \"Old Mo lost his jade charm on the road. Will you look for it?\"", game.Screen);
        // The map's own start (its loading curtain, a node's trigger) holds input a moment longer.
        game.Send("wait 1");
    }
}
