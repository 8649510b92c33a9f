using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Assets.Game.Proxy.Player;
using NetProtocal;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Views = UnityEngine.StandIn.Assets;

// The dungeon job from the main scene's gate: a dungeon not open yet is refused; the first stage of
// another starts its server-driven battle, whose boss bar opens the boss's skills; the battle is won on
// auto, and back at its stages the count has gone down and stage II is open. The 3 counts bought
// before it cost 20 of the 50 spirit stones.
public class DungeonTests
{
    private const string Choose = "UIRoot/ui_dungeon_choose(Clone)/";
    private const string Battle = "UIRoot/ui_battlemain(Clone)/";

    [Fact]
    public void AWonDungeonBattleSpendsACount()
    {
        using (GameProcess game = GameProcess.NewRole(GameProcess.NewFolder()))
        {
            // The GM box opens every system (the battle's auto among them), as in GmTests.
            game.Send("click UIRoot/Canvas/test/btn_debug");
            game.Send("type UIRoot/Canvas/test/m_panel/m_gm_input -激活所有系统");
            game.Send("click UIRoot/Canvas/test/m_panel/m_gm");
            Assert.NotEqual(-1f, game.WaitFor("-激活所有系统", 2f));
            game.Send("wait 2");
            game.Send("click s_map_mainmenu(Clone)/s_wujian_wanjiezhimen");
            Assert.NotEqual(-1f, game.WaitFor("ui_dungeon(Clone)", 5f));
            game.Send("click UIRoot/ui_dungeon(Clone)/b_ling_jie");
            Assert.NotEqual(-1f, game.WaitFor("b_text_temp \"This dungeon is not open yet.\"", 2f));
            Assert.DoesNotContain("ui_dungeon_choose(Clone)", game.Screen);

            game.Send("click UIRoot/ui_dungeon(Clone)/b_jing_yan");
            Assert.NotEqual(-1f, game.WaitFor("b_count \"3\"", 2f));
            game.Send("click " + Choose + "b_buy");
            Assert.NotEqual(-1f, game.WaitFor("b_text \"是否花费20灵石购买3次挑战次数？\"", 2f));
            game.Send("click UIRoot/ui_common_box(Clone)/b_button_Grid/b_t_sure_item[1]/b_item");
            Assert.NotEqual(-1f, game.WaitFor("b_count \"6\"", 2f));
            game.Send("click " + Choose + "b_stage_grid/b_t_stage_item001/b_challenge");
            Assert.NotEqual(-1f, game.WaitFor("b_bossicon <headicon/head_m_mist_wolf.png>", 15f));
            game.Send("click " + Battle + "b_boss/b_boss_skill_grid/b_t_boss_skill_icon");
            Assert.NotEqual(-1f, game.WaitFor("b_desc \"Bites one enemy.\"", 2f));
            game.Send("click UIRoot/ui_dungeon_boss(Clone)/b_reset_layer/b_close");
            game.Send("click " + Battle + "b_autoBtn");
            Assert.NotEqual(-1f, game.WaitFor("ui_battlewin(Clone)", 30f));
            game.Send("click UIRoot/ui_battlewin(Clone)/b_hotArea");
            Assert.NotEqual(-1f, game.WaitFor("b_count \"5\"", 10f));
            Assert.Contains("b_name \"Quiet Pool II\"\n        b_energy \"12\"\n        b_challenge [button]", game.Screen.Replace("\r", ""));
            game.Send("click " + Choose + "b_close");
            game.Send("click UIRoot/ui_dungeon(Clone)/b_close");
            Assert.NotEqual(-1f, game.WaitFor("b_text \"30\"", 3f));
            game.Quit();
            Assert.DoesNotContain("Exception:", game.Log);
        }
    }
}

// The rules the dungeon job rests on, on the game's configs and proxies as the start leaves them; the
// panels' tips and opens are read from the notifications they send.
public class DungeonRuleTests : IDisposable
{
    private readonly List<OpenPanelMsg> m_opened = new List<OpenPanelMsg>();
    private readonly List<GameObject> m_views = new List<GameObject>();

