using System;
using System.IO;
using NetProtocal;
using UnityEngine.StandIn;
using Xunit;

// The daily tasks with their activity chests, the main-quest progress with its secret chapters, and
// the achievements.
public class TaskTests
{
    private const string Menu = "UIRoot/ui_main_menu(Clone)";
    private const string Day = "UIRoot/ui_task_day(Clone)";
    private const string Chapters = "UIRoot/ui_progress(Clone)/b_scroll_view/b_awardGrid";
    private const string Goals = "UIRoot/ui_achievement(Clone)/b_right/b_chengjiu/b_right_scroll_view/b_chengjiu_grid";

    // Opens the main menu's list and clicks the item whose icon is sprite.
    private static void OpenMenuItem(GameProcess game, string sprite)
    {
        game.Send("click " + Menu + "/b_menu");
        string[] lines = game.Send("screen").Split(Environment.NewLine);
        int item = 0;
        foreach (string line in lines)
        {
            item += line.Contains("b_t_menu_item(Clone)") ? 1 : 0;
            if (line.Contains("<" + sprite + ">"))
            {
                game.Send("click " + Menu + "/b_menu_Grid/b_t_menu_item(Clone)[" + item + "]/b_item_bt");
                return;
            }
        }
        Assert.Fail("no menu item " + sprite);
    }

    // The daily job: a finished task's reward is taken (its points lift the bar to the second chest),
    // then that chest is opened and shows its reward; an unfinished task can't be taken, and one
    // with a jump goes to its panel.
    [Fact]
    public void DailyTaskRewardLiftsThePointsAndTheReachedChestOpens()
    {
        using (GameProcess game = GameProcess.NewRole(GameProcess.NewFolder()))
        {
            OpenMenuItem(game, "ui_mainmenu_button_richang");
            Assert.NotEqual(-1f, game.WaitFor("Greet the village elder(1/1)", 5f));
            Assert.Contains("b_total_vitality \"20\"", game.Screen);
            Assert.Contains("refused", game.Send("click " + Day + "/b_grid/b_t_task[2]/b_taskbutton"));

            game.Send("click " + Day + "/b_grid/b_t_task[1]/b_taskbutton");
            Assert.NotEqual(-1f, game.WaitFor("Task reward claimed.", 3f));
            Assert.Contains("b_total_vitality \"40\"", game.Screen);
            game.Send("click UIRoot/ui_reward(Clone)/b_sure");
            game.Send("wait 1");
            game.Send("click " + Day + "/b_reward_zone/b_t_icon(Clone)[2]/b_image");
            Assert.NotEqual(-1f, game.WaitFor("Activity reward claimed.", 3f));
            Assert.Contains("<item/box_open_2>", game.Screen);
            Assert.Contains("b_title \"Activity chest II\"", game.Screen);
            Assert.Contains("b_nameTxt \"Spirit Stone Pouch\"", game.Screen);
            Assert.Contains("b_confirmTxt \"Go\"", game.Screen.Split("b_t_task")[2]);
            game.Send("click " + Day + "/b_grid/b_t_task[2]/b_taskbutton");
            Assert.NotEqual(-1f, game.WaitFor("ui_sign_in(Clone)", 3f));
            game.Quit();
            Assert.DoesNotContain("Exception:", game.Log);
        }
    }

    // The progress job: a new player's guide opens the PVE layout's task button; entering the map
    // (the trigger of the node the traveller stands on) completes the first main task, so chapter
    // 1's secret is finished and its reward is taken, marked and credited (spirit stones 50 to 70);
    // chapter 2's is still locked.
    [Fact]
    public void FinishedChaptersSecretRewardIsTakenInTheProgressPanel()
    {
        using (GameProcess game = GameProcess.NewRole(GameProcess.NewFolder()))
        {
            BranchTaskTests.EnterMapAsNewPlayer(game);
            game.Send("click UIRoot/ui_common_box(Clone)/b_button_Grid/b_t_sure_item/b_item");
            game.Send("wait 0.5");
            game.Send("click " + Menu + "/b_task");
            Assert.NotEqual(-1f, game.WaitFor("ui_progress(Clone)", 3f));
            string[] chapters = game.Screen.Split("b_t_newsItem00");
            Assert.Contains("b_wancehngshu \"1/1\"", chapters[1]);
            Assert.Contains("b_GetRewardBtn [button]", chapters[1]);
            Assert.Contains("b_wancehngshu \"0/2\"", chapters[2]);
            Assert.DoesNotContain("b_GetRewardBtn [button]", chapters[2]);
            Assert.Contains("nothing", game.Send("click " + Chapters + "/b_t_newsItem001/b_GetRewardBtn"));

            game.Send("click " + Chapters + "/b_t_newsItem000/b_GetRewardBtn");
            Assert.NotEqual(-1f, game.WaitFor("Story reward claimed.", 3f));
            Assert.NotEqual(-1f, game.WaitFor("b_text \"70\"", 3f));
            chapters = game.Screen.Split("b_t_newsItem00");
            Assert.Contains("e_text \"Claimed\"", chapters[1]);
            Assert.Contains("b_completeIcon", chapters[1]);
            game.Quit();
            Assert.DoesNotContain("Exception:", game.Log);
        }
    }

