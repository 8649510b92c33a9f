using System;
using System.Collections.Generic;
using Battle;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The PVE battle (BattleFights 1 on node 50 of chapter 1: a mist wolf, then a bandit), and the rules it
// rests on, through the battle's own code with the battle rows of assets/config.
public class BattleTests : IDisposable
{
    private const string Wait = "UIRoot/ui_battlewait(Clone)/";
    private const string Main = "UIRoot/ui_battlemain(Clone)/";
    private const string SkillIcon = Main + "b_skillContainer/b_skillGrid/b_t_skillIcon";
    private const string Embattle = "UIRoot/ui_battle_embattle(Clone)/";
    private const string Card = Embattle + "b_partnerContainer/Viewport/Content/b_t_partnerCardBtn";
    private const string Wolf = "[BattleActors]/m_mist_wolf(Clone)";
    private const string Node1050 = "Node 1050/s_pve_jiediankai";

    // The battle job, won: node 50 starts the battle; speed x3 while waiting, the line-up takes Tobin and
    // Mira on the pillars beside the hero; the first to act strikes the wolf by hand, then auto plays both
    // waves out; the win shows the rewards of RewardTemplate 2001, and back on the map the node's trigger
    // is done: walking there again starts nothing; at the main menu the hero has the 120 of 300 EXP to level 2.
    [Fact]
    public void PartyWinsBothWavesAndTheNodeIsDone()
    {
        using (GameProcess game = EnterBattle())
        {
            game.Send("click " + Wait + "b_right/b_speedBtn");
            game.Send("click " + Wait + "b_right/b_speedBtn");
            Assert.NotEqual(-1f, game.WaitFor("b_speedBtn <ui_zhandou_button_x3>", 2f));
            game.Send("click " + Wait + "b_embattleBtn");
            Assert.NotEqual(-1f, game.WaitFor("b_icon <headicon/partner_tobin.png>", 5f));
            game.Send("click " + Card + "[2]");
            game.Send("touch Pillar1");
            Assert.NotEqual(-1f, game.WaitFor("b_selectImg", 2f));
            game.Send("click " + Card + "[3]");
            game.Send("touch Pillar2");
            game.Send("wait 0.5");
            game.Send("click " + Embattle + "b_startBtn");
            // The first of the three to act (of equal speed, drawn by lot) strikes the wolf, then auto.
            Assert.NotEqual(-1f, game.WaitFor("b_iconImgR <skill/", 10f));
            game.Send("click " + SkillIcon + "[1]");
            game.Send("touch " + Wolf);
            Assert.NotEqual(-1f, game.WaitFor("b_roundTxt \"Round 2/30\"", 5f));
            game.Send("click " + Main + "b_autoBtn");
            Assert.NotEqual(-1f, game.WaitFor("ui_battlewin(Clone)", 40f));
            Assert.Contains("b_iconImg <item/item_gold>", game.Screen);
            Assert.Contains("b_countTxt \"200\"", game.Screen);
            Assert.Contains("b_expTxt \"EXP +120\"", game.Screen);
            Assert.Contains("b_headImg <headicon/partner_tobin.png>", game.Screen);
            Assert.Contains("b_expTxt \"EXP +60\"", game.Screen);
            game.Send("click UIRoot/ui_battlewin(Clone)/b_hotArea");
            Assert.NotEqual(-1f, game.WaitFor("ui_pvefangwei(Clone)", 10f));
            game.Send("wait 2");
            Assert.Equal(string.Empty, game.Send("click Node 1002/s_pve_jiediankailin(Clone)").Trim());
            game.Send("wait 3");
            Assert.Equal(string.Empty, game.Send("click " + Node1050 + "lin(Clone)").Trim());
            game.Send("wait 5");
            Assert.DoesNotContain("ui_battlewait", game.Send("screen"));
            game.Send("click UIRoot/ui_main_menu(Clone)/b_back");
            Assert.NotEqual(-1f, game.WaitFor("b_per \"40%\"", 10f));
            game.Quit();
            Assert.Contains("OnTriggerBattle ==> PVE", game.Log);
            Assert.Contains("CheckTrigger_NodeStopped ==> Skip.Trigger", game.Log.Substring(game.Log.LastIndexOf("SavePlayerNodeId: 1050")));
            Assert.DoesNotContain("Exception:", game.Log);
        }
    }