    public DungeonRuleTests()
    {
        Assert.True(ReconnectTests.s_Game.Value);
        Proxy<GameProxy>.Instance.ClearProxy();
        // The scene object Main, its taps let through as after the start (Awake only: no frames run).
        m_views.Add(new GameObject("UIRoot"));
        m_views[0].AddComponent<Main>().m_zhengdangflag = false;
        // ViewControl's empty stack, as its Init makes it, for the panels' DoBack.
        FieldInfo stack = typeof(ViewControl).GetField("m_stack_ui", BindingFlags.NonPublic | BindingFlags.Instance);
        stack.SetValue(ViewControl.instance, stack.GetValue(ViewControl.instance) ?? new Stack<BaseUIPanel>());
        Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.OPEN_PANEL, n => m_opened.Add(n.Body as OpenPanelMsg));
    }

    public void Dispose()
    {
        Singleton<NotificationCenter>.instance.RemoveObserver(this);
        foreach (GameObject view in m_views)
        {
            UnityEngine.Object.DestroyImmediate(view);
        }
    }

    // Before its open time a dungeon is refused with the tip and its stages stay shut; past its end
    // time the stages open and new times are asked, which replace the old ones and open them again.
    [Fact]
    public void ADungeonOutOfItsOpenTimeIsRefusedOrAsksForItsNewTimes()
    {
        TimerManager.instance.UpdateServerTime(1000000000L * 1000);
        Dispatch(serviceNo.s2c_get_dungeon_info, new s2c_get_dungeon_info { dungeons = { Info(2, 3, 1100000000, 1200000000), Info(7, 3, 0, 1000) } });
        GameObject view = Panel<ui_dungeon>("ui_dungeon");
        Click(view, "b_ling_jie");
        Assert.Equal(new object[] { "This dungeon is not open yet." }, m_opened.Select(o => o.Body));

        Click(view, "b_fa_bao");
        Assert.Equal(DungeonType.e_fa_bao, m_opened.Last(o => o.PanelName == "ui_dungeon_choose").Body);
        Dispatch(serviceNo.s2c_get_dungeon_time, new s2c_get_dungeon_time { time = new p_time { open_time = 0, end_time = 1200000000 } });
        Assert.Equal(1200000000, Proxy<DungeonProxy>.Instance.GetDungeonInfo(DungeonType.e_fa_bao).time.end_time);
        Assert.Equal(2, m_opened.Count(o => o.PanelName == "ui_dungeon_choose"));
    }

    // A challenge's reply spends a count of the type that holds it (the four element dungeons share
    // one), won or lost; a win that unlocks the next stage advances the dungeon; a refusal spends none.
    // With no count left the chooser offers the next purchase, which adds its row's counts, until the
    // day's purchases are used up.
    [Fact]
    public void ChallengesSpendTheSharedCountAndPurchasesAddTheirRowsCounts()
    {
        DungeonProxy proxy = Proxy<DungeonProxy>.Instance;
        Dispatch(serviceNo.s2c_get_dungeon_info, new s2c_get_dungeon_info { dungeons = { Info(3, 2, 0, int.MaxValue), Info(4, 0, 0, int.MaxValue) } });
        proxy.c2s_challenge((int)DungeonType.e_yuan_shu_huo, 1);
        Dispatch(serviceNo.s2c_challenge, new s2c_challenge { code = e_code.e_dungeon_unlock_next });
        Dispatch(serviceNo.s2c_challenge, new s2c_challenge { code = e_code.e_dungeon_challenge_count_not_enough });
        Dispatch(serviceNo.s2c_challenge, new s2c_challenge { code = e_code.e_dungeon_failed });
        Assert.Equal((0, 0), (proxy.GetDungeonInfo(DungeonType.e_yuan_shu_di).challenge_count, proxy.GetDungeonInfo(DungeonType.e_yuan_shu_huo).challenge_count));
        Assert.Equal(2, proxy.GetDungeonInfo(DungeonType.e_yuan_shu_huo).pos);
        Assert.Equal("副本挑戰次數不足", m_opened.Single().Body);

        GameObject view = Panel<ui_dungeon_choose>("ui_dungeon_choose", DungeonType.e_yuan_shu_huo);
        Click(view, "b_stage_grid/b_t_stage_item002/b_challenge");
        Buy("是否花费20灵石购买3次挑战次数？");
        Assert.Equal("3", view.transform.Find("b_count").GetComponent<TextMeshProUGUI>().text);
        Click(view, "b_buy");
        Buy("是否花费40灵石购买3次挑战次数？");
        Assert.Equal((6, 2), (proxy.GetDungeonInfo(DungeonType.e_yuan_shu_di).challenge_count, proxy.GetDungeonInfo(DungeonType.e_yuan_shu_di).buy_count));
        Click(view, "b_buy");
        Assert.Equal(new object[] { "Challenges bought.", "Challenges bought.", "今日购买次数已用完" }, m_opened.Where(o => o.PanelName == "ui_show_words").Skip(1).Select(o => o.Body));
    }

    // The line-up saved for a dungeon comes back with its info, less the partners no longer owned;
    // the editor shows it, and what it saves is the dungeon's line-up from then on.
    [Fact]
    public void TheSavedLineUpComesBackLessThePartnersNoLongerOwned()
    {
        DungeonProxy proxy = Proxy<DungeonProxy>.Instance;
        List<PartnerInfo> partners = Proxy<PlayerProxy>.Instance.PlayerInfo.partnerList;
        partners.Clear();
        partners.Add(new PartnerInfo(new p_partner { id = 1001, partner_id = 201, star = 1, skin = 201 }));
        partners.Add(new PartnerInfo(new p_partner { id = 1002, partner_id = 202, star = 2, skin = 202 }));
        p_dungeon_info saved = Info(1, 3, 0, int.MaxValue);
        saved.formation.partner_pos.Add(new p_partner_pos { partner_unique_id = 1009, formation_pos = 2 });
        saved.formation.partner_pos.Add(new p_partner_pos { partner_unique_id = 1002, formation_pos = 3 });
        Dispatch(serviceNo.s2c_get_dungeon_info, new s2c_get_dungeon_info { dungeons = { saved } });
        p_dungeon_info info = proxy.GetDungeonInfo(DungeonType.e_jing_yan);
        Assert.Equal(new long[] { 0, 1002 }, info.formation.partner_pos.Select(p => p.partner_unique_id));

        info.mGroupType = ui_dungeon_change_GroupType.e_dungeon;
        GameObject view = Panel<ui_dungeon_change>("ui_dungeon_change", info);
        Assert.Equal(new[] { false, true, false, false }, Slots(view));
        Click(view, "b_bottom_sv/b_bottom/b_t_partner001");
        Assert.Equal(new[] { true, true, false, false }, Slots(view));
        Click(view, "b_save");
        Dispatch(serviceNo.s2c_save_formation, new s2c_save_formation());
        Assert.Equal(new long[] { 1001, 1002 }, proxy.GetDungeonInfo(DungeonType.e_jing_yan).formation.partner_pos.Select(p => p.partner_unique_id));
        partners.Clear();
    }

    // Which of the editor's four top slots hold a partner.
    private static bool[] Slots(GameObject view)
    {
        return Enumerable.Range(0, 4).Select(i => view.transform.Find("b_top_sv/b_content/b_t_top_item00" + i + "/b_have").gameObject.activeSelf).ToArray();
    }

    // Confirms the purchase box that the chooser opened, and answers it.
    private void Buy(string text)
    {
        MsgBoxData box = (MsgBoxData)m_opened.Last(o => o.PanelName == "ui_common_box").Body;
        Assert.Equal(text, box._text);
        box._list_call_back[0]._call_back(box);
        Dispatch(serviceNo.s2c_buy_dungeon_challenge_count, new s2c_buy_dungeon_challenge_count());
    }

    private GameObject Panel<T>(string name, object body = null) where T : BaseUIPanel
    {
        GameObject view = Views.LoadView(name);
        m_views.Add(view);
        T panel = (T)ScriptTools.AutoBindScriptAndField(view, typeof(T));
        panel.AddComponentEvents();
        panel.RegNotifacationAndHandler();
        if (body != null)
        {
            panel.OnRefreshPanel(body);
        }
        return view;
    }

    private static void Click(GameObject view, string path)
    {
        view.transform.Find(path).GetComponent<Button>().onClick.Invoke();
    }

    private static p_dungeon_info Info(int type, int count, int open, int end)
    {
        return new p_dungeon_info { type_id = type, challenge_count = count, time = new p_time { open_time = open, end_time = end }, formation = new p_formation() };
    }

    private static void Dispatch(serviceNo no, ProtoBuf.IExtensible message)
    {
        Singleton<NetDataMgr>.instance.m_Mrgs[no].Handle(message);
    }
}
