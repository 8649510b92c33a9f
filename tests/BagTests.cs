using System;
using System.IO;
using System.Reflection;
using NetProtocal;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

// The bag, the shop and the card draw: one process test per job from the main menu's
// items, then the rules they rest on.
public class BagTests
{
    private const string Menu = "UIRoot/ui_main_menu(Clone)/b_menu";
    private const string Bag = "UIRoot/ui_bag(Clone)";
    private const string Calculator = "UIRoot/ui_calculator(Clone)";
    private const string Shop = "UIRoot/ui_shop(Clone)";
    private const string Products = Shop + "/b_other/b_vertical_grid/b_t_vertical_item/area/b_horizontal_grid/b_t_horizontal_item";
    private const string Card = "UIRoot/ui_card(Clone)";

    // The bag job: the seeded goods with their names and counts; selling 5 of 12 herbs (10 gold each)
    // asks, tells the price times the count and the push leaves 7; the calculator holds at what the
    // stack has; using all three gold pouches removes them and shows what they gave.
    [Fact]
    public void SellingLowersTheCountAndUsingRemovesTheStack()
    {
        using (GameProcess game = OpenMenuItem("ui_mainmenu_button_beibao", "ui_bag(Clone)"))
        {
            Assert.Contains("b_itemNameTxt \"Healing Herb\"", game.Screen);
            Assert.Contains("b_countTxt \"12\"", game.Screen);
            game.Send("click " + Bag + "/b_sellBtn");
            Assert.NotEqual(-1f, game.WaitFor("ui_calculator(Clone)", 2f));
            game.Send("type " + Calculator + "/b_input 5");
            Assert.Contains("b_goldTxt \"50\"", game.Send("screen"));
            game.Send("click " + Calculator + "/b_numBtnConfirm");
            Assert.NotEqual(-1f, game.WaitFor("b_text \"Sell 5 Healing Herb?\"", 2f));
            game.Send("click UIRoot/ui_common_box(Clone)/b_button_Grid/b_t_sure_item[2]/b_item");
            Assert.NotEqual(-1f, game.WaitFor("b_text_temp \"Sold for Gold 50.\"", 3f));
            Assert.Contains("b_countTxt \"7\"", game.Screen);

            game.Send("click " + Bag + "/b_scrollview/b_grid/b_t_normalItem001");
            Assert.Contains("b_itemNameTxt \"Gold Pouch\"", game.Send("screen"));
            game.Send("click " + Bag + "/b_useBtn");
            Assert.NotEqual(-1f, game.WaitFor("ui_calculator(Clone)", 2f));
            game.Send("type " + Calculator + "/b_input 20");
            Assert.Contains("b_input [input \"3\"]", game.Send("screen"));
            game.Send("click " + Calculator + "/b_numBtnConfirm");
            Assert.NotEqual(-1f, game.WaitFor("b_text_temp \"Item used.\"", 3f));
            Assert.Contains("b_title \"Gold Pouch\"", game.Screen);
            Assert.Contains("b_countTxt \"300\"", game.Screen);
            Assert.DoesNotContain("b_nameTxt \"Gold Pouch\"", game.Screen);
        }
    }