    // The battle job, lost: the hero alone burns the wolf (its blood bar's tips show the buff); quitting
    // asks first, and he stays; the talisman again, without the energy for it, shows the code's tip; on
    // auto the bandit's crushes beat him, and the lose panel leads back to the map. Offline (no server)
    // node 50's battle starts again from the local database, the pet's skills with it; Kai on the
    // line-up takes his turns, his staff by hand, then auto, and the win's gold is granted locally.
    [Fact]
    public void HeroAloneIsBeatenThenKaiWinsOffline()
    {
        string folder = GameProcess.NewFolder();
        using (GameProcess game = EnterBattle(folder))
        {
            game.Send("click " + Wait + "b_startBtn");
            Assert.NotEqual(-1f, game.WaitFor("b_iconImgR <skill/skill_flame.png>", 10f));
            Assert.Contains("b_energyTxt \"2\"", game.Screen);
            game.Send("click " + SkillIcon + "[2]");
            game.Send("touch " + Wolf);
            Assert.NotEqual(-1f, game.WaitFor("b_t_bufficon <buff/buff_burn.png>", 5f));
            game.Send("click UIRoot/ui_battleblood(Clone)/b_t_bloodbar_right(Clone)/b_hotArea");
            Assert.NotEqual(-1f, game.WaitFor("b_name_txt \"Burn (turns left: ", 2f));
            Assert.Contains("b_name_txt \"Mist wolf\"", game.Screen);
            game.Send("click UIRoot/ui_buff_tips(Clone)/b_close_btn");
            game.Send("click " + Main + "b_exitBtn");
            Assert.NotEqual(-1f, game.WaitFor("b_btn_quit_fight [button]", 2f));
            game.Send("click UIRoot/ui_setting(Clone)/root/b_btn_quit_fight");
            Assert.NotEqual(-1f, game.WaitFor("b_text \"Leave the battle? It counts as a defeat.\"", 2f));
            game.Send("click UIRoot/ui_common_box(Clone)/b_button_Grid/b_t_sure_item[2]/b_item");
            game.Send("click UIRoot/ui_setting(Clone)/root/b_closeBtn");
            Assert.NotEqual(-1f, game.WaitFor("b_iconImgR <skill/skill_flame.png>", 10f));
            game.Send("click " + SkillIcon + "[2]");
            Assert.NotEqual(-1f, game.WaitFor("b_contextTxt \"Not enough energy.\"", 2f));
            Assert.DoesNotContain("ui_battlelose", game.Screen);
            game.Send("click " + Main + "b_autoBtn");
            Assert.NotEqual(-1f, game.WaitFor("ui_battlelose(Clone)", 40f));
            game.Send("click UIRoot/ui_battlelose(Clone)/b_hotArea");
            Assert.NotEqual(-1f, game.WaitFor("ui_pvefangwei(Clone)", 10f));
            game.Quit();
            Assert.DoesNotContain("Exception:", game.Log);
        }
        using (GameProcess game = GameProcess.Start(folder, ("GAME_SERVER_EXTERNAL", "1"), ("GAME_SERVER_HTTP_PORT", GameProcess.FreePort().ToString())))
        {
            Assert.NotEqual(-1f, game.WaitFor("b_name \"Hero\"", 15f));
            for (int i = 0; i < 10 && !game.Screen.Contains("b_sceneName \"Misty Vale\""); i++)
            {
                game.Send("click s_map_mainmenu(Clone)/s_wujian_lilian");
                game.WaitFor("b_sceneName \"Misty Vale\"", 3f);
            }
            game.Send("wait 3");
            game.Send("click " + Node1050 + "lin(Clone)");
            Assert.NotEqual(-1f, game.WaitFor("ui_battlewait(Clone)", 10f));
            game.Send("click " + Wait + "b_embattleBtn");
            Assert.NotEqual(-1f, game.WaitFor("b_icon <headicon/partner_kai.png>", 5f));
            game.Send("click " + Card + "[1]");
            game.Send("touch Pillar1");
            game.Send("wait 0.5");
            game.Send("click " + Embattle + "b_startBtn");
            Assert.NotEqual(-1f, game.WaitFor("b_iconImgR <skill/skill_staff.png>", 10f));
            game.Send("click " + SkillIcon + "[1]");
            game.Send("touch " + Wolf);
            game.Send("click " + Main + "b_autoBtn");
            Assert.NotEqual(-1f, game.WaitFor("ui_battlewin(Clone)", 40f));
            game.Send("click UIRoot/ui_battlewin(Clone)/b_hotArea");
            Assert.NotEqual(-1f, game.WaitFor("b_text \"1200\"", 10f));
            game.Quit();
            Assert.Contains("release Skill:1005", game.Log);
            Assert.DoesNotContain("Exception:", game.Log);
        }
    }

