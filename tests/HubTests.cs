using System;
using System.IO;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

// The main menu hub and its exp room, energy purchase and choose-a-gift jobs.
public class HubTests : IDisposable
{
    private const string Menu = "UIRoot/ui_main_menu(Clone)";
    private const string Item = Menu + "/b_menu_Grid/b_t_menu_item(Clone)";
    private const string Scene = "s_map_mainmenu(Clone)";
    private const string Setting = "UIRoot/ui_setting(Clone)/root";
    private const string Room = "UIRoot/ui_exp_room(Clone)";
    private const string Slot = Room + "/b_middle_grid/b_t_middle_item";
    private const string Box = "UIRoot/ui_common_box(Clone)/b_button_Grid/b_t_sure_item";
    private const string Energy = "UIRoot/ui_common_top(Clone)/b_top_Grid/b_t_top_item(Clone)[3]/b_add";
    private const string Give = "UIRoot/ui_deseno_give(Clone)";

    // The configs the rule tests load are made anew for whoever loads them next.
    public void Dispose()
    {
        Singleton<EnergyBuyConfig>.Destory();
        Singleton<EnergyBaseConfig>.Destory();
        Singleton<ExpTrainConfig>.Destory();
        Singleton<ExpUpConfig>.Destory();
        Singleton<TimerManager>.Destory();
        Player.Reset();
    }

    // The hub: the top bar shows the seeded currencies; the menu opens with its ten items and an item
    // opens its panel, which closes back to the menu.
    [Fact]
    public void MenuOpensItsPanelsAndTopBarShowsTheCurrencies()
    {
        using (GameProcess game = GameProcess.NewRole(GameProcess.NewFolder()))
        {
            Assert.NotEqual(-1f, game.WaitFor("b_text \"100/120\"", 2f));
            Assert.Contains("b_text \"50\"", game.Screen);
            Assert.Contains("b_text \"1000\"", game.Screen);
            game.Send("click " + Menu + "/b_menu");
            Assert.NotEqual(-1f, game.WaitFor("b_item <ui_mainmenu_button_settings>", 2f));
            Assert.Equal(11, game.Screen.Split("b_t_menu_item").Length - 1);
            game.Send("click " + Item + "[10]/b_item_bt");
            Assert.NotEqual(-1f, game.WaitFor("b_account_id \"player1\"", 2f));
            game.Send("click " + Setting + "/b_closeBtn");
            game.Send("wait 0.5");
            string screen = game.Send("screen");
            game.Quit();
            Assert.DoesNotContain("ui_setting", screen);
            Assert.Contains("b_name \"Hero\"", screen);
            Assert.DoesNotContain("Exception:", game.Log);
        }
    }

    // Red points: the seeded tips badge the choose-a-gift button and, in the menu, the exp room; seeing
    // the gifts clears the first, collecting the exp clears the second (the server's update_red_tip).
    [Fact]
    public void RedPointsShowUntilTheirCauseIsSeen()
    {
        using (GameProcess game = GameProcess.NewRole(GameProcess.NewFolder()))
        {
            Assert.NotEqual(-1f, game.WaitFor("b_red_give", 2f));
            Assert.Contains("b_red_menu", game.Screen);
            game.Send("click " + Menu + "/b_choose_give");
            Assert.NotEqual(-1f, game.WaitFor("ui_deseno_give(Clone)", 3f));
            game.Send("click " + Give + "/b_closeBtn");
            game.Send("click " + Menu + "/b_menu");
            Assert.NotEqual(-1f, game.WaitFor("b_item <ui_mainmenu_button_settings>", 2f));
            Assert.DoesNotContain("b_red_give", game.Screen);
            Assert.Contains("b_item <ui_mainmenu_button_liangongfang>" + Environment.NewLine + "        b_red_point", game.Screen);
            game.Send("click " + Item + "[9]/b_item_bt");
            Assert.NotEqual(-1f, game.WaitFor("b_partner_exp \"300\"", 3f));
            game.Send("click " + Slot + "[1]/b_partner_info/b_buttons/b_click");
            Assert.NotEqual(-1f, game.WaitFor("b_partner_exp \"0\"", 3f));
            game.Send("click " + Room + "/b_back");
            game.Send("click " + Menu + "/b_menu");
            Assert.NotEqual(-1f, game.WaitFor("b_item <ui_mainmenu_button_settings>", 2f));
            Assert.DoesNotContain("b_red_point", game.Screen.Substring(0, game.Screen.IndexOf("    b_mainback")));
            Assert.DoesNotContain("b_red_menu", game.Screen);
        }
    }

