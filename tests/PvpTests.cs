using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using NetProtocal;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using Views = UnityEngine.StandIn.Assets;

// The arena and realtime PVP jobs from the main scene's PVP hub (its system opened by the
// GM box, as a level 1 player's is closed), and global PVP's from the main menu's background, through
// the server-driven PVP battle.
public class PvpTests
{
    private const string Hub = "UIRoot/ui_pvpactive_main(Clone)/";
    private const string Arena = "UIRoot/ui_arena_main(Clone)/";
    private const string Realtime = "UIRoot/ui_realtime_pvp_main(Clone)/";
    private const string Match = Realtime + "b_rank_node/b_my_partner/";
    private const string Battle = "UIRoot/ui_battlemain(Clone)/";
    private const string Menu = "UIRoot/ui_main_menu(Clone)/";
    private const string Lobby = "UIRoot/ui_pvp_entry_choose(Clone)/";
    private const string Skill = "~~~~~~~~~~~~~ Actor:";

    // The arena job: the hub's arena shows rank 120 and one challenge left; the robot of rank 118 is challenged
    // and, on auto, beaten; back in the arena the rank is 118, the shop has the win's 10 points on its 60, and no
    // challenge is left, so a further one offers the code's box to buy times instead; the record tells of the
    // win and its replay plays the battle's skills again to the same win.
    [Fact]
    public void ArenaChallengeTakesTheRankAndItsReplayEndsTheSame()
    {
        using (GameProcess game = OpenHub())
        {
            game.Send("click " + Hub + "b_pvp1");
            Assert.NotEqual(-1f, game.WaitFor("b_rank_txt \"Rank 118\"", 5f));
            Assert.Contains("b_rank_txt \"120\"", game.Screen);
            Assert.Contains("b_times_txt \"<color=#ffffff>1</color>/5\"", game.Screen);
            game.Send("click " + Arena + "b_player_grid/b_t_playerItem(Clone)[2]/b_challenge_btn");
            Assert.NotEqual(-1f, game.WaitFor("ui_battlemain(Clone)", 10f));
            game.Send("click " + Battle + "b_autoBtn");
            Assert.NotEqual(-1f, game.WaitFor("b_item_title \"Arena victory\"", 30f));
            game.Send("click UIRoot/ui_realtime_pvp_win(Clone)/b_bg");
            Assert.NotEqual(-1f, game.WaitFor("b_rank_txt \"118\"", 10f));
            Assert.Contains("b_times_txt \"<color=#ff0000>0</color>/5\"", game.Screen);
            game.Send("click " + Arena + "b_shop_btn");
            Assert.NotEqual(-1f, game.WaitFor("b_cost_num_txt \"70\"", 5f));
            game.Send("click UIRoot/ui_arena_shop(Clone)/b_close_btn");
            game.Send("click " + Arena + "b_player_grid/b_t_playerItem(Clone)[1]/b_challenge_btn");
            Assert.NotEqual(-1f, game.WaitFor("No challenges left. Buy 5 more for 20 gold?", 3f));
            game.Send("click UIRoot/ui_common_box(Clone)/b_button_Grid/b_t_sure_item[2]/b_item");
            game.Send("click " + Arena + "b_record_btn");
            Assert.NotEqual(-1f, game.WaitFor("b_log_txt \"You beat Stone Guard and rose to rank 118.\"", 5f));
            game.Send("click UIRoot/ui_arena_battlerecord(Clone)/b_record_grid/b_t_recordItem(Clone)[1]/b_video_btn");
            Assert.NotEqual(-1f, game.WaitFor("ui_battlewin(Clone)", 40f));
            game.Quit();
            string[] parts = game.Log.Split("Start BattleRecord");
            Assert.Equal(4, Skills(parts[0]).Length);
            Assert.Equal(Skills(parts[0]), Skills(parts[1]));
            Assert.DoesNotContain("Exception:", game.Log);
        }
    }

