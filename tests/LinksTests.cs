using System;
using System.IO;
using BranchTaskStuct;
using FENVEFEN;
using UnityEngine.StandIn;
using Xunit;

// The links between parts on the PVE map's miners' camp (chapter 1 node 1006, beyond it the old mine
// 1007): the miner's branch task 1101 whose sub-task is a mini game, and the herb woman's side-quest board.
public class LinksTests
{
    private const string Box = "UIRoot/ui_common_box(Clone)/b_button_Grid/b_t_sure_item/b_item";
    private const string Camp = "Node 1006/s_pve_jiediankai(Clone)";
    private const string Miner = "Attachmentview ==> Attachment TemplateName:Miner id:103( Template:2901) at 1006/s_tb_duihua(Clone)";
    private const string HerbWoman = "Attachmentview ==> Attachment TemplateName:Herb woman id:21( Template:2101) at 1006/s_tb_duihua(Clone)";
    private const string GoldPit = "Attachmentview ==> Attachment TemplateName:Gold pit id:104( Template:2902) at 1007/s_tb_duihua(Clone)";
    private const string Game = "UIRoot/ui_mini_game(Clone)/";
    private const string Board = "UIRoot/ui_story_task(Clone)/bg/b_grid/b_t_newsItem(Clone)";

    // The miner offers branch task 1101; once it is accepted its story 10301 plays and the gold pit
    // shows in the old mine; there the mini game (DropGold level 1) starts, and its won settlement
    // finishes the task's mini-game sub-task, so the task ends with its reward, back on the map.
    [Fact]
    public void MiniGameOfABranchTaskFinishesIt()
    {
        using (GameProcess game = GameProcess.NewRole(GameProcess.NewFolder()))
        {
            ToTheCamp(game);
            game.Send("click " + Miner);
            Assert.NotEqual(-1f, game.WaitFor("Will you catch three coins for Old Mo?", 2f));
            game.Send("click " + Box);
            Assert.NotEqual(-1f, game.WaitFor("b_words \"My jade charm! I dropped it somewhere on this road.\"", 5f));
            MapTests.EndStory(game);
            game.Send("wait 0.5");
            game.Send("click Node 1007/s_pve_jiediankailin(Clone)");
            game.Send("wait 2");
            game.Send("click " + GoldPit);
            Assert.NotEqual(-1f, game.WaitFor("b_time \"Time left: 0 min 29\"", 10f));
            game.Send("press " + Game + "b_rightarrow 1.2");
            Assert.NotEqual(-1f, game.WaitFor("b_targetnumber \"3/3\"", 15f));
            game.Send("click " + Game + "b_success/b_success_click");
            Assert.NotEqual(-1f, game.WaitFor("b_title \"Side quest reward\"", 10f));
            Assert.Contains("b_nameTxt \"Healing Herb\"", game.Screen);
            Assert.Contains("b_sceneName \"Misty Vale\"", game.Screen);
            game.Quit();
            Assert.Contains("Story ended: 10301", game.Log);
            Assert.DoesNotContain("Exception:", game.Log);
        }
    }

    // The herb woman's bubble opens Old Mo's board (TaskBoard 1): the task the player's level allows is
    // taken, the one that needs level 10 is grey and takes no click; reopened, the board lists only that one.
    [Fact]
    public void HerbWomansBoardAcceptsTheTaskTheLevelAllows()
    {
        using (GameProcess game = GameProcess.NewRole(GameProcess.NewFolder()))
        {
            ToTheCamp(game);
            game.Send("click " + HerbWoman);
            Assert.NotEqual(-1f, game.WaitFor("b_dialogTxt \"Old Mo has a few errands for a willing hand.\"", 2f));
            Assert.Contains("b_conditionTxt \"10 Lv to take\"", game.Screen);
            Assert.Contains("no raycast target", game.Send("click " + Board + "[2]"));
            game.Send("click " + Board + "[1]");
            Assert.NotEqual(-1f, game.WaitFor("b_popNewsTxt \"Old Mo's errand", 2f));
            Assert.DoesNotContain("ui_story_task(Clone)", game.Screen);
            game.Send("wait 3");
            game.Send("click " + HerbWoman);
            Assert.NotEqual(-1f, game.WaitFor("ui_story_task(Clone)", 2f));
            Assert.DoesNotContain("Old Mo's errand", game.Screen);
            Assert.Contains("b_newsNameTxt \"The hunter's trail\"", game.Screen);
            game.Quit();
            Assert.DoesNotContain("Exception:", game.Log);
        }
    }