    // Settings: the quality toggles are a group (picking low unticks middle, a second click keeps it
    // on); music volume, mute and quality are saved when the panel closes and read back at the next
    // start; switching the account logs out through the SDK and signs in again to the main menu.
    [Fact]
    public void SettingsAreKeptAcrossStartsAndSwitchAccountSignsInAgain()
    {
        string folder = GameProcess.NewFolder();
        using (GameProcess game = GameProcess.NewRole(folder))
        {
            game.Send("click " + Menu + "/b_setting");
            Assert.NotEqual(-1f, game.WaitFor("ui_setting(Clone)", 2f));
            game.Send("click " + Setting + "/b_picture_view/b_tog_low");
            game.Send("click " + Setting + "/b_picture_view/b_tog_low");
            string quality = game.Send("screen");
            Assert.Contains("b_tog_low [toggle on]", quality);
            Assert.Contains("b_tog_middle [toggle off]", quality);
            game.Send("click " + Setting + "/b_page_audio");
            game.Send("slide " + Setting + "/b_audio_view/b_slider_music 0.3");
            game.Send("click " + Setting + "/b_audio_view/b_toggle_mute");
            game.Send("click " + Setting + "/b_closeBtn");
            game.Quit();
        }
        using (GameProcess game = GameProcess.Start(folder))
        {
            Assert.NotEqual(-1f, game.WaitFor("b_name \"Hero\"", 10f));
            game.Send("click " + Menu + "/b_setting");
            Assert.NotEqual(-1f, game.WaitFor("b_tog_low [toggle on]", 2f));
            Assert.Contains("b_tog_middle [toggle off]", game.Screen);
            game.Send("click " + Setting + "/b_page_audio");
            string audio = game.Send("screen");
            Assert.Contains("b_slider_music [slider 0.3]", audio);
            Assert.Contains("b_toggle_mute [toggle on]", audio);
            game.Send("click " + Setting + "/b_btn_switch_account");
            game.Send("wait 2");
            Assert.DoesNotContain("ui_main_menu", game.Send("screen"));
            Assert.NotEqual(-1f, game.WaitFor("b_name \"Hero\"", 20f));
            game.Quit();
            Assert.Equal(2, game.Log.Split("[sdk] EnterGame Hero").Length - 1);
        }
    }

    // Function unlock: the PVP hub (SystemActive 1017) opens once the PVE map's first trigger (1, the
    // signpost's bubble at the born node) is done. A new player's click on it does nothing; after the first
    // visit to the map the main menu shows it, its unlock animation holds the clicks when the menu shows
    // again, then the main scene's click opens the hub; the state is saved (c2s_update_system_active), so a
    // new device signs in with it open.
    [Fact]
    public void PvpHubUnlocksOnTheFirstMapVisitAndComesBackAtLogin()
    {
        string folder = GameProcess.NewFolder();
        using (GameProcess game = GameProcess.NewRole(folder))
        {
            game.Send("click " + Scene + "/s_wujian_qunxiandahui");
            game.Send("wait 1");
            string screen = game.Send("screen");
            Assert.DoesNotContain("b_Image2", screen);
            Assert.DoesNotContain("ui_pvpactive_main", screen);
            BranchTaskTests.EnterMapAsNewPlayer(game);
            game.Send("click " + Box + "[2]/b_item");
            game.Send("click " + Menu + "/b_back");
            Assert.NotEqual(-1f, game.WaitFor("b_Image2", 10f));
            game.Send("click " + Menu + "/b_menu");
            Assert.NotEqual(-1f, game.WaitFor("b_item <ui_mainmenu_button_liangongfang>", 2f));
            game.Send("click " + Item + "[9]/b_item_bt");
            Assert.NotEqual(-1f, game.WaitFor("ui_exp_room(Clone)", 3f));
            game.Send("click " + Room + "/b_back");
            Assert.NotEqual(-1f, game.WaitFor("b_Image2", 2f));
            Assert.Contains("refused, the EventSystem is off", game.Send("click " + Menu + "/b_menuback"));
            game.Send("wait 1.5");
            game.Send("click " + Scene + "/s_wujian_qunxiandahui");
            Assert.NotEqual(-1f, game.WaitFor("ui_pvpactive_main(Clone)", 3f));
            game.Quit();
            Assert.DoesNotContain("Exception:", game.Log);
        }
        using (GameProcess game = GameProcess.Start(GameProcess.NewFolder(), ("GAME_SERVER_DATA", Path.Combine(folder, "gameserver.json"))))
        {
            Assert.NotEqual(-1f, game.WaitFor("b_name \"Hero\"", 15f));
            Assert.Contains("b_Image2", game.Screen);
        }
    }