    // The realtime job: the hub's second entry shows the season's sign-up, and signing up the code's tip; once
    // matching opens, the player's name, rank, points and line-up; a match counts up and, asked for the line-up
    // while matching, the code refuses; the seeded opponent is met, the player under the account's name; the
    // player's partner strikes the opponent's partner by hand, the rest on auto; the win panel lists the result's
    // points and the season page the new points and streak.
    [Fact]
    public void RealtimeMatchEndsOnTheWinPanelWithItsPoints()
    {
        using (GameProcess game = OpenHub())
        {
            game.Send("click " + Hub + "b_pvp2");
            Assert.NotEqual(-1f, game.WaitFor("b_sign_time \"Sign-up ends in", 5f));
            game.Send("click " + Realtime + "b_rule_node/b_sign_btn");
            Assert.NotEqual(-1f, game.WaitFor("Signed up for the season.", 2f));
            Assert.NotEqual(-1f, game.WaitFor("b_activity_time \"Matching ends in", 15f));
            Assert.Contains("b_my_point \"1000\"", game.Screen);
            Assert.Contains("b_my_name \"Ashen\"", game.Screen);
            Assert.Contains("b_name \"Reedwalker\"", game.Screen);
            game.Send("click " + Match + "b_match_btn");
            Assert.NotEqual(-1f, game.WaitFor("b_match_txt <ui_qunxiandabi_jiemian_pipeizhong>", 2f));
            game.Send("click " + Match + "b_partner_config_btn");
            Assert.NotEqual(-1f, game.WaitFor("The line-up can't be changed while matching.", 2f));
            Assert.NotEqual(-1f, game.WaitFor("b_left_name \"Ashen\"", 5f));
            Assert.NotEqual(-1f, game.WaitFor("b_roundTxt \"Round 3/30\"", 20f));
            Assert.NotEqual(-1f, game.WaitFor("<skill/skill_cut.png>", 5f));
            game.Send("touch [BattleActors]/m_partner_tobin(Clone)");
            game.Send("click " + Battle + "b_autoBtn");
            Assert.NotEqual(-1f, game.WaitFor("b_point_total_value \"15\"", 20f));
            Assert.Contains("b_item_title \"Base points\"", game.Screen);
            Assert.Contains("b_item_title \"Streak bonus\"", game.Screen);
            game.Send("click UIRoot/ui_realtime_pvp_win(Clone)/b_bg");
            Assert.NotEqual(-1f, game.WaitFor("b_my_point \"1015\"", 10f));
            Assert.Contains("b_my_curV \"1\"", game.Screen);
            game.Quit();
            Assert.Contains(Skill + "2 : release Skill:1004", game.Log);
            Assert.DoesNotContain("Exception:", game.Log);
        }
    }

    // Global PVP's job: the main menu's background opens the lobby; with two partners picked, a match cancelled
    // before the seed's seconds brings no battle; matched again, the battle loads through ui_pvp_matching and is won
    // on auto, and after its win panel the main menu shows without the lobby.
    [Fact]
    public void GlobalMatchFromTheMenuBackgroundIsWonAndACancelledOneHasNoBattle()
    {
        using (GameProcess game = GameProcess.NewRole(GameProcess.NewFolder()))
        {
            game.Send("click " + Menu + "b_menu");
            game.Send("wait 0.5");
            game.Send("click " + Menu + "b_menuback");
            game.Send("wait 0.5");
            game.Send("click " + Menu + "b_menu");
            game.Send("click " + Menu + "b_menubg3");
            Assert.NotEqual(-1f, game.WaitFor("ui_pvp_entry_choose(Clone)", 3f));
            game.Send("click " + Lobby + "b_ScrollView/b_partner_Grid/b_t_partner_item000/b_item");
            game.Send("click " + Lobby + "b_ScrollView/b_partner_Grid/b_t_partner_item001/b_item");
            Assert.NotEqual(-1f, game.WaitFor("b_name <rolename/name_tobin.png>", 2f));
            game.Send("click " + Lobby + "b_matching");
            Assert.NotEqual(-1f, game.WaitFor("b_match_desc \"Matching...\"", 2f));
            game.Send("click " + Lobby + "b_matching");
            Assert.NotEqual(-1f, game.WaitFor("b_match_desc \"Match\"", 2f));
            game.Send("wait 3");
            Assert.DoesNotContain("ui_pvp_matching", game.Send("screen"));
            game.Send("click " + Lobby + "b_matching");
            Assert.NotEqual(-1f, game.WaitFor("ui_pvp_matching(Clone)", 5f));
            Assert.NotEqual(-1f, game.WaitFor("ui_battlemain(Clone)", 10f));
            game.Send("click " + Battle + "b_autoBtn");
            Assert.NotEqual(-1f, game.WaitFor("ui_battlewin(Clone)", 30f));
            game.Send("click UIRoot/ui_battlewin(Clone)/b_hotArea");
            Assert.NotEqual(-1f, game.WaitFor("ui_main_menu(Clone)", 10f));
            Assert.DoesNotContain("ui_pvp_entry_choose", game.Screen);
            game.Quit();
            Assert.DoesNotContain("Exception:", game.Log);
        }
    }