    // The achievement job: a reached achievement's reward is taken and marked; the update the server
    // pushes then moves the second chapter's progress and red point; an unreached one can't be taken;
    // the sets tab lists the sets; the codex tab shows its chosen quality filter alone as chosen.
    [Fact]
    public void AchievementRewardIsTakenAndThePushedUpdateMovesTheProgress()
    {
        using (GameProcess game = GameProcess.NewRole(GameProcess.NewFolder()))
        {
            OpenMenuItem(game, "ui_mainmenu_button_chengjiu");
            Assert.NotEqual(-1f, game.WaitFor("b_chengjiu_des \"Win a battle (done)\"", 5f));
            Assert.Contains("b_leftgrid_plan \"0/2\"", game.Screen);
            Assert.Contains("refused", game.Send("click " + Goals + "/b_t_chengjiu001/b_lingqu"));

            game.Send("click " + Goals + "/b_t_chengjiu000/b_lingqu");
            Assert.NotEqual(-1f, game.WaitFor("Achievement reward claimed.", 3f));
            Assert.NotEqual(-1f, game.WaitFor("b_leftgrid_plan \"1/2\"", 3f));
            string[] chapters = game.Screen.Split("b_t_left001");
            Assert.Contains("b_red_point", chapters[1].Split("b_right")[0]);
            Assert.DoesNotContain("b_red_point", chapters[0].Split("b_t_left000")[1]);
            Assert.Contains("b_yilingqu", game.Screen.Split("Novice Traveller")[1].Split("b_t_chengjiu")[0]);
            // The sets tab: Achieve's chapter-0 sets, the first one open with its partners.
            game.Send("click UIRoot/ui_achievement(Clone)/b_right_Grid/b_t_right_btn(Clone)[2]");
            Assert.NotEqual(-1f, game.WaitFor("hb_icon <headicon/partner_sela.png>", 2f));
            Assert.Contains("b_right_title \"River Friends\"", game.Screen);
            Assert.Contains("b_leftgrid_text \"Hammer and Staff\"", game.Screen);
            // The codex tab: only the chosen quality filter shows its chosen look.
            game.Send("click UIRoot/ui_achievement(Clone)/b_right_Grid/b_t_right_btn(Clone)[3]");
            game.Send("click UIRoot/ui_achievement(Clone)/b_tujian/b_shaixuan_grid/b_t_sx(Clone)[3]");
            Assert.NotEqual(-1f, game.WaitFor("b_sxchoosetext \"Fine\"", 2f));
            Assert.Contains("b_sxtext \"All\"", game.Screen);
            Assert.DoesNotContain("b_sxchoosetext \"All\"", game.Screen);
            game.Quit();
            Assert.DoesNotContain("Exception:", game.Log);
        }
    }

    // The chests' thresholds: a chest below the points only shows what it holds; one exactly at
    // them is opened and then shows as opened.
    [Fact]
    public void ChestBelowItsPointsIsOnlyShownAndOneAtThemOpens()
    {
        using (GameProcess game = GameProcess.NewRole(GameProcess.NewFolder()))
        {
            OpenMenuItem(game, "ui_mainmenu_button_richang");
            Assert.NotEqual(-1f, game.WaitFor("b_total_vitality \"20\"", 5f));
            string[] chests = game.Screen.Split("b_t_icon(Clone)");
            Assert.Contains("b_special", chests[1]);
            Assert.DoesNotContain("b_special", chests[2]);

            game.Send("click " + Day + "/b_reward_zone/b_t_icon(Clone)[2]/b_image");
            Assert.NotEqual(-1f, game.WaitFor("b_nameTxt \"Spirit Stone Pouch\"", 3f));
            Assert.Contains("b_ui_task_day_title_image", game.Screen);
            Assert.DoesNotContain("Activity reward claimed.", game.Screen);

            game.Send("click " + Day + "/b_reward_zone/b_t_icon(Clone)[1]/b_image");
            Assert.NotEqual(-1f, game.WaitFor("Activity reward claimed.", 3f));
            Assert.Contains("<item/box_open_1>", game.Screen);
            chests = game.Screen.Split("b_t_icon(Clone)");
            Assert.DoesNotContain("b_special", chests[1]);
            Assert.Contains("b_image_wan", chests[1]);
            game.Quit();
            Assert.DoesNotContain("Exception:", game.Log);
        }
    }