    // Turn order by speed: each actor runs the track at its speed, the one with the least time left goes
    // first and starts a new lap; the bandit (110) acts ten times to the wolf's nine.
    [Fact]
    public void TheFasterActorActsFirstAndMoreOften()
    {
        Battle(new List<BattleActorInfo> { Ally(2) }, 5000);
        BattleOrderControl order = Singleton<BattleOrderControl>.instance;
        order.InitActors();
        string turns = string.Empty;
        for (int i = 0; i < 11; i++)
        {
            order.CaculaterReleaseOrders();
            IBattleActor next = order.NextActor();
            turns += next.VOBattleActor.side == BattleSideType.Left ? "B" : "W";
            order.AfterReleaseResetSpeed(next);
        }
        Assert.Equal("BWBWBWBWBBW", turns);
    }

    // Damage of the flame talisman's row (1.5 x attack + 50) past the defence (660 / (660 + def)), cut
    // to whole points; the heal of the iron skin's row, up to the target's most health; a dodge or a crit
    // would take a roll of the random list, and 5000 gives neither. The GM's flag overrides the damage.
    [Fact]
    public void SkillRowsGiveTheDamageAndTheHeal()
    {
        Battle(new List<BattleActorInfo> { Ally(2) }, 5000);
        IBattleActor bandit = Actor(BattleSideType.Left);
        IBattleActor wolf = Actor(BattleSideType.Right);
        CaculateHurtResult hurt = Effect(1002).ApplySkill(Skill(1002), wolf, bandit, 1, 0);
        Assert.False(hurt.isCrit);
        Assert.Equal(new Fix64(133), hurt.lostHp);
        Assert.Equal(new Fix64(250 - 133), bandit.VOBattleActor.hp);
        Effect(1003).ApplySkill(Skill(1003), bandit, bandit, 1, 0);
        Assert.Equal(new Fix64(217), bandit.VOBattleActor.hp);
        Effect(1003).ApplySkill(Skill(1003), bandit, bandit, 1, 0);
        Assert.Equal(bandit.VOBattleActor.hpMax, bandit.VOBattleActor.hp);

        // GM -战无敌: the left side takes 1 a hit and deals 4000.
        BasicEffectAttack.isDebugSelf = true;
        try
        {
            Assert.Equal(Fix64.One, Effect(1002).ApplySkill(Skill(1002), wolf, bandit, 1, 0).lostHp);
            Assert.Equal(new Fix64(4000), Effect(1004).ApplySkill(Skill(1004), bandit, wolf, 1, 0).lostHp);
            Assert.Equal(Fix64.Zero, wolf.VOBattleActor.hp);
        }
        finally
        {
            BasicEffectAttack.isDebugSelf = false;
        }
    }

