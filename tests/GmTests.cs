using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;
using Sqlite;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The debug panel (test) of the first scene, its GM box and story box, the main menu's chat, the
// stories through PlayMaker and the guide.
public class GmTests
{
    private const string Debug = "UIRoot/Canvas/test/btn_debug";
    private const string GmInput = "UIRoot/Canvas/test/m_panel/m_gm_input";
    private const string GmButton = "UIRoot/Canvas/test/m_panel/m_gm";
    private const string StoryInput = "UIRoot/Canvas/test/m_panel/m_story_input";
    private const string StoryButton = "UIRoot/Canvas/test/m_panel/m_story";
    private const string Menu = "UIRoot/ui_main_menu(Clone)/";

    // GM -激活所有系统 from the debug panel: every system opens and is kept (SQLite and the server), so the
    // main menu lists its ten items, each with its icon.
    [Fact]
    public void GmBoxOpensEverySystemAndTheMenuListsItsTenItems()
    {
        string folder = GameProcess.NewFolder();
        using (GameProcess game = GameProcess.NewRole(folder))
        {
            game.Send("click " + Debug);
            Assert.Contains("label \"关闭调试\"", game.Send("screen"));
            game.Send("type " + GmInput + " -激活所有系统");
            game.Send("click " + GmButton);
            Assert.NotEqual(-1f, game.WaitFor("b_text_temp \"[本地执行GM命令]:-激活所有系统\"", 2f));
            Assert.Contains("label \"打开调试\"", game.Screen);
            Assert.DoesNotContain("m_panel", game.Screen);
        }
        using (GameProcess game = GameProcess.Start(folder))
        {
            Assert.NotEqual(-1f, game.WaitFor("b_name \"Hero\"", 15f));
            game.Send("click " + Menu + "b_menu");
            string screen = game.Send("screen");
            string[] icons = { "juese", "huoban", "beibao", "richang", "chengjiu", "shop", "chouka", "haoyou", "liangongfang", "settings" };
            Assert.Equal(icons, Regex.Matches(screen, @"b_item <ui_mainmenu_button_(\w+)>").Select(m => m.Groups[1].Value));
        }
    }

    // The main menu's chat: a line goes to the server as c2s_world_chat with the code's tip; an empty
    // box sends nothing.
    [Fact]
    public void ChatSendsTheLineAndAnEmptyBoxSendsNothing()
    {
        using (GameProcess game = GameProcess.NewRole(GameProcess.NewFolder()))
        {
            game.Send("click " + Menu + "b_send");
            game.Send("type " + Menu + "b_gmIpt hello all");
            game.Send("click " + Menu + "b_send");
            Assert.NotEqual(-1f, game.WaitFor("b_text_temp \"You said: hello all\"", 2f));
            Assert.Contains("b_gmIpt [input \"\"]", game.Screen);
            game.Quit();
            Assert.Single(Regex.Matches(game.Log, "no reply for c2s_world_chat"));
            Assert.Single(Regex.Matches(game.Log, "Chat sent: "));
        }
    }

    // A GM command that CGMCommand does not know goes to the server as a world chat line, with the
    // code's tip.
    [Fact]
    public void UnknownGmCommandGoesToTheServer()
    {
        using (GameProcess game = GameProcess.NewRole(GameProcess.NewFolder()))
        {
            game.Send("click " + Debug);
            game.Send("type " + GmInput + " -gold 100");
            game.Send("click " + GmButton);
            Assert.NotEqual(-1f, game.WaitFor("b_text_temp \"[向服务器发送GM命令]:-gold\"", 2f));
            game.Quit();
            Assert.Contains("no reply for c2s_world_chat", game.Log);
        }
    }