    // A new player on the PVE map walks to the miners' camp, past the side-quest box.
    private static void ToTheCamp(GameProcess game)
    {
        BranchTaskTests.EnterMapAsNewPlayer(game);
        game.Send("click " + Box);
        game.Send("wait 0.5");
        game.Send("click " + Camp);
        game.Send("wait 2");
    }
}

// The mini game's result on the branch task that started it, through the task's behaviour trees
// (tree 1101 starts sub-task 101, mini game 1), as they tick on the game's configs.
public class LinksRulesTests : IDisposable
{
    private readonly string m_folder = Path.Combine(Path.GetTempPath(), "links-" + Guid.NewGuid().ToString("N"));

    public LinksRulesTests()
    {
        SqliteTests.NewGame(m_folder);
    }

    public void Dispose()
    {
        Proxy<BranchTaskBehaviorTreeProxy>.Instance.Clear();
        Proxy<SqliteProxy>.Instance.CloseDB();
        Player.Reset();
    }

    // The settlement of another level or a lost round leaves the sub-task running and the task in
    // progress; a won round of its level finishes the sub-task, and the tree then the task.
    [Fact]
    public void OnlyAWonRoundOfItsLevelFinishesTheTask()
    {
        BranchTaskProxy tasks = Proxy<BranchTaskProxy>.Instance;
        BranchTaskBehaviorTreeProxy trees = Proxy<BranchTaskBehaviorTreeProxy>.Instance;
        tasks._cur_branch_task.Add(1101, new BranchTaskMain(1101));
        trees.AddBranchTask(1101);
        trees.Update();
        SubTask sub = trees.BTList[0].subTaskList[0];
        Assert.Equal(SubTaskType.miniGame, sub.subTaskType);

        GlobalFunction.SendNotification(ENotificationIDs.ui_mini_game__settlement, new[] { 2, 1 });
        GlobalFunction.SendNotification(ENotificationIDs.ui_mini_game__settlement, new[] { 1, 0 });
        trees.Update();
        trees.Update();
        Assert.Equal(behaviac.EBTStatus.BT_RUNNING, sub.subTaskState);
        Assert.True(tasks.IsGetBranchTask(1101));

        GlobalFunction.SendNotification(ENotificationIDs.ui_mini_game__settlement, new[] { 1, 1 });
        trees.Update();
        trees.Update();
        Assert.Equal("1;", tasks.GetBranchTaskMain(1101).GetSubTaskProgress());
        Assert.True(tasks.IsFinsihBranchTask(1101));
        Assert.Empty(trees.BTList);
        Singleton<NotificationCenter>.instance.RemoveObserver(sub);
    }

    // A sub-task whose saved progress already meets its goal (a won round, "1;") is not run again:
    // it is never loaded, and the tree finishes the task at its first tick.
    [Fact]
    public void SubTaskAlreadyWonIsNotRunAgain()
    {
        BranchTaskProxy tasks = Proxy<BranchTaskProxy>.Instance;
        BranchTaskBehaviorTreeProxy trees = Proxy<BranchTaskBehaviorTreeProxy>.Instance;
        BranchTaskMain task = new BranchTaskMain(1101);
        task.SetSubTaskProgress("1;");
        tasks._cur_branch_task.Add(1101, task);
        trees.AddBranchTask(1101);
        BranchTask branch = trees.BTList[0];
        trees.Update();
        Assert.Empty(branch.subTaskList);
        Assert.True(tasks.IsFinsihBranchTask(1101));
    }
}