    // The talisman's burn (buff 1): at each start of its holder's turn half the burner's attack past the
    // defence; after its two turns it is gone and burns no more.
    [Fact]
    public void BurnTicksEachTurnStartAndEndsAfterItsTurns()
    {
        Battle(new List<BattleActorInfo> { Ally(2) }, 5000);
        IBattleActor bandit = Actor(BattleSideType.Left);
        IBattleActor wolf = Actor(BattleSideType.Right);
        BattleBuffsControl buffs = Singleton<BattleBuffsControl>.instance;
        Assert.True(buffs.AddBuff(Skill(1002), 0, wolf, bandit));
        for (int turn = 1; turn <= 3; turn++)
        {
            buffs.OnTurnStart(bandit);
            buffs.OnTurnOver(bandit);
            Assert.Equal(new Fix64(250 - 28 * Math.Min(turn, 2)), bandit.VOBattleActor.hp);
            Assert.Equal(turn < 2 ? 1 : 0, buffs.GetAllsBuffByBasicEffectType(bandit.BattleID, BasicEffectType.AttackTurn).Count);
        }
    }

    // Energy: 3 at the start, the left side pays a skill's cost (the right side never does), a skill
    // that costs more than is left can't be clicked, every fifth left turn gives 3, at most 8.
    [Fact]
    public void LeftSidePaysEnergyAndGainsItEveryFiveTurns()
    {
        Battle(new List<BattleActorInfo> { Ally(2) }, 5000);
        IBattleActor bandit = Actor(BattleSideType.Left);
        IBattleActor wolf = Actor(BattleSideType.Right);
        BattleLinghControl energy = Singleton<BattleLinghControl>.instance;
        BattleSkillControl skills = Singleton<BattleSkillControl>.instance;
        energy.Reset();
        Assert.Equal(3, energy.Linghuo);
        Assert.Equal(SkillUnreleasableReason.Ok, skills.IsSkillClickable(Skill(1002), bandit, false, null));
        energy.ChangeLinghuo(bandit, Skill(1002));
        energy.ChangeLinghuo(wolf, Skill(1002));
        Assert.Equal(1, energy.Linghuo);
        Assert.Equal(SkillUnreleasableReason.NotEnoughLingh, skills.IsSkillClickable(Skill(1002), bandit, false, null));
        Assert.Equal(SkillUnreleasableReason.Ok, skills.IsSkillClickable(Skill(1004), bandit, false, null));
        for (int i = 0; i < 5; i++)
        {
            energy.OnTurnOver(wolf);
            energy.OnTurnOver(bandit);
        }
        Assert.Equal(4, energy.Linghuo);
        energy.ChangeLinghuo(9);
        Assert.Equal(8, energy.Linghuo);
    }

    // The end of a turn: a fallen wave with another behind it goes on to it, the last one fallen wins,
    // a fallen left side loses, and so does the last allowed turn, which the rules check first.
    [Fact]
    public void WinAndLoseChecks()
    {
        BattleInfo info = Battle(new List<BattleActorInfo> { Ally(2) }, 5000);
        IBattleOverReason dead = new BattleOverWhyAllDead();
        Assert.Equal(BattleResultType.None, dead.isBattleOver(null));
        Actor(BattleSideType.Right).VOBattleActor.hp = Fix64.Zero;
        Assert.Equal(BattleResultType.Next, dead.isBattleOver(null));
        Singleton<BattleActorControl>.instance.NextRightRound();
        Assert.Equal("Bandit", Actor(BattleSideType.Right).VOBattleActor.battleActorInfo.name);
        Assert.Equal(BattleResultType.None, dead.isBattleOver(null));
        Actor(BattleSideType.Right).VOBattleActor.hp = Fix64.Zero;
        Assert.Equal(BattleResultType.Left, dead.isBattleOver(null));
        Actor(BattleSideType.Left).VOBattleActor.hp = Fix64.Zero;
        Assert.Equal(BattleResultType.Right, dead.isBattleOver(null));

        List<IBattleOverReason> reasons = BattleTurnStateOver.GetBattleOverReasons(info.battle_over_rules);
        Assert.IsType<BattleOverWhyReachLimitTurn>(reasons[0]);
        Assert.IsType<BattleOverWhyAllDead>(reasons[1]);
        info.max_turns = 2;
        BattleManager.instance.AddTurn();
        Assert.Equal(BattleResultType.None, reasons[0].isBattleOver(null));
        BattleManager.instance.AddTurn();
        Assert.Equal(BattleResultType.Right, reasons[0].isBattleOver(null));
    }