    // Story 10201 from the debug panel's story box: ui_story types each line, a tap goes on, the
    // choice sends its event, the answer's line, and the end closes ui_story and shows the main menu
    // again. An empty or unknown id starts nothing and logs the code's message.
    [Fact]
    public void StoryBoxPlaysAStoryThroughItsChoiceToTheEnd()
    {
        using (GameProcess game = GameProcess.NewRole(GameProcess.NewFolder()))
        {
            game.Send("click " + Debug);
            game.Send("click " + StoryButton);
            game.Send("type " + StoryInput + " 999");
            game.Send("click " + StoryButton);
            game.Send("click " + Debug);
            game.Send("type " + StoryInput + " 10201");
            game.Send("click " + StoryButton);
            Assert.NotEqual(-1f, game.WaitFor("b_words \"The road", 2f));
            Assert.DoesNotContain("b_words \"The road forks at the old pine.\"", game.Screen);
            Assert.NotEqual(-1f, game.WaitFor("b_words \"The road forks at the old pine.\"", 3f));
            Assert.Contains("b_name_left \"Wanglu\"", game.Screen);
            game.Send("tap");
            Assert.NotEqual(-1f, game.WaitFor("b_words \"Which way will you take?\"", 3f));
            Assert.Contains("b_name_right \"Old Mo\"", game.Screen);
            game.Send("tap");
            Assert.NotEqual(-1f, game.WaitFor("b_desc \"Walk on\"", 2f));
            Assert.Contains("b_desc \"Ask about the road\"", game.Screen);
            game.Send("click UIRoot/ui_story(Clone)/b_choose/b_choose_grid/b_t_choose_item[1]/b_item");
            Assert.NotEqual(-1f, game.WaitFor("b_words \"Then take the mountain path; the river is in flood.\"", 4f));
            Assert.DoesNotContain("b_choose_grid", game.Screen);
            game.Send("tap");
            Assert.NotEqual(-1f, game.WaitFor("b_name \"Hero\"", 2f));
            Assert.DoesNotContain("ui_story", game.Screen);
            game.Quit();
            Assert.Single(Regex.Matches(game.Log, "#### 剧情ID无效"));
            Assert.Contains("No story is set up for this id.", game.Log);
            Assert.Contains("Story ended: 10201", game.Log);
        }
    }

    // Story 10401 from the story box on the PVE map, a story with a battle inside: its line, a tap,
    // then battle 1 (the hero alone, auto at x3) while the story waits for its end; the lost battle
    // leads back to the map, where the story goes on with the lost line, and a tap ends it.
    [Fact]
    public void StoryWithABattleGoesOnByTheBattlesResult()
    {
        using (GameProcess game = GameProcess.NewRole(GameProcess.NewFolder()))
        {
            BranchTaskTests.EnterMapAsNewPlayer(game);
            game.Send("click UIRoot/ui_common_box(Clone)/b_button_Grid/b_t_sure_item[2]/b_item");
            game.Send("click " + Debug);
            game.Send("type " + StoryInput + " 10401");
            game.Send("click " + StoryButton);
            Assert.NotEqual(-1f, game.WaitFor("b_words \"Bandits! They are coming down the road!\"", 5f));
            game.Send("wait 1");
            game.Send("tap");
            Assert.NotEqual(-1f, game.WaitFor("ui_battlewait(Clone)", 20f));
            game.Send("click UIRoot/ui_battlewait(Clone)/b_right/b_speedBtn");
            game.Send("click UIRoot/ui_battlewait(Clone)/b_right/b_speedBtn");
            game.Send("click UIRoot/ui_battlewait(Clone)/b_startBtn");
            Assert.NotEqual(-1f, game.WaitFor("ui_battlemain(Clone)", 10f));
            game.Send("click UIRoot/ui_battlemain(Clone)/b_autoBtn");
            Assert.NotEqual(-1f, game.WaitFor("ui_battlelose(Clone)", 30f));
            game.Send("click UIRoot/ui_battlelose(Clone)/b_hotArea");
            Assert.NotEqual(-1f, game.WaitFor("b_words \"Fall back! We will face them another day.\"", 15f));
            game.Send("wait 1");
            game.Send("tap");
            Assert.NotEqual(-1f, game.WaitFor("b_sceneName \"Misty Vale\"", 5f));
            game.Send("wait 0.5");
            string screen = game.Send("screen");
            game.Quit();
            Assert.DoesNotContain("ui_story", screen);
            Assert.Contains("b_sceneName \"Misty Vale\"", screen);
            Assert.Contains("Story ended: 10401", game.Log);
            Assert.DoesNotContain("Exception:", game.Log);
        }
    }