    // The exp room: slot 1's settled exp is collected (Sela reaches level 2 by PartnerLv) and the slot
    // trains again; Sela, already in slot 1, is not put in again, and unlocking slot 4 without its
    // 5000 gold shows the code's box: neither sends a request.
    [Fact]
    public void ExpRoomCollectsASlotsExp()
    {
        using (GameProcess game = GameProcess.NewRole(GameProcess.NewFolder()))
        {
            game.Send("click " + Menu + "/b_menu");
            Assert.NotEqual(-1f, game.WaitFor("b_item <ui_mainmenu_button_liangongfang>", 2f));
            game.Send("click " + Item + "[9]/b_item_bt");
            Assert.NotEqual(-1f, game.WaitFor("b_partner_exp \"300\"", 3f));
            Assert.Contains("b_name \"Sela\"", game.Screen);
            Assert.Contains("b_hb_lv \"1\"", game.Screen);
            game.Send("click " + Slot + "[1]/b_partner_info/b_buttons/b_click");
            Assert.NotEqual(-1f, game.WaitFor("b_hb_lv \"2\"", 3f));
            Assert.Contains("b_partner_exp \"0\"", game.Screen);
            Assert.Contains("b_partner_time \"07:5", game.Screen);
            game.Send("click " + Slot + "[1]/b_partner_info/b_buttons/b_change");
            Assert.NotEqual(-1f, game.WaitFor("b_t_choose_item002", 2f));
            game.Send("click " + Room + "/b_choose/b_ScrollView/b_choose_grid/b_t_choose_item002/frame/b_click");
            game.Send("click " + Room + "/b_choose/b_close_cloose");
            game.Send("click " + Slot + "[4]/b_unlock/b_deblocking");
            Assert.NotEqual(-1f, game.WaitFor("Unlock this training slot for 5000 gold?", 2f));
            game.Send("click " + Box + "[1]/b_item");
            Assert.NotEqual(-1f, game.WaitFor("Not enough gold to unlock. Top up?", 2f));
            game.Quit();
            Assert.DoesNotContain("c2s_gold_unlock", game.Log);
            Assert.DoesNotContain("c2s_put_on", game.Log);
        }
    }

    // Energy: the top bar's energy + shows the next buy's price from EnergyBuy; each buy raises the
    // energy and takes the step's gold; after the day's three buys the code's tip says no more.
    [Fact]
    public void BuyingEnergyRaisesItUntilNoBuysAreLeft()
    {
        using (GameProcess game = GameProcess.NewRole(GameProcess.NewFolder()))
        {
            game.Send("click " + Energy);
            Assert.NotEqual(-1f, game.WaitFor("b_text \"Buy 60 energy for 50 gold? Purchases left today: 3\"", 2f));
            game.Send("click UIRoot/ui_energy(Clone)/b_sure_btn");
            Assert.NotEqual(-1f, game.WaitFor("b_text \"<color=#ff0000ff>160</color>/120\"", 3f));
            Assert.Contains("b_text \"950\"", game.Screen);
            for (int i = 0; i < 2; i++)
            {
                game.Send("click " + Energy);
                Assert.NotEqual(-1f, game.WaitFor("ui_energy(Clone)", 2f));
                game.Send("click UIRoot/ui_energy(Clone)/b_sure_btn");
                game.Send("wait 0.5");
            }
            Assert.NotEqual(-1f, game.WaitFor("b_text \"<color=#ff0000ff>280</color>/120\"", 3f));
            Assert.Contains("b_text \"650\"", game.Screen);
            game.Send("click " + Energy);
            Assert.NotEqual(-1f, game.WaitFor("No energy purchases left today.", 2f));
            Assert.DoesNotContain("ui_energy(Clone)", game.Screen);
        }
    }

    // Choose-a-gift: the day's three gifts; choosing one marks it and starts today's countdown, choosing
    // it again sends nothing; the record lists the seeded pick and today's.
    [Fact]
    public void ChoosingAGiftMarksItAndRecordsIt()
    {
        using (GameProcess game = GameProcess.NewRole(GameProcess.NewFolder()))
        {
            game.Send("click " + Menu + "/b_choose_give");
            Assert.NotEqual(-1f, game.WaitFor("b_nameTxt \"Iron Ore\"", 3f));
            Assert.Contains("b_nameTxt \"Healing Herb\"", game.Screen);
            Assert.Contains("b_choose_tips", game.Screen);
            game.Send("click " + Give + "/b_grid/b_t_normalItem[2]");
            Assert.NotEqual(-1f, game.WaitFor("b_time_tips", 2f));
            Assert.Contains("b_selectedImg" + Environment.NewLine + "        b_icon <item/item_pouch>", game.Screen);
            game.Send("click " + Give + "/b_grid/b_t_normalItem[2]");
            game.Send("click " + Give + "/b_record");
            Assert.NotEqual(-1f, game.WaitFor("b_name \"Spirit Stone Pouch\"", 3f));
            Assert.Contains("b_date \"2026-11-30\"", game.Screen);
            Assert.Contains("b_name \"Iron Ore\"", game.Screen);
            game.Quit();
            Assert.Equal(1, game.Log.Split("######## c2s_choose_get_choose").Length - 1);
        }
    }

