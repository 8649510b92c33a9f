using System.Linq;
using System.Text.RegularExpressions;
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

    // A new player's first guide group (1) opens ui_guide over the menu button; a click elsewhere
    // leaves it there, a click on the button goes to the next step, and the finished group is saved
    // (c2s_update_guides) so that it is not shown again at the next login, on this device or another.
    [Fact]
    public void FirstGuideGroupLeadsThroughItsStepsAndIsNotShownAgain()
    {
        string folder = GameProcess.NewFolder();
        using (GameProcess game = GameProcess.NewRole(folder))
        {
            Assert.NotEqual(-1f, game.WaitFor("b_words \"Tap the menu to see what you can do.\"", 3f));
            Assert.Contains("ui_guide(Clone)", game.Screen);
            game.Send("click " + Menu + "b_menubg3");
            game.Send("wait 0.5");
            Assert.Contains("b_words \"Tap the menu to see what you can do.\"", game.Send("screen"));
            game.Send("click " + Menu + "b_menu");
            Assert.NotEqual(-1f, game.WaitFor("b_words \"Tap here to close the menu again.\"", 2f));
            game.Send("click " + Menu + "b_menuback");
            game.Send("wait 0.5");
            Assert.DoesNotContain("ui_guide", game.Send("screen"));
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