    // A new player's first guide group (1) opens ui_guide over the menu button; a click elsewhere
    // leaves it there, a click on the button goes to the next step, and the finished group is saved
    // (c2s_update_guides) so that it is not shown again at the next login, on this device or another,
    // also after GM -完成所有非线性引导 has saved only the other groups. The menu's background closes
    // the menu and opens global PVP's lobby.
    [Fact]
    public void FirstGuideGroupLeadsThroughItsStepsAndIsNotShownAgain()
    {
        string folder = GameProcess.NewFolder();
        using (GameProcess game = GameProcess.NewRole(folder))
        {
            Assert.NotEqual(-1f, game.WaitFor("b_words \"Tap the menu to see what you can do.\"", 3f));
            Assert.Contains("ui_guide(Clone)", game.Screen);
            game.Send("click UIRoot/ui_guide(Clone)/b_click_any");
            game.Send("wait 0.5");
            Assert.Contains("b_words \"Tap the menu to see what you can do.\"", game.Send("screen"));
            game.Send("click " + Menu + "b_menu");
            Assert.NotEqual(-1f, game.WaitFor("b_words \"Tap here to close the menu again.\"", 2f));
            game.Send("click " + Menu + "b_menuback");
            game.Send("wait 0.5");
            Assert.DoesNotContain("ui_guide", game.Send("screen"));
            game.Send("click " + Menu + "b_menu");
            game.Send("click " + Menu + "b_menubg3");
            Assert.NotEqual(-1f, game.WaitFor("ui_pvp_entry_choose(Clone)", 3f));
            Assert.DoesNotContain("b_t_menu_item(Clone)", game.Screen);
            game.Send("click UIRoot/Canvas/test/btn_debug");
            game.Send("type UIRoot/Canvas/test/m_panel/m_gm_input -完成所有非线性引导");
            game.Send("click UIRoot/Canvas/test/m_panel/m_gm");
            game.Send("wait 1");
            game.Quit();
            Assert.DoesNotContain("Exception:", game.Log);
        }
        string other = GameProcess.NewFolder();
        System.IO.File.Copy(System.IO.Path.Combine(folder, "gameserver.json"), System.IO.Path.Combine(other, "gameserver.json"));
        foreach (string device in new[] { folder, other })
        {
            using (GameProcess game = GameProcess.Start(device))
            {
                Assert.NotEqual(-1f, game.WaitFor("b_name \"Hero\"", 15f));
                game.Send("wait 2");
                Assert.DoesNotContain("ui_guide", game.Send("screen"));
            }
        }
    }
}

// The rules the stories and the guide rest on, in the process with the game's configs and proxies
// as the start sets them up (ReconnectTests.s_Game); each test starts from cleared proxies.
public class GmRulesTests : IDisposable
{
    private readonly string m_folder = Path.Combine(Path.GetTempPath(), "gm-" + Guid.NewGuid().ToString("N"));

    public GmRulesTests()
    {
        SqliteTests.NewGame(m_folder);
        Singleton<TimerManager>.Destory();
    }

    public void Dispose()
    {
        Proxy<SqliteProxy>.Instance.CloseDB();
        Singleton<TimerManager>.Destory();
        Player.Reset();
    }

