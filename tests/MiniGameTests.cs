using System;
using System.Collections.Generic;
using System.Linq;
using Game.MiniGame;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The mini game: GM -小游戏 from the debug panel, the round driven by its four PlayMaker FSMs, its result
// and the way back to the PVE map.
public class MiniGameTests
{
    private const string Debug = "UIRoot/Canvas/test/btn_debug";
    private const string GmInput = "UIRoot/Canvas/test/m_panel/m_gm_input";
    private const string GmButton = "UIRoot/Canvas/test/m_panel/m_gm";
    private const string Panel = "UIRoot/ui_mini_game(Clone)/";

    // GM -小游戏 1, a DropGold level: its target shows, the clock runs once the round starts, the gold
    // falls in the columns on the right (slots 17 and 18), so the player holds the right arrow to get
    // under it; three coins caught win the round, and its result button leads back to the PVE map.
    [Fact]
    public void GmDropGoldLevelIsWonByCatchingTheCoinsAndLeadsBackToTheMap()
    {
        using (GameProcess game = GameProcess.NewRole(GameProcess.NewFolder()))
        {
            // A loading request is dropped while the main menu's curtain is still up.
            for (int i = 0; i < 20 && game.Send("screen").Contains("ui_loading_mubu"); i++)
            {
                game.Send("wait 0.5");
            }
            game.Send("click " + Debug);
            game.Send("type " + GmInput + " -小游戏 1");
            game.Send("click " + GmButton);
            Assert.NotEqual(-1f, game.WaitFor("b_text \"Catch 3 gold coins!\"", 5f));
            Assert.Contains("b_targetnumber \"0/3\"", game.Screen);
            Assert.DoesNotContain("b_success", game.Screen);
            Assert.NotEqual(-1f, game.WaitFor("b_time \"Time left: 0 min 29\"", 5f));
            Assert.DoesNotContain("b_mubiao", game.Screen);
            game.Send("press " + Panel + "b_rightarrow 1.2");
            Assert.NotEqual(-1f, game.WaitFor("b_targetnumber \"3/3\"", 15f));
            Assert.Contains("b_success_click [button]", game.Screen);
            game.Send("click " + Panel + "b_success/b_success_click");
            Assert.NotEqual(-1f, game.WaitFor("ui_pvefangwei(Clone)", 10f));
            Assert.DoesNotContain("ui_mini_game", game.Screen);
            game.Quit();
            Assert.Contains("MiniGameManager.Dispose()", game.Log);
            Assert.DoesNotContain("Exception:", game.Log);
        }
    }
}

// The rules of a round, on the game's configs (ReconnectTests.s_Game) with the round's view built as
// MiniGameLoader builds it; its FSMs are left off, so each rule is driven by hand.
public class MiniGameRulesTests : IDisposable
{
    public MiniGameRulesTests()
    {
        Assert.True(ReconnectTests.s_Game.Value);
        Player.Reset();
    }

    public void Dispose()
    {
        if (MiniGameManager.GetInstance != null)
        {
            MiniGameManager.GetInstance.ExitMiniGame();
        }
        Player.Reset();
    }

    // "id,weight;…": each template is drawn in proportion to its weight, one of weight 0 never.
    [Fact]
    public void TemplateIsDrawnByItsWeight()
    {
        UnityEngine.Random.InitState(7);
        Generator generator = new Generator();
        Dictionary<int, int> drawn = new Dictionary<int, int> { { 1, 0 }, { 2, 0 }, { 3, 0 }, { 4, 0 } };
        for (int i = 0; i < 3000; i++)
        {
            drawn[generator.Pick("1,10;2,70;3,0;4,20")]++;
        }
        Assert.InRange(drawn[1], 200, 400);
        Assert.InRange(drawn[2], 1950, 2250);
        Assert.Equal(0, drawn[3]);
        Assert.InRange(drawn[4], 500, 700);
    }

    // A level's DropSequenceArray names its sequences; one is drawn and its slots (counted from 1) are
    // used up in order before the next is drawn. Slot 0 drops at 5 % of the view's width, slot 19 at
    // 95 %, just above its top.
    [Fact]
    public void SlotsComeFromOneSequenceAtATime()
    {
        Enter(1);
        UnityEngine.Random.InitState(3);
        Generator generator = new Generator();
        Assert.Equal(new[] { 2, 6, 10, 14, 18 }, generator.Slots("3"));
        int[] slots = Enumerable.Range(0, 30).Select(i => generator.Slot()).ToArray();
        List<string> sequences = new List<string>();
        for (int i = 0; i < slots.Length; i += 3)
        {
            sequences.Add(string.Join(",", slots.Skip(i).Take(3)));
        }
        Assert.All(sequences, s => Assert.Contains(s, new[] { "16,17,16", "17,16,16" }));
        Assert.Equal(2, sequences.Distinct().Count());
        Camera camera = MiniGameManager.GetInstance.MiniGameView.Camera;
        Assert.Equal(0.05f, camera.WorldToViewportPoint(generator.Position(0)).x, 3);
        Assert.Equal(0.95f, camera.WorldToViewportPoint(generator.Position(19)).x, 3);
        Assert.Equal(1.1f, camera.WorldToViewportPoint(generator.Position(19)).y, 3);
    }