    // The shop job: buying two of the daily-limited pouch shows the reward and counts 2/3; a third, for
    // 20 of the 10 spirit stones left, is refused with the client's message; the feather costs more
    // gold than the player has, so the top-up offer opens and nothing is sent; its button goes to the
    // top-up page, whose product the billing stand-in leaves unpaid; a long press on a gift pack's
    // content shows the item's tips.
    [Fact]
    public void BuyingShowsTheRewardAndTooLittleGoldOrAnUnpaidTopUpBuysNothing()
    {
        using (GameProcess game = OpenMenuItem("ui_mainmenu_button_shop", "ui_shop(Clone)"))
        {
            Assert.Contains("b_limited \"Daily limit 0/3\"", game.Screen);
            game.Send("click " + Products + "[2]/b_click");
            Assert.NotEqual(-1f, game.WaitFor("ui_shop_tips2(Clone)", 2f));
            game.Send("click UIRoot/ui_shop_tips2(Clone)/b_bottom1/b_add");
            Assert.Contains("b_cost_num \"40\"", game.Send("screen"));
            game.Send("click UIRoot/ui_shop_tips2(Clone)/b_bottom1/b_cost");
            Assert.NotEqual(-1f, game.WaitFor("b_text_temp \"Purchase complete.\"", 3f));
            Assert.Contains("b_nameTxt \"Spirit Stone Pouch\"", game.Screen);
            Assert.Contains("b_countTxt \"2\"", game.Screen);
            Assert.Contains("b_limited \"Daily limit 2/3\"", game.Screen);
            game.Send("click UIRoot/ui_reward(Clone)/b_sure");
            game.Send("click " + Products + "[2]/b_click");
            Assert.NotEqual(-1f, game.WaitFor("ui_shop_tips2(Clone)", 2f));
            game.Send("click UIRoot/ui_shop_tips2(Clone)/b_bottom1/b_cost");
            Assert.NotEqual(-1f, game.WaitFor("b_text_temp \"靈石不足\"", 3f));
            Assert.Contains("b_limited \"Daily limit 2/3\"", game.Screen);

            game.Send("click " + Products + "[4]/b_click");
            Assert.NotEqual(-1f, game.WaitFor("ui_shop_tips3(Clone)", 2f));
            game.Send("click UIRoot/ui_shop_tips2(Clone)/b_bottom1/b_cost");
            game.Send("wait 1");
            string screen = game.Send("screen");
            Assert.Contains("ui_shop_tips3(Clone)", screen);
            Assert.Contains("b_cost_num \"1000\"", screen);
            game.Send("click UIRoot/ui_shop_tips3(Clone)/b_get");
            game.Send("wait 0.5");
            Assert.Contains("b_vertical_title \"Top up\"", game.Send("screen"));
            game.Send("click " + Products + "/b_click");
            game.Send("wait 1");

            game.Send("click " + Shop + "/b_right/b_type_grid/b_t_type_item[3]/b_type_bt");
            game.Send("click " + Products + "/b_click");
            Assert.NotEqual(-1f, game.WaitFor("ui_shop_tips1(Clone)", 2f));
            screen = game.Send("press UIRoot/ui_shop_tips1(Clone)/b_item_grid/b_t_shop_item[2]/b_item_click 1");
            Assert.Contains("b_desc2 \"Plain ore for tempering gear.\"", screen);
            game.Send("click UIRoot/ui_shop_tips1(Clone)/b_close");
            game.Send("click " + Shop + "/b_close");
            game.Send("wait 1");
            screen = game.Send("screen");
            game.Quit();
            Assert.Contains("[sdk] Pay stones_60 6 unpaid", game.Log);
            Assert.Contains("b_text \"10\"", screen);
            Assert.Contains("b_text \"1000\"", screen);
        }
    }

    // The skin shop: from the hero's skin page a skin not owned goes to the shop's skin page, which
    // lists the partner and hero skins on sale; buying the hero's leaves it owned (a skin sells once)
    // and the page's gold at 500 of 1000.
    [Fact]
    public void SkinShopFromTheSkinPageSellsASkinOnce()
    {
        using (GameProcess game = OpenMenuItem("ui_mainmenu_button_juese", "ui_role(Clone)"))
        {
            game.Send("click UIRoot/ui_role(Clone)/rightbg/b_right_top_bg/b_right_Grid/b_t_right_item(Clone)[4]/b_xinxi");
            Assert.NotEqual(-1f, game.WaitFor("ui_role_skin(Clone)", 3f));
            string skins = "UIRoot/ui_role(Clone)/ui_role_skin(Clone)";
            game.Send("click " + skins + "/skin_sv/Viewport/b_skin_Grid/b_t_skin_item[" + Nth(game.Screen, "b_t_skin_item", "<lihui/major_1_wanderer_half.png>") + "]/b_click");
            game.Send("click " + skins + "/b_go");
            Assert.NotEqual(-1f, game.WaitFor("b_skin_title \"Wanderer's Robe\"", 3f));
            Assert.Contains("b_skin_title \"Ranger Mira\"", game.Screen);
            game.Send("click " + Shop + "/b_skin/b_skin_grid/b_t_skin_item[2]/b_lihui_icon");
            Assert.NotEqual(-1f, game.WaitFor("ui_shop_skin(Clone)", 2f));
            Assert.Contains("b_cost_num \"500\"", game.Screen);
            game.Send("click UIRoot/ui_shop_skin(Clone)/b_buy");
            Assert.NotEqual(-1f, game.WaitFor("b_text_temp \"Purchase complete.\"", 3f));
            Assert.Contains("b_have \"Owned\"", game.Screen);
            Assert.Contains("b_have_num \"500\"", game.Screen);
            Assert.DoesNotContain("b_buy [button]", game.Screen);
        }
    }