    // The main quest's states (MainTaskThread) and the secret chapter they open: task 1 is done once
    // a trigger completes (its condition is met at once), task 2 is taken and waits for level 60;
    // only then does chapter 1's secret count as finished and its reward as waiting; a server task
    // behind the current one moves nothing back.
    [Fact]
    public void MainTaskCompletesOnATriggerAndOpensItsChaptersSecret()
    {
        InitGame();
        try
        {
            TaskProxy tasks = Proxy<TaskProxy>.Instance;
            Receive(new s2c_load_pve_task { main_task = new p_task { task_id = 1, task_state = e_task_state.not_completed } });
            Receive(new s2c_get_task_secret_reward { secret_reward_list = { new p_task_secret_reward { id = 1, state = e_task_reward_state.finish_not_reward } } });
            p_task first = new p_task { task_id = 1, task_state = e_task_state.completed };
            Assert.False(tasks.IsTaskStateFinished(first));
            Assert.False(Proxy<TaskNewsProxy>.Instance.HasReward);

            tasks.CheckTask(0, TaskConditionType.trigger, 0);
            Assert.Equal((2, e_task_state.not_completed), (tasks.GetMainTaskInfo().task_id, tasks.GetMainTaskInfo().task_state));
            Assert.True(tasks.IsTaskStateFinished(first));
            Assert.False(tasks.IsTaskStateFinished(new p_task { task_id = 2, task_state = e_task_state.completed }));
            Assert.True(Proxy<TaskNewsProxy>.Instance.HasReward);

            tasks.CheckTask(0, TaskConditionType.trigger, 0);
            Receive(new s2c_load_pve_task { main_task = new p_task { task_id = 1, task_state = e_task_state.not_completed } });
            Assert.Equal((2, e_task_state.not_completed), (tasks.GetMainTaskInfo().task_id, tasks.GetMainTaskInfo().task_state));
            Receive(new s2c_get_task_secret_reward { secret_reward_list = { new p_task_secret_reward { id = 1, state = e_task_reward_state.reward } } });
            Assert.False(Proxy<TaskNewsProxy>.Instance.HasReward);
        }
        finally
        {
            Proxy<SqliteProxy>.Instance.CloseDB();
            Player.Reset();
        }
    }

    // A daily task's reward claimed while every reached chest is opened: its reply (here with the
    // panel already closed) marks the task claimed, so nothing is owed and the daily red dot clears.
    [Fact]
    public void LastClaimedDailyTaskClearsTheDailyRedDot()
    {
        InitGame();
        try
        {
            // The systems open as the login leaves them, the daily tasks among them.
            Proxy<SystemActiveProxy>.Instance.LoadSystemActiveData(new System.Collections.Generic.List<SystemActiveStruct.SystemActiveItem>());
            Receive(new s2c_red_tip { red_tip_list = { new p_red_tip { key = (int)RedPointEnum.e_daily_task, num = 1 } } });
            Receive(new s2c_get_daily_task_list
            {
                total_active = 40,
                reward_active_id_list = { 1, 2 },
                daily_task_list = { new p_daily_task { task_id = 70001, progress = 1, state = e_task_reward_state.finish_not_reward } },
            });
            Assert.True(Proxy<RedPointProxy>.Instance.IsRed(RedPointEnum.e_daily_task));
            Receive(new s2c_task_daily_reward { code = e_code.ok, task_id = 70001 });
            Assert.Equal(60, Proxy<TaskProxy>.Instance.ActivePoint);
            Assert.False(Proxy<RedPointProxy>.Instance.IsRed(RedPointEnum.e_daily_task));
        }
        finally
        {
            Proxy<SqliteProxy>.Instance.CloseDB();
            Player.Reset();
        }
    }

    // A server message handled as the socket hands it on.
    private static void Receive(ProtoBuf.IExtensible message)
    {
        Singleton<NetDataMgr>.instance.m_Mrgs[(serviceNo)Enum.Parse(typeof(serviceNo), message.GetType().Name)].Handle(message);
    }

    // The game's configs and proxies as the start sets them up (once for all tests), with fresh
    // proxies and database.
    private static void InitGame()
    {
        SqliteTests.NewGame(Path.Combine(Path.GetTempPath(), "tasks-" + Guid.NewGuid().ToString("N")));
    }
}
