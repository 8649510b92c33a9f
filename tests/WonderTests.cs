using System;
using System.Collections.Generic;
using System.Linq;
using Game.Graph;
using Game.PVE;
using Game.Wonderland;
using Game.Wonderland.Circuit;
using UnityEngine.StandIn;
using Xunit;

// The rules of wonderland 1 (Misty Grove) on the game's configs (ReconnectTests.s_Game): its grid built
// from the Wonderland* rows as the loader builds it, without views.
public class WonderRulesTests : IDisposable
{
    private readonly Grove m_grove;

    public WonderRulesTests()
    {
        Assert.True(ReconnectTests.s_Game.Value);
        Player.Reset();
        m_grove = new Grove();
    }

    public void Dispose()
    {
        m_grove.Dispose();
        Player.Reset();
    }

    // "*" is AND, "|" and "/" are OR; with no precedence the split is at the last operator, brackets
    // first. A leaf is a switch, and the diagram's output follows the switches as they are now.
    [Fact]
    public void CircuitParsesAndFollowsItsSwitches()
    {
        Assert.Equal("( ( 1 And 2 ) Or 3 )", Parse("1*2/3"));
        Assert.Equal("( 1 And ( 2 Or 3 ) )", Parse("1*(2|3)"));
        Assert.Equal("( ( 1 And 5 ) Or 204 )", Parse("(1*5)|204"));
        Assert.Equal("( ( ( 201 And ( ( 103 And 90 ) Or 78 ) ) Or 86 ) And 123 )", Parse("201*(103*90|78)|86*123"));

        SwitchAttachment lever51 = m_grove.Switch(51);
        SwitchAttachment lever52 = m_grove.Switch(52);
        ICircuitNode both = CircuitHelper.AnalyzeCircuitDiagram(m_grove, "51*52");
        ICircuitNode either = CircuitHelper.AnalyzeCircuitDiagram(m_grove, "51|52");
        Assert.False(either.CircuitOut);
        lever52.SwitchState = SwitchState.On;
        Assert.True(either.CircuitOut);
        Assert.False(both.CircuitOut);
        lever51.SwitchState = SwitchState.On;
        Assert.True(both.CircuitOut);
    }

    private static string Parse(string diagram)
    {
        CircuitNode node = new CircuitNode();
        node.Init(null, diagram);
        return node.GetDescription();
    }

    // The gold gate between 1 and 2 lets nobody through without a gold key; with one it is open to
    // its keeper, and a path is found through it. The lever at 2 (switch 51, only once) feeds the
    // circuit of the gate between 2 and 5: stepping on it opens that gate, and its group (mutual
    // exclusion) puts the lever at 4 off.
    [Fact]
    public void KeyOpensItsGateAndTheLeverOpensTheGateItDrives()
    {
        IEdge gold = m_grove.Edge(1, 2);
        AttachmentKeeper keeper = new AttachmentKeeper(m_grove);
        Assert.True(gold.IsGateLocked(keeper));
        Assert.Null(PathFinding.FindPath(m_grove, 1001, 1003, keeper));
        keeper.AddAttachmentObject(2701);
        Assert.False(gold.IsGateLocked(keeper));
        Assert.Equal(new[] { 1001, 1002, 1003 }, PathFinding.FindPath(m_grove, 1001, 1003, keeper).Select(n => n.NodeId));

        IEdge circuit = m_grove.Edge(2, 5);
        Assert.True(circuit.IsGateLocked(keeper));
        m_grove.Switch(52).SwitchState = SwitchState.On;
        m_grove.Switch(51).OnTravellerStopped(null, m_grove.GetNode(1002));
        Assert.Equal(SwitchState.On, m_grove.Switch(51).SwitchState);
        Assert.Equal(SwitchState.Off, m_grove.Switch(52).SwitchState);
        Assert.False(circuit.IsGateLocked(null));
        Assert.False(m_grove.Edge(5, 2).IsGateLocked(null));
        m_grove.Switch(51).OnTravellerStopped(null, m_grove.GetNode(1002));
        Assert.False(circuit.IsGateLocked(null));
    }