    // DropGold: each coin counts one and the level's WinCfg (3) wins; a stick dizzies the player for a
    // second (no move is taken then) and leaves the count. DropStone: the count starts at WinCfg hearts,
    // a stone takes one and makes the player invincible for a second, as GM -小游戏无敌 does for good;
    // none left loses.
    [Fact]
    public void CoinsWinStonesDizzyOrHurt()
    {
        MiniGamePlayerController player = Enter(1);
        player.DropGoldContactGold();
        player.DropGoldContactGold();
        Assert.Equal(2, MiniGameManager.GetInstance.WinCounter);
        player.DropGoldContactStone();
        Assert.True(player.IsDizzy());
        player.PlayerState = PlayerState.WalkLeft;
        Assert.Equal(PlayerState.Dizzy, player.PlayerState);
        Run(0.9f);
        Assert.True(player.IsDizzy());
        Run(0.2f);
        Assert.Equal(PlayerState.Stand, player.PlayerState);
        Assert.Equal(MiniGameState.InBattle, MiniGameManager.GetInstance.GameState);
        player.DropGoldContactGold();
        Assert.Equal(3, MiniGameManager.GetInstance.WinCounter);
        Assert.Equal(MiniGameState.Win, MiniGameManager.GetInstance.GameState);

        player = Enter(2);
        Assert.Equal(3, MiniGameManager.GetInstance.WinCounter);
        player.DropStoneContactStone();
        player.DropStoneContactStone();
        Assert.Equal(2, MiniGameManager.GetInstance.WinCounter);
        Run(1.1f);
        Gm("-小游戏无敌");
        player.DropStoneContactStone();
        Assert.Equal(2, MiniGameManager.GetInstance.WinCounter);
        Gm("-小游戏无敌");
        player.DropStoneContactStone();
        Run(1.1f);
        player.DropStoneContactStone();
        Assert.Equal(0, MiniGameManager.GetInstance.WinCounter);
        Assert.Equal(MiniGameState.Lose, MiniGameManager.GetInstance.GameState);
    }

    // The clock starts at the level's TimeSec, runs only in battle and not while paused (a pause costs
    // no time); GM -设置小游戏时长 sets it, but not to 0. At 0 a DropGold round is lost, a DropStone
    // round won. A new round on the same manager starts its clock afresh.
    [Fact]
    public void ClockRunsInBattleAndItsEndDecidesTheRound()
    {
        Enter(1);
        Assert.Equal(30f, MiniGameManager.GetInstance.TimeRemainSec);
        Gm("-设置小游戏时长 0");
        Assert.Equal(30f, MiniGameManager.GetInstance.TimeRemainSec);
        Gm("-设置小游戏时长 2");
        Run(0.5f);
        Assert.Equal(1.5f, MiniGameManager.GetInstance.TimeRemainSec, 1);
        MiniGameManager.GetInstance.GameState = MiniGameState.Paused;
        Run(1f);
        MiniGameManager.GetInstance.GameState = MiniGameState.InBattle;
        Run(0.5f);
        Assert.InRange(MiniGameManager.GetInstance.TimeRemainSec, 1f, 1.1f);
        Assert.Equal(MiniGameState.InBattle, MiniGameManager.GetInstance.GameState);
        Run(1.1f);
        Assert.Equal(0f, MiniGameManager.GetInstance.TimeRemainSec);
        Assert.Equal(MiniGameState.Lose, MiniGameManager.GetInstance.GameState);
        MiniGameManager.GetInstance.InitGame();
        Run(0.5f);
        MiniGameManager.GetInstance.GameState = MiniGameState.InBattle;
        Run(0.5f);
        Assert.InRange(MiniGameManager.GetInstance.TimeRemainSec, 29.4f, 29.6f);

        Enter(2);
        MiniGameManager.GetInstance.GameState = MiniGameState.Prepare;
        Run(0.5f);
        Assert.Equal(20f, MiniGameManager.GetInstance.TimeRemainSec);
        Gm("-设置小游戏时长 1");
        MiniGameManager.GetInstance.GameState = MiniGameState.InBattle;
        Run(1.1f);
        Assert.Equal(MiniGameState.Win, MiniGameManager.GetInstance.GameState);
    }

    // A round of the level as MiniGameLoader starts it (its view built, InitGame), in battle.
    private static MiniGamePlayerController Enter(int level)
    {
        if (MiniGameManager.GetInstance != null)
        {
            MiniGameManager.GetInstance.ExitMiniGame();
        }
        MiniGameManager.CreateInstance();
        MiniGameManager manager = MiniGameManager.GetInstance;
        manager.EnterMiniGame(level);
        bool created = false;
        manager.CreateView(() => created = true);
        for (int i = 0; i < 100 && !created; i++)
        {
            Player.Frame();
        }
        Assert.True(created);
        manager.InitGame();
        manager.GameState = MiniGameState.InBattle;
        return manager.MiniGamePlayerController;
    }

    // Frames for the given seconds, each running the round's update as the player FSM's PlayerUpdate does.
    private static void Run(float seconds)
    {
        for (float t = 0f; t < seconds; t += Player.FrameTime)
        {
            Player.Frame();
            MiniGameManager.GetInstance.Update();
        }
    }

    private static void Gm(string command)
    {
        try
        {
            Singleton<CGMCommand>.instance.Init();
        }
        catch (ArgumentException)
        {
            // Its commands are registered once a process.
        }
        Singleton<CGMCommand>.instance.Execute(command);
    }

    private class Generator : MiniGameDropItemGenerator
    {
        public int Pick(string config) { return GetDropItemTemplateId(config); }
        public Queue<int> Slots(string sequences) { return RecruitDropSlots(sequences); }
        public int Slot() { return GetDropSlot(); }
        public Vector3 Position(int slot) { return GetDropSlotPosition(slot); }
    }
}