    // The card draw job: one draw with a talisman reveals the seeded quality-4 partner in
    // ui_card_get, the broadcast of it shows once it is revealed, and the card stays on the page, its
    // long press showing the partner's info;
    // a ten-draw with two talismans and too few spirit stones for the rest is refused; a story that
    // opens the draw again while it is open leaves the screen taking clicks.
    [Fact]
    public void DrawingOnceShowsThePartnerAndTenWithoutTheCostIsRefused()
    {
        using (GameProcess game = OpenMenuItem("ui_mainmenu_button_chouka", "ui_card(Clone)"))
        {
            Assert.Contains("b_cash_num \"3\"", game.Screen);
            game.Send("click " + Card + "/b_state0/b_type_grid/b_t_type_item[1]/b_type_click");
            game.Send("click " + Card + "/b_state1/b_take_one");
            Assert.NotEqual(-1f, game.WaitFor("b_confirmBtn [button]", 15f));
            Assert.Contains("b_content \"Hero recruited <color=#ad62deff>Aurel</color>!\"", game.Screen);
            Assert.Contains("m_partner_aurel(Clone)", game.Screen);
            game.Send("click UIRoot/ui_card_get(Clone)/b_confirmBtn");
            Assert.NotEqual(-1f, game.WaitFor("b_again_desc \"Recruit once more\"", 3f));
            Assert.Contains("b_name \"Aurel\"", game.Screen);
            Assert.Contains("b_cost_num \"2/1\"", game.Screen);
            Assert.Contains("b_text \"A wandering swordsman with a quiet blade.\"", game.Send("press " + Card + "/b_state2/b_card_grid/b_t_card_item/b_click_icon 1"));
            game.Send("click UIRoot/ui_partnerinfor(Clone)/b_closeBtn");

            game.Send("click " + Card + "/b_state2/b_back");
            game.Send("click " + Card + "/b_state1/b_take_ten");
            Assert.NotEqual(-1f, game.WaitFor("b_text_temp \"Not enough Spirit Stones.\"", 2f));
            Assert.Contains("b_cash_num2 \"<color=#ff0000>2</color>/10\"", game.Screen);
            Assert.DoesNotContain("b_state2", game.Screen);
            game.Send("click UIRoot/Canvas/test/btn_debug");
            game.Send("type UIRoot/Canvas/test/m_panel/m_story_input 10501");
            game.Send("click UIRoot/Canvas/test/m_panel/m_story");
            game.Send("wait 1");
            Assert.DoesNotContain("EventSystem is off", game.Send("click " + Card + "/b_state1/b_take_ten"));
            game.Quit();
            Assert.Contains("Story ended: 10501", game.Log);
            Assert.DoesNotContain("Exception:", game.Log);
        }
    }