    // The end of a story that a trigger started completes that trigger (its Story completion
    // condition) and moves its thread on; the callback runs once. A story whose panel goes away
    // (OnUIDisable) ends without completing its trigger.
    [Fact]
    public void StoryEndCompletesItsTriggerAndRunsTheCallbackOnce()
    {
        Proxy<TaskProxy>.Instance.GetMainTaskInfo();
        GameStoryProxy story = Proxy<GameStoryProxy>.Instance;
        Trigger.TriggerItem main = Proxy<TriggerProxy>.Instance.GetTriggerThread(0);
        main.SetCurProgress(0);
        main.CurTrigger = StoryTrigger(3001);
        Assert.True(Proxy<TriggerProxy>.Instance.CheckTrigger(TDStruct.TriggerType.Story));
        Assert.True(main.isExecuting);
        Assert.True(story.is_story_playing);
        Assert.Equal(10201, story.GetCurStoryId());
        story.OnUIDisable();
        Assert.True(main.isExecuting);
        Assert.Equal(3001, main.CurTrigger.id);
        Assert.False(story.is_story_playing);

        main.isExecuting = false;
        Assert.True(Proxy<TriggerProxy>.Instance.CheckTrigger(TDStruct.TriggerType.Story));
        story.EndStory();
        Assert.False(main.isExecuting);
        Assert.NotEqual(3001, main.CurTrigger.id);

        int ended = 0;
        story.StartStory(10101, () => ended++);
        story.EndStory();
        story.EndStory();
        Assert.Equal(1, ended);
        Assert.Equal(0, story.GetCurStoryId());
    }

    // A tap goes on (ui_story_skip_one) only once the line's no-skip time (Story.cant_skip_time,
    // stored by ui_story when the line starts) has passed; a tap before it is kept until then.
    [Fact]
    public void TapSkipsALineOnlyAfterItsNoSkipTime()
    {
        int skips = 0;
        object observer = new object();
        Singleton<NotificationCenter>.instance.AddObserver(observer, ENotificationIDs.ui_story_skip_one, n => skips++);
        GameStoryProxy story = Proxy<GameStoryProxy>.Instance;
        story.m_talk_start_time = Time.timeSinceLevelLoad;
        story.m_talk_cant_skip_time = 1.5f;
        var click = new HutongGames.PlayMaker.Actions.Behavior.STORY.StroyPlayerClick();
        click.eventsend = new HutongGames.PlayMaker.Actions.Behavior.STORY.StroyPlayerClick.EventSend { triggerEvent = new HutongGames.PlayMaker.FsmEvent("End") };
        click.OnEnter();
        Run(click, 0.7f);
        InputFeed.Tap(Vector2.zero);
        Run(click, 0.5f);
        Assert.Equal(0, skips);
        Run(click, 0.7f);
        Assert.Equal(1, skips);
        Run(click, 0.6f);
        InputFeed.Tap(Vector2.zero);
        Run(click, 0.2f);
        Assert.Equal(2, skips);
        Singleton<NotificationCenter>.instance.RemoveObserver(observer);
    }

    // Story 10201's FSM on the story actions: it waits for ui_story (UIOpen), says each line on
    // "End", its choice goes on by the event chosen (an unknown one is ignored), and the end
    // (StoryEnd) ends the story and runs its callback.
    [Fact]
    public void StoryFsmGoesOnByItsEvents()
    {
        Assert.Equal("1020101 1020102 choose 1020103 closed", PlayStory("Ask"));
        Assert.Equal("1020101 1020102 choose 1020104 closed", PlayStory("Leave"));
    }

