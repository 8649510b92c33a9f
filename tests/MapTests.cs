using System;
using System.Collections.Generic;
using System.IO;
using Game.Graph;
using Game.PVE;
using TDStruct;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The PVE chapter map (chapter 1 "Misty Vale": 1001 born, 1002, 1003 shrine with the story trigger 2,
// 1004 behind the shrine gate that trigger 2 opens, 1005 with the notice board's two global triggers).
public class MapTests : IDisposable
{
    private const string Shrine = "Node 1003/s_pve_jiediankai(Clone)";
    private const string SealedNode = "Node 1004/s_pve_jiediansuo(Clone)";
    private const string Area2 = "UIRoot/ui_worldmap(Clone)/b_scrollView/b_view/b_world_bg/area_2/";
    private readonly string m_folder = Path.Combine(Path.GetTempPath(), "map-" + Guid.NewGuid().ToString("N"));

    // The map job: the main scene's trial building enters the map after the opening story; a click on
    // the sealed node shows its tip; a walk to the shrine runs its story, whose end completes and saves
    // the trigger; the next start skips the opening story, comes back to the shrine, and the world map
    // refuses the area whose trigger is not done yet.
    [Fact]
    public void WalkToTheShrineRunsItsStoryAndTheNextStartComesBackThere()
    {
        string folder = GameProcess.NewFolder();
        using (GameProcess game = GameProcess.NewRole(folder))
        {
            game.Send("click s_map_mainmenu(Clone)/s_wujian_lilian");
            Assert.NotEqual(-1f, game.WaitFor("ui_story(Clone)", 10f));
            EndStory(game);
            EnterMap(game);
            game.Send("click " + SealedNode);
            Assert.NotEqual(-1f, game.WaitFor("b_txt \"The shrine gate is sealed. Hear the keeper out first.\"", 1f));
            game.Send("click " + Shrine);
            Assert.NotEqual(-1f, game.WaitFor("ui_story(Clone)", 5f));
            EndStory(game);
            // The saved trigger and node reach the server while the game goes on.
            game.Send("wait 1");
            game.Quit();
            Assert.Contains("SavePlayerNodeId: 1003", game.Log);
            Assert.DoesNotContain("Exception:", game.Log);
        }
        using (GameProcess game = GameProcess.Start(folder))
        {
            Assert.NotEqual(-1f, game.WaitFor("b_name \"Hero\"", 15f));
            // A click while the main scene still loads is dropped (LoadingProxy): the player clicks again.
            for (int i = 0; i < 10 && !game.Screen.Contains("b_sceneName \"Misty Vale\""); i++)
            {
                game.Send("click s_map_mainmenu(Clone)/s_wujian_lilian");
                game.WaitFor("b_sceneName \"Misty Vale\"", 3f);
            }
            EnterMap(game);
            Assert.DoesNotContain("ui_story(Clone)", game.Screen);
            game.Send("click UIRoot/ui_main_menu(Clone)/b_worldmap");
            Assert.NotEqual(-1f, game.WaitFor("b_area_name \"Misty Vale\"", 2f));
            game.Send("click " + Area2 + "item_click_area");
            game.Send("click " + Area2 + "item_click_goto");
            Assert.NotEqual(-1f, game.WaitFor("b_text \"That area cannot be reached yet.\"", 2f));
            game.Quit();
            Assert.Contains("PVEManager.EnterPVE( 1, Portal, 1,3 )", game.Log);
            Assert.DoesNotContain("Exception:", game.Log);
        }
    }

    // The map is there once its loading curtain is gone and the stop on the traveller's node has run.
    private static void EnterMap(GameProcess game)
    {
        Assert.NotEqual(-1f, game.WaitFor("b_sceneName \"Misty Vale\"", 10f));
        for (int i = 0; i < 20 && game.Screen.Contains("ui_loading_mubu(Clone)"); i++)
        {
            game.Send("wait 0.5");
            game.WaitFor("UIRoot", 0f);
        }
        game.Send("wait 1");
    }

    // A story line goes on with a tap; the story ends when ui_story closes.
    internal static void EndStory(GameProcess game)
    {
        for (int i = 0; i < 10 && game.Screen.Contains("ui_story(Clone)"); i++)
        {
            game.Send("tap");
            game.Send("wait 0.5");
            game.WaitFor("UIRoot", 0f);
        }
        Assert.DoesNotContain("ui_story(Clone)", game.Screen);
    }

    public MapTests()
    {
        SqliteTests.NewGame(m_folder);
        NetProtocal.s2c_get_player_info player = new NetProtocal.s2c_get_player_info { id = 10001, nickname = "Hero" };
        Proxy<SqliteProxy>.Instance.s2c_get_player_info(player);
        Proxy<PlayerProxy>.Instance.s2c_get_player_info(player, true);
        // The main task, as the main menu's task bar reads it at the start (each completed trigger checks it).
        Proxy<TaskProxy>.Instance.GetMainTaskInfo();
        // The scene object Main, whose Lua runs the trigger expressions.
        new GameObject("UIRoot").AddComponent<Main>();
    }

    public void Dispose()
    {
        Proxy<SqliteProxy>.Instance.CloseDB();
        Player.Reset();
    }

    // PathFinding on chapter 1: the shrine gate (line 3, locked until trigger 2 is done) keeps the
    // path and the clicks from node 1004, and a closed gate on an edge keeps the walk off it.
    [Fact]
    public void PathStopsAtTheShrineGateUntilItsTriggerIsDone()
    {
        PVEManager map = new PVEManager();
        ChapterManager chapter = new ChapterManager(map, 1);
        map.SectionManagerList.Add(chapter);
        chapter.LoadData();
        Proxy<TriggerProxy>.Instance.GetTriggerThread(0).SetCurProgress(1);

        Assert.Equal(new[] { 1001, 1002, 1003 }, Ids(PathFinding.FindPath(map, 1001, 1003, null)));
        Assert.Null(PathFinding.FindPath(map, 1001, 1004, null));
        Assert.False(map.GetNode(1004).IsReachableByNeighbour());

        Proxy<TriggerProxy>.Instance.GetTriggerThread(0).SetCurProgress(2);
        Assert.Equal(new[] { 1001, 1002, 1003, 1004 }, Ids(PathFinding.FindPath(map, 1001, 1004, null)));
        Assert.True(map.GetNode(1004).IsReachableByNeighbour());

        map.GetNode(1001).GetEdge(1005).InitGate(false, 1, false);
        Assert.Null(PathFinding.FindPath(map, 1001, 1005, null));
        Assert.DoesNotContain(1005, Ids(PathFinding.ExpandGraph(map, 1001)));
        Assert.Equal(new[] { 1005, 1001 }, Ids(PathFinding.FindPath(map, 1005, 1001, null)));
    }

    // Several conditions of a trigger are joined by its Lua expression: the shrine's trigger 2
    // ("1|2") fires on a stop or a pass at its node and on nothing else; "&" and "!" work as Lua's
    // and / not; a single condition needs no expression.
    [Fact]
    public void TriggerConditionsAreJoinedByTheirLuaExpression()
    {
        Trigger.TriggerItem main = Proxy<TriggerProxy>.Instance.GetTriggerThread(0);
        main.SetCurProgress(1);
        Assert.True(main.CheckTriggerConditions(TriggerType.Node, 1));
        Assert.True(main.CheckTriggerConditions(TriggerType.Node, 2));
        Assert.False(main.CheckTriggerConditions(TriggerType.Node, 0));
        Assert.False(main.CheckTriggerConditions(TriggerType.none, null));

        Trigger.TriggerInfo both = Trigger.TriggerConfig.instance.GetInfo(2);
        both.expression = "1&!2";
        Assert.True(main.CheckTriggerConditions(TriggerType.Node, 1, both));
        Assert.False(main.CheckTriggerConditions(TriggerType.Node, 2, both));

        main.SetCurProgress(0);
        Assert.True(main.CheckTriggerConditions(TriggerType.Node, 1));
        Assert.False(main.CheckTriggerConditions(TriggerType.Node, 2));
    }

    // Trigger threads: the main thread fires only its current trigger, in table order; a story
    // trigger waits for its story's end; each completed trigger is saved, and the next start resumes
    // after it, past the last one too. The global thread fires any of its triggers and keeps the saved
    // ones from firing again.
    [Fact]
    public void TriggerThreadsFireInTheirOrderAndResumeFromWhatWasSaved()
    {
        TriggerProxy triggers = Proxy<TriggerProxy>.Instance;
        Proxy<SqliteProxy>.Instance.LoadTriggerTable();
        Assert.Equal(1, triggers.GetCurrentProgress(0));
        Assert.True(Proxy<PlayerProxy>.Instance.PlayerInfo.IsWatchStartMovie);
        Assert.False(triggers.CheckTrigger(2, TriggerType.Node, 1));
        Assert.True(triggers.CheckTrigger(1, TriggerType.Node, 1));
        Assert.Equal(2, triggers.GetCurrentProgress(0));

        Assert.True(triggers.CheckTrigger(2, TriggerType.Node, 1));
        triggers.OnTriggerCompleted(TriggerType.none, null);
        Assert.True(triggers.GetTriggerThread(0).isExecuting);
        Assert.False(triggers.IsTriggered(2));
        Proxy<GameStoryProxy>.Instance.EndStory();
        Assert.True(triggers.IsTriggered(2));

        triggers.Clear();
        Proxy<SqliteProxy>.Instance.LoadTriggerTable();
        Assert.True(triggers.IsTriggered(2));
        Assert.False(triggers.CheckTrigger(2, TriggerType.Node, 1));
        Assert.False(Proxy<PlayerProxy>.Instance.PlayerInfo.IsWatchStartMovie);
        int last = 2;
        Trigger.TriggerInfo next;
        while ((next = Trigger.TriggerConfig.instance.GetNextInfo(last, 99999)) != null)
        {
            last = next.id;
        }
        triggers.GetTriggerThread(0).SetCurProgress(last);
        Assert.True(triggers.IsTriggered(last));
        Assert.False(triggers.CheckTrigger(TriggerType.Node, 1));

        int main;
        List<int> board = new List<int> { 1000101, 1000102 };
        Assert.Equal(board, triggers.GetListCanTrigger(board, out main, TriggerType.Node, 1));
        Assert.Equal(0, main);
        Assert.True(triggers.CheckTrigger(1000102, TriggerType.Node, 1));
        triggers.Clear();
        Proxy<SqliteProxy>.Instance.LoadTriggerTable();
        Assert.Equal(new List<int> { 1000102 }, triggers.GetGlobalAlreadyTriggered());
        Assert.False(triggers.CheckTrigger(1000102, TriggerType.Node, 1));
        Assert.True(triggers.CheckTrigger(1000101, TriggerType.Node, 1));
    }

    private static int[] Ids(List<INode> nodes)
    {
        return nodes.ConvertAll(node => node.NodeId).ToArray();
    }
}
