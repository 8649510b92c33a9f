using System;
using System.Collections.Generic;
using System.Linq;
using NetProtocal;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Views = UnityEngine.StandIn.Assets;

// The mail, friends and sign-in jobs from the main menu, and the rules of their proxies and panels.
public class MailTests
{
    private const string Mail = "UIRoot/ui_mail(Clone)/";
    private const string Friends = "UIRoot/ui_friend_main(Clone)/";
    private const string Sign = "UIRoot/ui_sign_in(Clone)/b_sign_grid/b_t_sign_item";

    // The mail job: the seeded list, the first mail read and its rewards taken (the pop-up, the mail
    // marked taken, a second take refused by the code); then the server's new mail and deleted one;
    // back at the main menu the top bar holds the mail's gold.
    [Fact]
    public void TakingAMailsRewardShowsItAndMarksTheMailTaken()
    {
        using (GameProcess game = GameProcess.NewRole(GameProcess.NewFolder()))
        {
            game.Send("click UIRoot/ui_main_menu(Clone)/b_mail_btn");
            Assert.NotEqual(-1f, game.WaitFor("b_get_one_Text \"Claim\"", 5f));
            Assert.Contains("b_mail_desc \"Welcome to the valley, traveller. Here is something for the road.\"", game.Screen);
            Assert.Contains("b_title \"Notice\"", game.Screen);
            game.Send("click " + Mail + "b_get_one");
            Assert.NotEqual(-1f, game.WaitFor("b_title \"Mail reward\"", 5f));
            Assert.Contains("b_get_one_Text \"Claimed\"", game.Screen);
            Assert.Contains(Lines("b_countTxt \"200\"", "          b_nameTxt \"Gold\""), game.Screen);
            game.Send("click " + Mail + "b_get_one");
            Assert.NotEqual(-1f, game.WaitFor("b_title \"Lantern Festival\"", 15f));
            Assert.DoesNotContain("\"Notice\"", game.Screen);
            game.Send("click UIRoot/ui_reward(Clone)/b_sure");
            game.Send("click " + Mail + "b_close");
            Assert.NotEqual(-1f, game.WaitFor("b_text \"1200\"", 3f));
            game.Quit();
            Assert.Single(game.Log.Split("######## c2s_get_mail_rewards").Skip(1));
        }
    }

    // The friends job: agreeing to the seeded application adds the player to the friend list; a
    // nickname typed into ui_friend_add is found and the request sent.
    [Fact]
    public void AgreeingToAnApplicationAddsTheFriend()
    {
        using (GameProcess game = GameProcess.NewRole(GameProcess.NewFolder()))
        {
            game.Send("click UIRoot/ui_main_menu(Clone)/b_menu");
            Assert.NotEqual(-1f, game.WaitFor("<ui_mainmenu_button_haoyou>", 2f));
            string before = game.Screen.Substring(0, game.Screen.IndexOf("<ui_mainmenu_button_haoyou>"));
            int item = before.Split("b_t_menu_item(Clone)").Length - 1;
            game.Send("click UIRoot/ui_main_menu(Clone)/b_menu_Grid/b_t_menu_item(Clone)[" + item + "]/b_item_bt");
            Assert.NotEqual(-1f, game.WaitFor("ui_friend_main(Clone)", 5f));
            game.Send("click " + Friends + "b_left_grid/b_t_page_item[3]/b_page_bg");
            Assert.NotEqual(-1f, game.WaitFor("b_friend_name \"Quietbrook\"", 5f));
            game.Send("click " + Friends + "b_friend_apply_view/b_friend_apply_grid/b_t_apply_item[1]/b_btn_agree");
            Assert.NotEqual(-1f, game.WaitFor(Lines("b_friend_level \"3\"", "          b_result_success"), 5f));
            game.Send("click " + Friends + "b_left_grid/b_t_page_item[2]/b_page_bg");
            Assert.NotEqual(-1f, game.WaitFor("b_friend_up_limit \"3/50\"", 5f));
            Assert.Contains("b_friend_name \"Quietbrook\"", game.Screen);

            game.Send("click " + Friends + "b_btn_add_friend");
            Assert.NotEqual(-1f, game.WaitFor("ui_friend_add(Clone)", 5f));
            game.Send("type UIRoot/ui_friend_add(Clone)/b_InputField Mossback");
            game.Send("click UIRoot/ui_friend_add(Clone)/b_btn_detect");
            Assert.NotEqual(-1f, game.WaitFor("b_detect_result \"Player found. You can send a request.\"", 5f));
            game.Send("click UIRoot/ui_friend_add(Clone)/b_btn_sure");
            Assert.NotEqual(-1f, game.WaitFor("b_text_temp \"Friend request sent.\"", 5f));
            Assert.DoesNotContain("ui_friend_add(Clone)", game.Screen);
        }
    }