    // A training slot (ExpTrain 1: 10 exp a minute, 480 minutes) earns by whole minutes since the
    // server last settled it, on top of what was settled; double time doubles the unsettled minutes;
    // past the slot's time the minutes stop at its end and the time left shows red.
    [Fact]
    public void TrainingExpGrowsByMinutesUntilTheSlotsEnd()
    {
        LoadTables(() => Load<ExpTrainConfig>(), () => Load<ExpUpConfig>());
        Singleton<TimerManager>.instance.UpdateServerTime(1767225600000L);
        int now = Singleton<TimerManager>.instance.GetServerTime();
        Assert.Equal((400, "07:20:00"), Train(now - 40 * 60, now - 40 * 60, 0, 0));
        Assert.Equal((800, "07:20:00"), Train(now - 40 * 60, now - 40 * 60, 0, now + 600));
        Assert.Equal((1000, "06:20:00"), Train(now - 100 * 60, now - 40 * 60, 600, 0));
        Assert.Equal((4800, "<color=#ff0000>00:00:00</color>"), Train(now - 600 * 60, now - 600 * 60, 0, 0));
    }

    // Slot 1's collectable exp and time left, as the exp room's middle slot shows them.
    private static (int, string) Train(int setTime, int calTime, int settled, int doubleUntil)
    {
        typeof(ExpRoomProxy).GetField("m_cache_data", BindingFlags.NonPublic | BindingFlags.Instance)
            .SetValue(Proxy<ExpRoomProxy>.Instance, new NetProtocal.s2c_get_exp_train_info { double_time = doubleUntil });
        GameObject go = new GameObject("slot");
        ui_exp_room.middle_item slot = go.AddComponent<ui_exp_room.middle_item>();
        slot.b_partner_exp = new GameObject("b_partner_exp").AddComponent<TextMeshProUGUI>();
        slot.b_partner_time = new GameObject("b_partner_time").AddComponent<TextMeshProUGUI>();
        slot.b_get_get = new GameObject("b_get_get").AddComponent<Image>();
        slot._pos = 1;
        slot._set_time = setTime;
        slot._server_time = calTime;
        slot._server_exp = settled;
        slot.SetTimeInfo();
        return (slot._get_exp, slot.b_partner_time.text);
    }

    // The tables from assets/config as the start reads them (config.bytes), with no ExpUp rows: the
    // main-quest bonus stays out of the sums. Each load makes its config anew.
    private static void LoadTables(params Action[] loads)
    {
        Player.Reset();
        string assets = Path.Combine(Path.GetTempPath(), "hub-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(assets, "config"));
        foreach (string table in new[] { "EnergyBuy", "EnergyBase", "ExpTrain" })
        {
            File.Copy(Path.Combine(AppContext.BaseDirectory, "assets", "config", table + ".txt"), Path.Combine(assets, "config", table + ".txt"));
        }
        File.WriteAllText(Path.Combine(assets, "config", "ExpUp.txt"), "trigger_id:INT\tacc_type:INT\tvalue:INT\tdesc:STRING\n");
        ConfigMaker.Make(assets);
        AssetBundles.AssetManager.SetSourceAssetBundleURL(assets);
        Singleton<BaseConfig>.instance.Destroy();
        bool loaded = false;
        Singleton<BaseConfig>.instance.LoadData((ok, name) => loaded = ok);
        for (int i = 0; i < 10 && !loaded; i++)
        {
            Player.Frame();
        }
        foreach (Action load in loads)
        {
            load();
        }
        Singleton<BaseConfig>.instance.Destroy();
        AssetBundles.AssetManager.SetSourceAssetBundleURL(Path.Combine(AppContext.BaseDirectory, "assets"));
        Directory.Delete(assets, true);
    }

    private static void Load<T>() where T : Singleton<T>, IConfig, new()
    {
        Singleton<T>.Destory();
        Singleton<T>.instance.LoadData(null);
    }
}