    // A new role, Ashen, on the main menu with every system opened by the GM box, and the main scene's PVP hub opened.
    private static GameProcess OpenHub()
    {
        GameProcess game = GameProcess.NewRole(GameProcess.NewFolder(), "Ashen");
        game.Send("click UIRoot/Canvas/test/btn_debug");
        game.Send("type UIRoot/Canvas/test/m_panel/m_gm_input -激活所有系统");
        game.Send("click UIRoot/Canvas/test/m_panel/m_gm");
        game.Send("wait 1");
        game.Send("click s_map_mainmenu(Clone)/s_wujian_qunxiandahui");
        Assert.NotEqual(-1f, game.WaitFor("ui_pvpactive_main(Clone)", 5f));
        return game;
    }

    // The skills the battle's actors released, in order, as the log tells them.
    private static string[] Skills(string log)
    {
        return log.Split('\n').Where(l => l.Contains(Skill)).Select(l => l.Substring(l.IndexOf(Skill))).ToArray();
    }
}

// The rules the arena and realtime PVP jobs rest on, on the game's configs and proxies
// as the start leaves them; the panels' tips and boxes are read from the notifications they send.
public class PvpRuleTests : IDisposable
{
    private readonly List<OpenPanelMsg> m_opened = new List<OpenPanelMsg>();

