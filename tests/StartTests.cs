using System.Diagnostics;
using System.IO;
using Xunit;

public class StartTests
{
    private const string Create = "UIRoot/ui_create_role(Clone)/b_btn_create";
    private const string Name = "UIRoot/ui_create_role(Clone)/b_InputField";

    // The start job: a new account signs in, creates its role and reaches the main menu with its name.
    [Fact]
    public void NewAccountCreatesRoleAndReachesMainMenu()
    {
        using (GameProcess game = GameProcess.NewRole(GameProcess.NewFolder()))
        {
            Assert.NotEqual(-1f, game.WaitFor("ui_common_top(Clone)", 2f));
            Assert.Contains("b_text \"1000\"", game.Screen);
        }
    }

    // A local account (36): with the server it loads the synced tables and signs in (67, 39) without the
    // create-role panel; with no server it plays from the local database (51).
    [Fact]
    public void LocalAccountSignsInOrPlaysOfflineWithoutCreatingARole()
    {
        string folder = GameProcess.NewFolder();
        using (GameProcess first = GameProcess.NewRole(folder))
        {
            first.Quit();
        }
        using (GameProcess online = GameProcess.Start(folder))
        {
            Assert.NotEqual(-1f, online.WaitFor("b_name \"Hero\"", 10f));
            online.Quit();
            Assert.Contains("red point db load finish", online.Log);
            Assert.Contains("[sdk] EnterGame Hero", online.Log);
        }
        using (GameProcess offline = GameProcess.Start(folder, Unreachable()))
        {
            Assert.NotEqual(-1f, offline.WaitFor("b_name \"Hero\"", 10f));
            offline.Quit();
            Assert.Contains("无法取到服务器列表", offline.Log);
        }
    }

    // No local account and no network (27 to 32): the game quits before any screen.
    [Fact]
    public void NoLocalAccountAndNoNetworkQuits()
    {
        GameProcess game = GameProcess.Run(GameProcess.NewFolder(), "wait 5\nscreen\nquit\n", Unreachable());
        Assert.Contains("无法取到服务器列表", game.Log);
        Assert.DoesNotContain("UIRoot", game.Output);
    }

    // An empty nickname is refused with a tip (1173); the panel stays and the game goes no further.
    [Fact]
    public void EmptyNicknameIsRefused()
    {
        using (GameProcess game = GameProcess.Start(GameProcess.NewFolder()))
        {
            Assert.NotEqual(-1f, game.WaitFor("ui_create_role(Clone)", 15f));
            game.Send("type " + Name + " ");
            game.Send("click " + Create);
            game.Send("wait 1");
            string screen = game.Send("screen");
            Assert.Contains("b_text_temp \"Please enter a name.\"", screen);
            Assert.Contains("ui_create_role(Clone)", screen);
            Assert.DoesNotContain("ui_main_menu", screen);
        }
    }

    // On the main menu after a network action (needNetwork), losing the server shows the reconnect tips (1),
    // retries every 10 s (18) and asks after the fourth attempt (7); with the server back, retry signs in again.
    [Fact]
    public void LostServerRetriesThenReconnectsOnRetry()
    {
        string folder = GameProcess.NewFolder();
        (string, string)[] settings =
        {
            ("GAME_SERVER_EXTERNAL", "1"),
            ("GAME_SERVER_HTTP_PORT", GameProcess.FreePort().ToString()),
            ("GAME_SERVER_TCP_PORT", GameProcess.FreePort().ToString()),
            ("GAME_SERVER_DATA", Path.Combine(folder, "server.json")),
        };
        Process server = GameProcess.StartServer(settings);
        try
        {
            using (GameProcess game = GameProcess.NewRole(folder, settings))
            {
                game.Send("click UIRoot/ui_main_menu(Clone)/b_choose_give");
                game.Send("wait 0.5");
                game.Send("click UIRoot/ui_deseno_give(Clone)/b_closeBtn");

                GameProcess.StopServer(server);
                Assert.NotEqual(-1f, game.WaitFor("ui_reconnect(Clone)", 2f));
                Assert.InRange(game.WaitFor("Connection lost. Try to reconnect?", 45f), 25f, 45f);

                server = GameProcess.StartServer(settings);
                game.Send("click UIRoot/ui_common_box(Clone)/b_button_Grid/b_t_sure_item/b_item");
                game.Send("wait 3");
                string screen = game.Send("screen");
                game.Quit();
                Assert.DoesNotContain("ui_reconnect", screen);
                Assert.DoesNotContain("ui_common_box", screen);
                Assert.Contains("b_name \"Hero\"", screen);
                Assert.Equal(2, game.Log.Split("[sdk] EnterGame Hero").Length - 1);
            }
        }
        finally
        {
            GameProcess.StopServer(server);
        }
    }

    // The server stand-in is not running: nothing listens where the host map points.
    private static (string, string)[] Unreachable()
    {
        return new[] { ("GAME_SERVER_EXTERNAL", "1"), ("GAME_SERVER_HTTP_PORT", GameProcess.FreePort().ToString()) };
    }
}
