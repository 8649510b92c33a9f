using Xunit;

public class StartTests
{
    private const string CreateRole =
        "wait 8\n" +
        "type UIRoot/ui_create_role(Clone)/b_InputField Hero\n" +
        "click UIRoot/ui_create_role(Clone)/b_btn_create\n" +
        "wait 10\n" +
        "screen\n" +
        "quit\n";

    // The start job: a new account signs in, creates its role and reaches the main menu with its name.
    [Fact]
    public void NewAccountCreatesRoleAndReachesMainMenu()
    {
        GameProcess game = GameProcess.Run(GameProcess.NewFolder(), CreateRole);
        Assert.Contains("ui_main_menu(Clone)", game.Output);
        Assert.Contains("b_name \"Hero\"", game.Output);
        Assert.Contains("ui_common_top(Clone)", game.Output);
    }
}