    // The random list: the same seed makes the same ten rolls, and the same list replays the same picks
    // and crits; the eleventh roll is the first again.
    [Fact]
    public void SameSeedMakesTheSameBattle()
    {
        BattleInfo info = Battle(new List<BattleActorInfo> { Ally(2) });
        BattleRandom random = Singleton<BattleRandom>.instance;
        UnityEngine.Random.InitState(16);
        random.GenerateBattleRandomList();
        List<int> rolls = info.randomList;
        UnityEngine.Random.InitState(16);
        random.GenerateBattleRandomList();
        Assert.Equal(rolls, info.randomList);
        Assert.Equal(10, rolls.Count);

        List<int> picks = new List<int> { 0, 1, 2, 3 };
        string first = string.Empty;
        for (int i = 0; i < 11; i++)
        {
            first += random.GetRandomList(picks);
        }
        info.randomIndex = 1;
        string again = string.Empty;
        for (int i = 0; i < 11; i++)
        {
            again += random.GetRandomList(picks);
        }
        Assert.Equal(first, again);
        Assert.Equal(first[0], first[10]);
        Assert.Equal(rolls[0] * 4 / 10000, first[0] - '0');
    }

    // Crit theft (buff 2): its holder gains 30% of the crit of the one it is taken from, 600 of 2000;
    // taken again once Keen Eye (buff 3) adds 1000 to that crit, it replaces the first: 900 of 3000.
    [Fact]
    public void CritTheftTakesAShareOfTheFoesCrit()
    {
        BattleActorInfo keen = Ally(2);
        Assets.Game.Proxy.Player.MonsterInfo attr = new Assets.Game.Proxy.Player.MonsterInfo(2);
        attr.AddCfgAttribInfo(new Dictionary<int, int> { { (int)NetProtocal.e_attr_type.crit, 2000 } });
        keen.attribInfo = new BattleAttribInfo(attr);
        Battle(new List<BattleActorInfo> { keen }, 5000);
        IBattleActor bandit = Actor(BattleSideType.Left);
        IBattleActor wolf = Actor(BattleSideType.Right);
        Assert.True(Singleton<BattleBuffsControl>.instance.AddBuff(2, bandit, wolf));
        Assert.Equal(new Fix64(600), BattleFormula.CaculateChangeAttFixed(wolf, NetProtocal.e_attr_type.crit));
        Assert.True(Singleton<BattleBuffsControl>.instance.AddBuff(3, bandit, bandit));
        Assert.True(Singleton<BattleBuffsControl>.instance.AddBuff(2, bandit, wolf));
        Assert.Equal(new Fix64(900), BattleFormula.CaculateChangeAttFixed(wolf, NetProtocal.e_attr_type.crit));
    }

    // An actor placed on the line-up loads its bundles; asked again for the same actor while they load,
    // the first request keeps its queue and is called back once they are in, the second is not.
    [Fact]
    public void ASecondLoadOfAnActorStillLoadingKeepsTheFirstCallback()
    {
        BattleManager.instance.LoaderCurrent = new BattleLoader(new List<string>(), null, false);
        BattleActorInfo aurel = new BattleActorInfo { battleCfgId = 1901, AB = "m_partner_aurel", skillIds = new List<int>() };
        string called = string.Empty;
        Singleton<BattleLoadControl>.instance.Clear();
        Singleton<BattleLoadControl>.instance.Load(aurel, info => called += "first ");
        Singleton<BattleLoadControl>.instance.Load(aurel, info => called += "second ");
        for (int i = 0; i < 10; i++)
        {
            Player.Frame();
        }
        Assert.Equal("first ", called);
    }