    public PvpRuleTests()
    {
        Assert.True(ReconnectTests.s_Game.Value);
        Proxy<GameProxy>.Instance.ClearProxy();
        Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.OPEN_PANEL, n => m_opened.Add(n.Body as OpenPanelMsg));
    }

    public void Dispose()
    {
        Singleton<NotificationCenter>.instance.RemoveObserver(this);
    }

    // Times: with none left a challenge is not sent but the next buy is offered at ArenaBuyTimes' price of
    // that count (the 20th's past it); a buy fills the times up to the limit. The first-rank reward is the
    // lowest row the best rank reaches that is not yet taken; once taken, the next row is shown unreached.
    [Fact]
    public void NoTimesOffersTheNextBuyAndABuyFillsTheTimes()
    {
        ArenaProxy arena = Proxy<ArenaProxy>.Instance;
        Dispatch(serviceNo.s2c_get_arena_info, new s2c_get_arena_info { rank = 120, best_rank = 98, left_times = 0, have_buy_times = 1 });
        ui_arena_main.playerItem item = new GameObject("item").AddComponent<ui_arena_main.playerItem>();
        item.info = new p_arena_player_info { rank = 118, robot_name = "Stone Guard" };
        Invoke(item, "OnClickChallenge");
        Assert.Equal("No challenges left. Buy 5 more for 40 gold?", ((MsgBoxData)m_opened.Single().Body)._text);
        Assert.Equal((20, 400), (ArenaConfig.instance.GetTimesCost(1), ArenaConfig.instance.GetTimesCost(21)));

        arena.Info.left_times = 2;
        Dispatch(serviceNo.s2c_buy_arena_times, new s2c_buy_arena_times { code = e_code.ok });
        Assert.Equal((5, 2), (arena.Info.left_times, arena.Info.have_buy_times));

        TDStruct.ArenaFirstReward reward;
        Assert.True(ArenaConfig.instance.GetRewardId(98, new List<int>(), out reward));
        Assert.Equal((6001, 100), (reward.Reward_id, reward.Need_rank));
        Assert.False(ArenaConfig.instance.GetRewardId(98, new List<int> { 6001 }, out reward));
        Assert.Equal((6002, 50), (reward.Reward_id, reward.Need_rank));
    }

    // A refresh asks for ArenaShopRefresh's cost in its currency's words; the server takes the cost its seed
    // states for that row.
    [Fact]
    public void ShopRefreshAsksForTheRowsCostThatTheServerTakes()
    {
        GameObject view = Views.LoadView("ui_arena_shop");
        ui_arena_shop shop = (ui_arena_shop)ScriptTools.AutoBindScriptAndField(view, typeof(ui_arena_shop));
        Invoke(shop, "OnClickRefreshBtn");
        Assert.Equal("Refresh the shop for 20 arena points?", ((MsgBoxData)m_opened.Single().Body)._text);
        TDStruct.ArenaShopRefresh row = ArenaConfig.instance.GetShopRefreshCost();
        JToken cost = Seed("s2c_refresh_arena_shop")["cost"];
        Assert.Equal((row.Cost_type, row.Num), ((int)cost["score_type"], (int)cost["num"]));
    }

    // A pushed match timeout ends the matching with the code's tip, and the panel's match timer is hidden.
    [Fact]
    public void MatchTimeoutEndsTheMatching()
    {
        RealtimePvpProxy realtime = Proxy<RealtimePvpProxy>.Instance;
        Dispatch(serviceNo.s2c_get_realtime_pvp_info, new s2c_get_realtime_pvp_info { state1 = realtime_pvp_state.e_state_match, sign = 1 });
        Dispatch(serviceNo.s2c_realtime_pvp_match, new s2c_realtime_pvp_match { code = e_code.ok });
        Assert.True(realtime.IsMathing());
        GameObject view = Views.LoadView("ui_realtime_pvp_main");
        ui_realtime_pvp_main panel = (ui_realtime_pvp_main)ScriptTools.AutoBindScriptAndField(view, typeof(ui_realtime_pvp_main));
        panel.OnStartMatch(null);
        Dispatch(serviceNo.s2c_realtime_pvp_match_over_time, new s2c_realtime_pvp_match_over_time());
        panel.OnMatchTimeOut(null);
        Assert.False(realtime.IsMathing());
        Assert.Equal("No opponent was found. Try again later.", m_opened.Single(o => o.PanelName == "ui_show_words").Body);
        Assert.False(view.transform.Find("b_rank_node/b_my_partner/b_match_btn/b_match_time").gameObject.activeSelf);
    }

    // Out of season: signing up once sign-up has ended, or in the matching phase, is refused with the code's
    // tips; a match the server refuses as unsigned shows the code's tip and leaves the player not matching.
    [Fact]
    public void SigningAndMatchingOutOfSeasonAreRefusedWithTheCodesTips()
    {
        GameObject view = Views.LoadView("ui_realtime_pvp_main");
        ui_realtime_pvp_main panel = (ui_realtime_pvp_main)ScriptTools.AutoBindScriptAndField(view, typeof(ui_realtime_pvp_main));
        Dispatch(serviceNo.s2c_get_realtime_pvp_info, new s2c_get_realtime_pvp_info { state1 = realtime_pvp_state.e_state_group, sign = 0 });
        panel.OnBtnSign();
        Dispatch(serviceNo.s2c_get_realtime_pvp_info, new s2c_get_realtime_pvp_info { state1 = realtime_pvp_state.e_state_match, sign = 0 });
        panel.OnBtnSign();
        Dispatch(serviceNo.s2c_realtime_pvp_match, new s2c_realtime_pvp_match { code = e_code.e_score_match_player_unsigned });
        Assert.Equal(new[] { "Sign-up has ended.", "The season is under way: sign up for the next one.", "Sign up for the season before matching." },
            m_opened.Where(o => o.PanelName == "ui_show_words").Select(o => o.Body));
        Assert.False(Proxy<RealtimePvpProxy>.Instance.IsMathing());
    }

    // The points panels: a realtime win lists each positive part of s2c_realtime_pvp_result and totals all
    // three; a loss totals its base points, listed only when positive; an arena win lists Arena's win score.
    [Fact]
    public void PointsPanelsListTheResultsParts()
    {
        Dispatch(serviceNo.s2c_realtime_pvp_result, new s2c_realtime_pvp_result { base_score = 10, seq_score = 0, win_seq_score = 5 });
        Assert.Equal(new[] { "Base points 10", "Streak bonus 5", "total 15" }, Points("ui_realtime_pvp_win", typeof(ui_realtime_pvp_win), "InitOnlinePvP"));
        Assert.Equal(new[] { "Arena victory 10", "total 10" }, Points("ui_realtime_pvp_win", typeof(ui_realtime_pvp_win), "InitOfflinePvP"));
        Dispatch(serviceNo.s2c_realtime_pvp_result, new s2c_realtime_pvp_result { base_score = -8 });
        Assert.Equal(new[] { "total -8" }, Points("ui_realtime_pvp_fail", typeof(ui_realtime_pvp_fail), "InitOnlinePvP"));
    }

    // A server-driven battle's actor takes the server hero's stats: its fixed hurt bonus is that bonus, not its heal rate.
    [Fact]
    public void ServerHeroGivesTheBattleActorItsStats()
    {
        c_battle_actor_info hero = new c_battle_actor_info { attrib_info = new c_hero { att = 120, add_hurt_fixed = 30, add_heal_rate = 500 } };
        MethodInfo convert = typeof(PVPProxy).GetMethod("Convert_Actor_info", BindingFlags.NonPublic | BindingFlags.Instance, null,
            new[] { typeof(c_battle_actor_info), typeof(Battle.BattleSideType) }, null);
        BattleActorInfo actor = (BattleActorInfo)convert.Invoke(Proxy<PVPProxy>.Instance, new object[] { hero, Battle.BattleSideType.Left });
        Assert.Equal((120, 30), ((int)actor.attribInfo.att, (int)actor.attribInfo.add_hurt_fixed));
    }

    // The rows of a points panel's grid ("title value") and its total, after the panel's Init method ran.
    private static string[] Points(string prefab, Type panelType, string init)
    {
        GameObject view = Views.LoadView(prefab);
        Invoke(ScriptTools.AutoBindScriptAndField(view, panelType), init);
        Transform grid = view.transform.Find("b_point_grid");
        List<string> rows = new List<string>();
        for (int i = 0; i < grid.childCount; i++)
        {
            rows.Add(Text(grid.GetChild(i), "b_item_title") + " " + Text(grid.GetChild(i), "b_item_value"));
        }
        rows.Add("total " + Text(view.transform, "b_point_total_item/b_point_total_value"));
        return rows.ToArray();
    }

    private static string Text(Transform root, string path)
    {
        return root.Find(path).GetComponent<TMPro.TextMeshProUGUI>().text;
    }

    private static JToken Seed(string reply)
    {
        return JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed", "pvp.json")))[reply];
    }

    private static void Dispatch(serviceNo no, ProtoBuf.IExtensible message)
    {
        Singleton<NetDataMgr>.instance.m_Mrgs[no].Handle(message);
    }

    private static void Invoke(object target, string method)
    {
        target.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, null);
    }
}