    // The sign-in job from the main scene: today's reward shows, is credited to the top bar's gold and
    // the day is marked; clicking the signed day or tomorrow's sends nothing more.
    [Fact]
    public void SigningTodayShowsTheRewardAndMarksTheDay()
    {
        using (GameProcess game = GameProcess.NewRole(GameProcess.NewFolder()))
        {
            game.Send("click s_map_mainmenu(Clone)/s_zjm_fengling");
            Assert.NotEqual(-1f, game.WaitFor("b_num \"500\"", 5f));
            game.Send("click " + Sign + "[1]/b_bg_click");
            Assert.NotEqual(-1f, game.WaitFor("b_nameTxt \"Gold\"", 5f));
            Assert.NotEqual(-1f, game.WaitFor("b_text \"1500\"", 3f));
            Assert.Contains(Lines("b_num \"500\"", "        b_signed"), game.Screen);
            Assert.Contains(Lines("b_num \"5\"", "        b_tips"), game.Screen);
            game.Send("click " + Sign + "[1]/b_bg_click");
            game.Send("click " + Sign + "[2]/b_bg_click");
            game.Send("wait 1");
            game.Quit();
            Assert.Single(game.Log.Split("######## c2s_sign").Skip(1));
        }
    }

    private static string Lines(params string[] lines)
    {
        return string.Join(Environment.NewLine, lines);
    }

}

// The rules the mail, friends and sign-in jobs rest on, on the game's configs and proxies as the start
// leaves them; the panels' tips and closes are read from the notifications they send.
public class MailRuleTests : IDisposable
{
    private readonly List<OpenPanelMsg> m_opened = new List<OpenPanelMsg>();
    private readonly List<object> m_closed = new List<object>();