    // The first guide group's steps are saved as they finish (c2s_update_guides and SQLite) and are
    // loaded back: a finished group ends the linear chain. A click on another button leaves the step
    // where it is. A system whose condition is that guide group (e_guide) opens when it ends. A group
    // that GM skips has no step to run.
    [Fact]
    public void GuideStepsAreSavedAndLoadedBackAndASkippedGroupHasNoStep()
    {
        GuideProxy guide = Proxy<GuideProxy>.Instance;
        TD.Row row = new TD.Row(null, 8);
        foreach (object value in new object[] { (int)SystemType.e_friends, 4, "1", 0, "", 0, "", 0 })
        {
            row.m_Fields.Add(value is int ? new TD.Field((int)value) : new TD.Field((string)value));
        }
        SystemActiveStruct.SystemActiveItem friends = new SystemActiveStruct.SystemActiveItem((int)SystemType.e_friends, false, false);
        friends._cfg = new TDStruct.SystemActive();
        friends._cfg.Init(row);
        Proxy<SystemActiveProxy>.Instance.LoadSystemActiveData(new List<SystemActiveStruct.SystemActiveItem> { friends });
        Assert.False(Proxy<SystemActiveProxy>.Instance.IsSystemActive(SystemType.e_friends));
        guide.GMSetGuide(1);
        Assert.True(guide.Is_guiding);
        Click("b_menubg3");
        Assert.Equal(string.Empty, SavedLinear());
        Click("b_menu");
        Assert.Equal("1:101,", SavedLinear());
        Assert.True(guide.IsGuideGroupFinish(1, 101));
        Assert.False(guide.IsGuideGroupFinish(1, 0));
        Click("b_menuback");
        Assert.Equal("1:101,102,", SavedLinear());
        Assert.False(guide.Is_guiding);
        Assert.True(Proxy<SystemActiveProxy>.Instance.IsSystemActive(SystemType.e_friends));

        guide.Clear();
        Assert.False(guide.IsGuideGroupFinish(3));
        Proxy<SqliteProxy>.Instance.LoadLinear();
        Assert.True(guide.IsGuideGroupFinish(3));

        guide.Clear();
        Proxy<SystemActiveProxy>.Instance.GMSkipGuide(1);
        guide.GMSetGuide(1);
        Assert.False(guide.Is_guiding);
    }

    private static Trigger.TriggerInfo StoryTrigger(int id)
    {
        return new Trigger.TriggerInfo
        {
            id = id,
            triggerConditions = new List<Trigger.Condition> { new Trigger.Condition { type = TDStruct.TriggerType.Story } },
            expression = string.Empty,
            msg = Trigger.MessageType.Story,
            param = "10201",
            completeConditions = new List<Trigger.Condition> { new Trigger.Condition { type = TDStruct.TriggerType.Story, int_1 = 1 } },
        };
    }

    private static void Run(HutongGames.PlayMaker.FsmStateAction action, float seconds)
    {
        for (float t = 0f; t < seconds; t += Player.FrameTime)
        {
            Player.Frame();
            action.OnUpdate();
        }
    }

    // Story 10201 to its end, choosing the given answer; what it showed in ui_story.
    private static string PlayStory(string answer)
    {
        string shown = string.Empty;
        object observer = new object();
        Singleton<NotificationCenter>.instance.AddObserver(observer, ENotificationIDs.ui_story_talk, n => shown += n.Body + " ");
        Singleton<NotificationCenter>.instance.AddObserver(observer, ENotificationIDs.ui_story_choose, n => shown += "choose ");
        GameStoryProxy story = Proxy<GameStoryProxy>.Instance;
        bool ended = false;
        story.StartStory(10201, () => ended = true);
        for (int i = 0; i < 5; i++)
        {
            Player.Frame();
        }
        foreach (string e in new[] { "End", "UIOpen", "End", "End", "Maybe", answer, "End" })
        {
            story.SendCurFsmEvent(e);
        }
        if (ended && !story.is_story_playing)
        {
            shown += "closed";
        }
        Singleton<NotificationCenter>.instance.RemoveObserver(observer);
        return shown.Trim();
    }

    private static void Click(string button)
    {
        GlobalFunction.SendNotification(ENotificationIDs.guide_sub_click_button, button);
    }

    // The linear guide as SQLite keeps it: "group:steps", or empty.
    private static string SavedLinear()
    {
        SQLiteHelper db = new SQLiteHelper("LingJianShan");
        SqliteDataReader reader = db.Execute("select guide_id, guide_state from guide_linear");
        string saved = reader.Read() ? reader["guide_id"] + ":" + reader["guide_state"] : string.Empty;
        db.CloseReader(reader);
        db.CloseConnection();
        return saved;
    }
}