    // Price times count: the calculator opens at the whole stack, shows count times unit price,
    // and holds a typed count within 0..what the stack has (unreadable text is 0).
    [Fact]
    public void CalculatorPricesTheCountAndHoldsItWithinTheStack()
    {
        LoadConfigs();
        GameObject view = UnityEngine.StandIn.Assets.BuildView(File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "assets", "views", "ui_calculator.txt")));
        ui_calculator panel = (ui_calculator)ScriptTools.AutoBindScriptAndField(view, typeof(ui_calculator));
        panel.AddComponentEvents();
        panel.OnRefreshPanel(new CalculatorInfo { operation = CalculatorInfo.Operation.sell, max = 12, price = 10 });
        InputField input = view.transform.Find("b_input").GetComponent<InputField>();
        Func<string> gold = () => view.transform.Find("b_obtain/b_goldTxt").GetComponent<TMPro.TextMeshProUGUI>().text;
        Assert.Equal(("12", "120"), (input.text, gold()));
        input.text = "5";
        Assert.Equal(("5", "50"), (input.text, gold()));
        input.text = "20";
        Assert.Equal(("12", "120"), (input.text, gold()));
        input.text = "-3";
        Assert.Equal(("0", "0"), (input.text, gold()));
        input.text = "x";
        Assert.Equal(("0", "0"), (input.text, gold()));
        UnityEngine.Object.Destroy(view);
    }

    // Limits and the refused purchase: a product is bought only with a count above 0 and the
    // price times the count in gold; a daily limit is spent by what the replies confirm.
    [Fact]
    public void PurchaseNeedsTheGoldForTheCountAndADailyLimitRunsOut()
    {
        LoadConfigs();
        s2c_get_products products = new s2c_get_products { version = 7 };
        products.products.Add(new p_product_info { product_id = 1, cost = new p_product_cost { cost_type = e_cost_type.gold1, price = 50 } });
        p_product_info pouch = new p_product_info { product_id = 2, cost = new p_product_cost { cost_type = e_cost_type.gold1, price = 20 },
            num_limit = new limit_num { type = e_limit_num_type.daily, num = 3 } };
        products.products.Add(pouch);
        Invoke(Proxy<ShopProxy>.Instance, "s2c_get_products", products);
        Proxy<PlayerProxy>.Instance.PlayerInfo.Gold = 100;

        Assert.True(ui_shop_tips1.OnCanBuy(1, 2));
        Assert.False(ui_shop_tips1.OnCanBuy(1, 3));
        Assert.False(ui_shop_tips1.OnCanBuy(1, 0));
        Assert.False(ui_shop_tips1.OnCanBuy(9, 1));

        Assert.True(ui_shop.GetCanBuy(pouch));
        Assert.Equal("Daily limit 0/3", ui_shop.GetLimitDesc(pouch));
        Proxy<ShopProxy>.Instance.c2s_buy_product(2, 3);
        Invoke(Proxy<ShopProxy>.Instance, "s2c_buy_product", new s2c_buy_product { code = e_code.ok, key = 1 });
        Assert.Equal("Daily limit 3/3", ui_shop.GetLimitDesc(pouch));
        Assert.False(ui_shop.GetCanBuy(pouch));
        Invoke(Proxy<ShopProxy>.Instance, "s2c_buy_product", new s2c_buy_product { code = e_code.e_gold_not_enough, key = 1 });
        Assert.Equal(3, pouch.num_limit.bought_num);
        Proxy<ShopProxy>.Instance.Clear();
    }

    // A new role on the main menu, the menu open, and the item with this icon clicked until its panel shows.
    private static GameProcess OpenMenuItem(string icon, string panel)
    {
        GameProcess game = GameProcess.NewRole(GameProcess.NewFolder());
        game.Send("click " + Menu);
        game.Send("click " + Menu + "_Grid/b_t_menu_item(Clone)[" + Nth(game.Send("screen"), "b_t_menu_item(Clone)", "<" + icon + ">") + "]/b_item_bt");
        Assert.NotEqual(-1f, game.WaitFor(panel, 5f));
        game.Send("wait 1");
        game.WaitFor(panel, 0f);
        return game;
    }

    // The [N] of the list item (named so) on the screen whose lines hold the marker.
    private static int Nth(string screen, string item, string marker)
    {
        int n = 0;
        foreach (string line in screen.Split('\n'))
        {
            if (line.Trim() == item)
            {
                n++;
            }
            if (line.Contains(marker))
            {
                break;
            }
        }
        return n;
    }

    // The config tables from the test's assets, as the start reads them.
    private static void LoadConfigs()
    {
        Player.Reset();
        string assets = Path.Combine(AppContext.BaseDirectory, "assets");
        ConfigMaker.Make(assets);
        AssetBundles.AssetManager.SetSourceAssetBundleURL(assets);
        bool loaded = false;
        Singleton<BaseConfig>.instance.Destroy();
        Singleton<BaseConfig>.instance.LoadData((ok, name) => loaded = ok);
        for (int i = 0; i < 10 && !loaded; i++)
        {
            Player.Frame();
        }
        Singleton<CommonMsgConfig>.instance.LoadData(null);
        Singleton<BaseConfig>.instance.Destroy();
    }

    private static void Invoke(object target, string method, object message)
    {
        target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new[] { message });
    }
}