    // The shade (2705) patrols 5 and 6 back and forth; where the way on is shut it turns back
    // (pingpong break), and where both ways are shut it stays.
    [Fact]
    public void MonsterPatrolsItsPathAndTurnsWhereItIsBlocked()
    {
        VisibleMonsterAttachment shade = (VisibleMonsterAttachment)m_grove.GetAttachment(2705);
        Assert.Equal(1005, shade.NodeId);
        Assert.Equal(1006, shade.GetPatrolTarget().NodeId);
        shade.NodeId = 1006;
        Assert.Equal(1005, shade.GetPatrolTarget().NodeId);
        Assert.Equal(-1, shade.PathDir);
        shade.NodeId = 1005;
        Assert.Equal(1006, shade.GetPatrolTarget().NodeId);
        m_grove.Edge(5, 6).InitGate(false, 5, false);
        Assert.Null(shade.GetPatrolTarget());
    }

    // No mine before MinStep (8); from there each step draws against step / MaxStep (16), so the
    // 16th step always meets one; a meeting starts the count again. The draws are Unity's random:
    // a fixed seed gives the same steps.
    [Fact]
    public void MineMeetsAtAStepChanceFromMinStep()
    {
        Assert.Equal(new[] { 8, 10, 9 }, Meetings(3));
        Assert.Equal(Meetings(3), Meetings(3));
        for (int seed = 0; seed < 20; seed++)
        {
            Assert.All(Meetings(seed), step => Assert.InRange(step, 8, 16));
        }
        Assert.Equal(402, m_grove.MineManager.BattleId);
    }

    // The steps at which the first three mines are met, with Unity's random seeded.
    private List<int> Meetings(int seed)
    {
        UnityEngine.Random.InitState(seed);
        MineManager mine = new MineManager(m_grove);
        List<int> steps = new List<int>();
        for (int step = 1; steps.Count < 3; step++)
        {
            if (mine.OnMineEvent())
            {
                steps.Add(step);
                step = 0;
            }
        }
        return steps;
    }

    // Wonderland 1's grid, loaded as WonderlandLoader has the manager load it.
    private class Grove : WonderlandManager
    {
        public Grove()
        {
            PVELoaderParam = new PVELoaderParam(1, NodeType.Born, string.Empty);
            LoadNodes();
        }

        public IEdge Edge(int from, int to)
        {
            return GetNode(1000 + from).GetEdge(1000 + to);
        }

        public SwitchAttachment Switch(int id)
        {
            return (SwitchAttachment)GetAttachment(id);
        }
    }
}