    public MailRuleTests()
    {
        Assert.True(ReconnectTests.s_Game.Value);
        Proxy<GameProxy>.Instance.ClearProxy();
        Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.OPEN_PANEL, n => m_opened.Add(n.Body as OpenPanelMsg));
        Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.CLOSE_PANEL, n => m_closed.Add(n.Body));
    }

    public void Dispose()
    {
        Singleton<NotificationCenter>.instance.RemoveObserver(this);
    }

    // A read marks only the mails that were asked for, and only on ok; a take marks the asked mails
    // taken and read except the failed ones, whose rewards stay out of the pop-up; a pushed mail
    // replaces its old copy or joins the list, a deleted one leaves it.
    [Fact]
    public void ReadAndTakenStatesFollowTheRepliesForTheAskedMails()
    {
        MailProxy mail = Proxy<MailProxy>.Instance;
        Dispatch(serviceNo.s2c_mail_list, new s2c_mail_list { mails = { NewMail(1), NewMail(2), NewMail(3) } });
        mail.c2s_read_mail(new List<long> { 1 });
        Dispatch(serviceNo.s2c_read_mail, new s2c_read_mail { code = e_code.e_mail_not_found });
        Assert.Equal(0, mail.GetMailData(1).read_state);
        Dispatch(serviceNo.s2c_read_mail, new s2c_read_mail { code = e_code.ok });
        Assert.Equal(new[] { 1, 0, 0 }, mail.GetCacheData().mails.Select(m => m.read_state));
        m_opened.Clear();

        mail.c2s_get_mail_rewards(new List<long> { 2, 3 });
        Dispatch(serviceNo.s2c_get_mail_rewards, new s2c_get_mail_rewards { failed_mail_ids = { 3 } });
        Assert.Equal((1, 1), (mail.GetMailData(2).reward_state, mail.GetMailData(2).read_state));
        Assert.Equal((0, 0), (mail.GetMailData(3).reward_state, mail.GetMailData(3).read_state));
        Assert.Equal("Some attachments were already taken.", m_opened.Single(o => o.PanelName == "ui_show_words").Body);
        ui_reward.C_reward reward = (ui_reward.C_reward)m_opened.Single(o => o.PanelName == "ui_reward").Body;
        Assert.Equal(new long[] { 41001 }, reward._list.Select(r => r.uid));
        Assert.Equal(20, reward._list[0].num);

        Dispatch(serviceNo.s2c_deleted_mail, new s2c_deleted_mail { mail_id = 1 });
        Dispatch(serviceNo.s2c_update_mail_list, new s2c_update_mail_list { mails = { NewMail(3, 1), NewMail(4) } });
        Assert.Equal(new long[] { 2, 3, 4 }, mail.GetCacheData().mails.Select(m => m.mail_id));
        Assert.Equal(1, mail.GetMailData(3).reward_state);
    }

    // A gift is refused with a tip when no times are left or when it was already sent or collected;
    // a pushed state changes the friend's row data and its place in the list.
    [Fact]
    public void DonatingIsRefusedWithNoTimesLeftOrWhenAlreadyDone()
    {
        FriendProxy friends = Proxy<FriendProxy>.Instance;
        Dispatch(serviceNo.s2c_get_friend_list, new s2c_get_friend_list { left_donate_times = 0, friend_list = { NewFriend(1, e_donate_state.default_donate), NewFriend(2, e_donate_state.can_donate) } });
        Assert.Equal(new long[] { 2, 1 }, friends.mGameFriendList.Select(f => f.friend_id));
        GameObject row = Views.LoadView("ui_friend_main").transform.Find("b_t_friend_item").gameObject;
        var item = (ui_friend_main.friend_item)ScriptTools.AutoBindScriptAndField(row, typeof(ui_friend_main.friend_item), true);
        item.Init(friends.mGameFriendList[1]);
        item.OnGiveStrength(item.b_btn_give);
        Dispatch(serviceNo.s2c_refresh_donate_info, new s2c_refresh_donate_info { left_donate_times = 1 });
        item.OnGiveStrength(item.b_btn_give);
        Dispatch(serviceNo.s2c_refresh_donate_state, new s2c_refresh_donate_state { friend_id = 2, donate_state = e_donate_state.have_donate });
        Dispatch(serviceNo.s2c_refresh_donate_state, new s2c_refresh_donate_state { friend_id = 1, donate_state = e_donate_state.all_donate });
        item.OnGiveStrength(item.b_btn_give);
        Assert.Equal(new[] { "No gifts left today.", "Already done today." }, m_opened.Select(o => o.Body));
        Assert.Equal(new long[] { 1, 2 }, friends.mGameFriendList.Select(f => f.friend_id));
        Assert.Equal(1, friends.mRemainDonateNum);
    }

    // An empty nickname is not checked; a check waits a second before the next; a nickname that does
    // not exist or is already a friend is refused and the request can't be sent; a found one can,
    // until the text changes.
    [Fact]
    public void RefusedNicknameCannotBeApplied()
    {
        GameObject view = Views.LoadView("ui_friend_add");
        var panel = (ui_friend_add)ScriptTools.AutoBindScriptAndField(view, typeof(ui_friend_add));
        InputField input = view.transform.Find("b_InputField").GetComponent<InputField>();
        TMPro.TextMeshProUGUI result = view.transform.Find("b_detect_result").GetComponent<TMPro.TextMeshProUGUI>();
        panel.OnRefreshPanel(null);
        panel.OnDetect();
        input.text = "Nobody";
        panel.OnDetect();
        panel.OnDetect();
        Assert.Equal(new[] { "Please enter a nickname.", "Please wait a moment before checking again." }, m_opened.Select(o => o.Body));

        panel.OnRefresh(new Notification { Body = e_code.e_nickname_not_exists });
        Assert.Equal("No player goes by that nickname.", result.text);
        panel.OnSure();
        panel.OnRefresh(new Notification { Body = e_code.e_is_my_friend });
        Assert.Equal("You are already friends.", result.text);
        panel.OnSure();
        Assert.Empty(m_closed);
        panel.OnRefresh(new Notification { Body = e_code.ok });
        input.text = "Nobody2";
        panel.OnSure();
        Assert.Empty(m_closed);
        panel.OnRefresh(new Notification { Body = e_code.ok });
        panel.OnSure();
        Assert.Equal(new object[] { "ui_friend_add" }, m_closed);
    }

    // Signing counts the day once: a second reply for an already signed day leaves it as it is.
    [Fact]
    public void SignedDayIsNotCountedAgain()
    {
        SignInProxy sign = Proxy<SignInProxy>.Instance;
        Dispatch(serviceNo.s2c_get_sign_info, new s2c_get_sign_info { day = 3, is_sign = 0 });
        Dispatch(serviceNo.s2c_sign, new s2c_sign());
        Assert.Equal((4, 1), (sign.GetCacheData().day, sign.GetCacheData().is_sign));
        Dispatch(serviceNo.s2c_sign, new s2c_sign());
        Assert.Equal((4, 1), (sign.GetCacheData().day, sign.GetCacheData().is_sign));
    }

    private static void Dispatch(serviceNo no, ProtoBuf.IExtensible message)
    {
        Singleton<NetDataMgr>.instance.m_Mrgs[no].Handle(message);
    }

    private static p_mail_list NewMail(long id, int taken = 0)
    {
        return new p_mail_list { mail_id = id, mail_base_id = 1, read_state = 0, reward_state = taken, rewards = { new p_reward_msg { reward_type = e_reward_type.gold1, num = 10 * (int)id } } };
    }

    private static p_friend NewFriend(long id, e_donate_state state)
    {
        return new p_friend { friend_id = id, nickname = "F" + id, lv = 1, donate_state = state };
    }
}