    // A new player on the PVE map (the guide, the opening story, Old Mo's offer declined), whose main
    // thread reaches the battle's trigger 3 once the shrine's story (trigger 2) is done; then node 50,
    // whose battle waits for its start.
    private static GameProcess EnterBattle(string folder = null)
    {
        GameProcess game = GameProcess.NewRole(folder ?? GameProcess.NewFolder());
        BranchTaskTests.EnterMapAsNewPlayer(game);
        game.Send("click UIRoot/ui_common_box(Clone)/b_button_Grid/b_t_sure_item[2]/b_item");
        game.Send("click Node 1003/s_pve_jiediankai(Clone)");
        Assert.NotEqual(-1f, game.WaitFor("ui_story(Clone)", 10f));
        for (int i = 0; i < 20 && game.WaitFor("ui_story(Clone)", 0f) != -1f; i++)
        {
            game.Send("tap");
            game.Send("wait 0.5");
        }
        game.Send("wait 1");
        game.Send("click " + Node1050 + "(Clone)");
        Assert.NotEqual(-1f, game.WaitFor("ui_battlewait(Clone)", 20f));
        return game;
    }

    public BattleTests()
    {
        Assert.True(ReconnectTests.s_Game.Value);
        Player.Reset();
    }

    public void Dispose()
    {
        Singleton<BattleBuffsControl>.instance.Clear();
        Singleton<BattleOrderControl>.instance.Clear();
        Singleton<BattleActorControl>.instance.Clear();
        BattleManager.instance.Clear();
        Player.Reset();
    }

    // A line-up against the two waves of BattleFights 1, built as TriggerBattle builds them,
    // and its actors made as the loaded battle makes them; the random list is given.
    private static BattleInfo Battle(List<BattleActorInfo> left, params int[] randomList)
    {
        TDStruct.BattleFights fights = Singleton<BattleFightsConfig>.instance.Get(1);
        BattleInfo info = new BattleInfo
        {
            battleType = BattleType.PVE_Battle,
            battleSceneCfg = Singleton<BattleSceneConfig>.instance.GetBattleScene(fights.Scene_cfg_id),
            actorInfosLeft = left,
            actorInfosRightList = fights.GetWaveList(),
            max_turns = fights.Max_rounds,
            randomList = new List<int>(randomList),
        };
        typeof(BattleManager).GetProperty("BattleInfo").SetValue(BattleManager.instance, info);
        // The bundles the battle's loading brings in first: the scene, the actors, their marks and shadow.
        foreach (string bundle in new[] { info.battleSceneCfg.Model, "m_bandit", "m_mist_wolf", BattleConsts.EFFECT_BATTLE_HINT,
            BattleConsts.EFFECT_BATTLE_SELE, BattleConsts.EFFECT_BATTLE_SELED, BattleConsts.EFFECT_BATTLE_SHADOW })
        {
            ResourceManager.Instance.LoadPrefabAB(bundle, null);
        }
        Player.Frame();
        Singleton<BattleSceneControl>.instance.Reset(info);
        Singleton<BattleActorControl>.instance.Reset(info);
        return info;
    }

    // A monster of the Monster rows on the left side, as a stand-in for a player's actor.
    private static BattleActorInfo Ally(int monsterId)
    {
        BattleActorInfo info = new BattleActorInfo(Singleton<MonsterConfig>.instance.Get(monsterId));
        info.side = BattleSideType.Left;
        return info;
    }

    private static VOSkill Skill(int id)
    {
        return Singleton<BattleSkillControl>.instance.GetVOSkill(id);
    }

    // The basic effect of a skill's first effect row.
    private static IBasicEffect Effect(int skillId)
    {
        TDStruct.BattleSkillEffect row = Singleton<BattleSkillEffectConfig>.instance.Get(Skill(skillId).cfgSkill.Skilleffect_id[0]);
        return Singleton<BasicEffectControl>.instance.GenerateBasicEffect(row.Basic_effect, row.Effect_num);
    }

    private static IBattleActor Actor(BattleSideType side, int index = 0)
    {
        return Singleton<BattleActorControl>.instance.GetSideActors(side)[index];
    }
}