// The wonderland job: the grove gate's bubble at Node 1002 on the PVE map opens Misty Grove's entry, the
// team and the grid map; the gold gate refuses the traveller without its key; the key, the lever, the
// chest, the patrolling shade's battle and the final treasure lead to the pass reward and back to the PVE
// map, where the main thread's exit trigger 792 (the grove passed) plays its story.
public class WonderTests
{
    [Fact]
    public void GateBubbleEntersMistyGroveAndItsTreasureLeadsBackThroughTheExitTrigger()
    {
        using (GameProcess game = GameProcess.NewRole(GameProcess.NewFolder()))
        {
            BranchTaskTests.EnterMapAsNewPlayer(game);
            game.Send("click UIRoot/ui_common_box(Clone)/b_button_Grid/b_t_sure_item[2]/b_item");
            // GM: the main thread past the road battle (trigger 3), as a player who won it; it waits at 792.
            game.Send("click UIRoot/Canvas/test/btn_debug");
            game.Send("type UIRoot/Canvas/test/m_panel/m_gm_input -设触发器进度 3");
            game.Send("click UIRoot/Canvas/test/m_panel/m_gm");
            game.Send("wait 1");
            game.Send("click Node 1002/s_pve_jiediankailin(Clone)");
            game.Send("wait 3");
            game.Send("click " + Bubble("Attachment TemplateName:Grove gate id:6( Template:8) at 1002"));
            Assert.NotEqual(-1f, game.WaitFor("b_title \"Misty Grove\"", 3f));
            game.Send("click UIRoot/ui_wonder_entry(Clone)/root/b_auto");
            Assert.NotEqual(-1f, game.WaitFor("ui_wonder_entry_choose(Clone)", 2f));
            game.Send("click UIRoot/ui_wonder_entry_choose(Clone)/b_auto");
            game.Send("click UIRoot/ui_wonder_entry_choose(Clone)/b_challenge");
            Assert.NotEqual(-1f, game.WaitFor("ui_trial_guide(Clone)", 10f));
            Assert.NotEqual(-1f, game.WaitFor("b_icon <item/icon_mijing_mijing_baoxiang_close.png>", 1f));
            Assert.Contains("b_title \"Misty Grove\"", game.Screen);
            game.Send("click UIRoot/ui_trial_guide(Clone)/b_rightArrow");
            game.Send("click UIRoot/ui_trial_guide(Clone)/b_confirm");

            Move(game, 2);
            Assert.NotEqual(-1f, game.WaitFor("b_txt \"The gate is locked. Find its key first.\"", 1f));
            game.Send("click UIRoot/ui_messagebox(Clone)/b_hotArea");
            Move(game, 4);
            Assert.NotEqual(-1f, game.WaitFor("b_name1 \"Gold key\"", 1f));
            Assert.Contains("b_key_name <ui_mijing_jiemian_icon_jin>", game.Screen);
            game.Send("click UIRoot/ui_wonder_reward(Clone)/common_bg");
            Move(game, 1);
            Move(game, 2);
            Move(game, 3);
            game.Send("click " + Bubble("TreasureAttachment ==> Attachment TemplateName:Treasure chest id:2702( Template:2702) at 1003"));
            Assert.NotEqual(-1f, game.WaitFor("b_title \"Grove chest\"", 4f));
            Assert.Contains("b_nameTxt \"Healing Herb\"", game.Screen);
            Assert.Contains("b_icon <item/icon_mijing_mijing_baoxiang_open.png>", game.Screen);
            game.Send("click UIRoot/ui_reward(Clone)/b_sure");
            Move(game, 2);
            // The shade patrols 5 and 6: stepping onto 5 meets it, and its battle is won in one blow.
            Move(game, 5);
            Assert.NotEqual(-1f, game.WaitFor("ui_battlewait(Clone)", 15f));
            game.Send("click UIRoot/ui_battlewait(Clone)/b_startBtn");
            Assert.NotEqual(-1f, game.WaitFor("b_iconImgR <skill/", 10f));
            game.Send("click UIRoot/ui_battlemain(Clone)/b_skillContainer/b_skillGrid/b_t_skillIcon[1]");
            game.Send("touch [BattleActors]/m_mist_wolf(Clone)");
            Assert.NotEqual(-1f, game.WaitFor("ui_battlewin(Clone)", 10f));
            game.Send("click UIRoot/ui_battlewin(Clone)/b_hotArea");
            Assert.NotEqual(-1f, game.WaitFor("ui_wonder_main(Clone)", 10f));
            WaitForCurtain(game);
            Move(game, 6);
            game.Send("click " + Bubble("FinalTreasureAttachment ==> Attachment TemplateName:Heirloom id:2703( Template:2703) at 1006"));
            Assert.NotEqual(-1f, game.WaitFor("b_words \"The heirloom of the grove is yours. Carry it out with care.\"", 5f));
            game.Send("tap");
            Assert.NotEqual(-1f, game.WaitFor("b_title \"Heirloom of the Grove\"", 3f));
            Assert.Contains("b_nameTxt \"Jade Pendant\"", game.Screen);
            game.Send("click UIRoot/ui_reward(Clone)/b_sure");
            Assert.NotEqual(-1f, game.WaitFor("b_sceneName \"Misty Vale\"", 2f));
            Assert.DoesNotContain("ui_wonder_main", game.Screen);
            Assert.NotEqual(-1f, game.WaitFor("b_words \"The road forks at the old pine.\"", 5f));
            game.Quit();
            Assert.Contains("EscapeDoneCallback ==> Node 1006", game.Log);
            Assert.Contains("MonsterDefeatedEvent.Execute()", game.Log);
            Assert.Contains("WonderlandManager.ExitWonderland()", game.Log);
            Assert.DoesNotContain("Exception:", game.Log);
        }
    }

    // The loading curtain goes once the map behind it is loaded.
    private static void WaitForCurtain(GameProcess game)
    {
        for (int i = 0; i < 20 && game.Screen.Contains("ui_loading_mubu(Clone)"); i++)
        {
            game.Send("wait 0.5");
            game.WaitFor("UIRoot", 0f);
        }
    }

    // A click on a node of the grid; the traveller's step (one turn) takes 1.2 s.
    private static void Move(GameProcess game, int node)
    {
        game.Send("click Node " + (1000 + node) + "/s_mijing_xingzoudian(Clone)");
        game.Send("wait 1.5");
    }

    private static string Bubble(string attachment)
    {
        return "Attachmentview ==> " + attachment + "/s_tb_duihua(Clone)";
    }
}
