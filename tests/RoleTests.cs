using System;
using System.IO;
using System.Linq;
using Assets.Game.Proxy.Bag;
using Assets.Game.Proxy.Player;
using NetProtocal;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine.StandIn;
using Xunit;

// The role and partner jobs: the role page with its skills, and a partner levelled up; then the rules
// they rest on, through the game's own info classes on the tables under assets/config.
public class RoleTests : IDisposable
{
    private const string Menu = "UIRoot/ui_main_menu(Clone)/b_menu";
    private const string Item = "UIRoot/ui_main_menu(Clone)/b_menu_Grid/b_t_menu_item(Clone)";
    private const string Right = "UIRoot/ui_role(Clone)/rightbg";
    private const string Partner = "UIRoot/ui_partner(Clone)";
    private const string Upgrade = "UIRoot/ui_partner_upgrade(Clone)";
    private const string Arrow = "UIRoot/ui_role(Clone)/b_partner_lihui/b_arrow/b_rightArrow";

    public void Dispose()
    {
        Singleton<BaseConfig>.instance.Destroy();
        Proxy<PlayerProxy>.Instance.Clear();
        Player.Reset();
    }

    // The role page shows the hero's attributes (the pet's part apart) and, on the skill tab, a skill
    // put into an empty slot shows there once the server states it (s2c_add_major before the reply).
    [Fact]
    public void RolePageShowsTheHeroAndSwitchesASkill()
    {
        using (GameProcess game = GameProcess.NewRole(GameProcess.NewFolder()))
        {
            game.Send("click " + Menu);
            Assert.NotEqual(-1f, game.WaitFor("ui_mainmenu_button_juese", 2f));
            game.Send("click " + Item + "[1]/b_item_bt");
            Assert.NotEqual(-1f, game.WaitFor("b_role_name <rolename/name_wanderer.png>", 5f));
            Assert.Contains("b_num \"120\"", game.Screen);
            Assert.Contains("b_addnum \"(+150)\"", game.Screen);

            game.Send("click " + Right + "/b_right_top_bg/b_right_Grid/b_t_right_item(Clone)[2]/b_xinxi");
            Assert.NotEqual(-1f, game.WaitFor("<skill/skill_strike.png>", 2f));
            Assert.Equal(1, Count(game.Screen, "<skill/skill_strike.png>"));
            game.Send("click " + Right + "/b_skill/b_up_skill_Grid/b_t_skill_item[1]/b_item_t");
            game.Send("click " + Right + "/b_info_skill/b_skill_Grid/b_t_skill_item[2]/b_item_t");
            for (int i = 0; i < 10 && Count(game.Send("screen"), "<skill/skill_strike.png>") < 2; i++)
            {
                game.Send("wait 0.5");
            }
            Assert.Equal(2, Count(game.Send("screen"), "<skill/skill_strike.png>"));
            game.Quit();
            Assert.DoesNotContain("Exception:", game.Log);
        }
    }

    // A partner fed another one shows its new level: the pop-up from 1 to 2, then the panel's own line.
    [Fact]
    public void PartnerLevelsUpAndShowsItsNewLevel()
    {
        using (GameProcess game = GameProcess.NewRole(GameProcess.NewFolder()))
        {
            game.Send("click " + Menu);
            Assert.NotEqual(-1f, game.WaitFor("ui_mainmenu_button_huoban", 2f));
            game.Send("click " + Item + "[2]/b_item_bt");
            Assert.NotEqual(-1f, game.WaitFor("b_partner_num \"5\"", 5f));
            game.Send("click " + Partner + "/b_ScrollView/b_partner_Grid/b_t_partner_item002/b_click");
            game.Send("click " + Partner + "/b_train");
            Assert.NotEqual(-1f, game.WaitFor("b_lv \"1/20\"", 5f));
            game.Send("click " + Upgrade + "/b_pet_list/b_partner_sv/b_partner_Grid/b_t_partner_item001/b_click");
            game.Send("click " + Upgrade + "/b_lvup/b_lvup_sure");
            Assert.NotEqual(-1f, game.WaitFor("b_lvup_change_after \"2\"", 5f));
            game.Send("click " + Upgrade + "/b_lvup_tips/b_lvup_click_bg");
            Assert.NotEqual(-1f, game.WaitFor("b_lv \"2/20\"", 2f));
            Assert.Contains("b_partner_num \"3\"", game.Screen);
            game.Quit();
            Assert.DoesNotContain("Exception:", game.Log);
        }
    }

    // Two quick steps from a partner's page to the next partners show the model of the one named, not
    // the model of one passed on the way whose load came late.
    [Fact]
    public void PartnerPageShowsTheNamedPartnersModelAfterQuickSteps()
    {
        using (GameProcess game = GameProcess.NewRole(GameProcess.NewFolder()))
        {
            game.Send("click " + Menu);
            Assert.NotEqual(-1f, game.WaitFor("ui_mainmenu_button_huoban", 2f));
            game.Send("click " + Item + "[2]/b_item_bt");
            Assert.NotEqual(-1f, game.WaitFor("b_partner_num \"5\"", 5f));
            game.Send("click " + Partner + "/b_detail");
            Assert.NotEqual(-1f, game.WaitFor("b_rightArrow [button]", 5f));
            game.Send("click " + Arrow);
            game.Send("click " + Arrow);
            Assert.NotEqual(-1f, game.WaitFor("partner_mira_3d(Clone)", 5f));
            Assert.Contains("b_partner_name <rolename/name_mira.png>", game.Screen);
            Assert.DoesNotContain("partner_tobin_3d(Clone)", game.Send("screen"));
        }
    }

    // The hero sums its base template, growth times level and skin, and the pet in battle on top; a
    // partner its base, its star's growth and skin, and the awakening template once awake.
    [Fact]
    public void AttributesSumTheTemplatesLevelsAndPet()
    {
        LoadConfigs();
        PlayerInfo player = Proxy<PlayerProxy>.Instance.PlayerInfo;
        ActorInfo hero = new ActorInfo { id = 1, cur_skin_id = 1, playerId = player.id };
        hero.Level = 3;
        hero.RefreshAttrib();
        Assert.Equal((140.0, 1400.0), (hero.att, hero.hp));

        player.soulPetList.Add(new SoulPetInfo(Message<p_pet>("{ id: 2001, pet_id: 301, exp: 0, attr_list: [{ attr_type: 'hp', attr_value: 50 }] }")));
        player.CurSoulPetId = 2001;
        hero.RefreshAttrib();
        Assert.Equal((140.0, 1550.0), (hero.att, hero.hp));

        PartnerInfo kai = new PartnerInfo(Message<p_partner>("{ id: 1004, partner_id: 204, star: 1, skin: 205, exp: 16800 }"));
        Assert.Equal(20, kai.Level);
        Assert.Equal((310.0, 3100.0), (kai.att, kai.hp));
        kai.isAwake = true;
        kai.RefreshAttrib();
        Assert.Equal((320.0, 3200.0), (kai.att, kai.hp));
    }

    // A partner's level follows its exp up to its star's cap; a star up asks for partners of the star
    // its row requires, and the cap grows with the star.
    [Fact]
    public void PartnerLevelFollowsExpAndTheStarLimitsIt()
    {
        LoadConfigs();
        PartnerInfo mira = new PartnerInfo(Message<p_partner>("{ id: 1001, partner_id: 201, star: 1, skin: 201, exp: 0 }"));
        Assert.Equal(1, mira.Level);
        mira.TotalExp = 250;
        Assert.Equal(2, mira.Level);
        Assert.Equal(new[] { 20, 30, 40 }, new[] { 1, 2, 3 }.Select(s => PartnerStarLimitLvConfig.instance.Get(s)));
        Assert.Equal((1, 1), (PartnerUpStarConfig.instance.Get(1).Star_require, (int)PartnerUpStarConfig.instance.Get(1).Partner_num));
        Assert.Equal(2, PartnerUpStarConfig.instance.Get(2).Star_require);
    }

    // What feeding gives and costs, by the client's own rules: the exp the server's seed states after
    // levelling is what the fed partner and item provide, and the star-5 item costs more spirit stones
    // than a new player holds, so the pet page refuses it.
    [Fact]
    public void FeedingGivesTheSeededExpAndTheScaleCostsTooMuch()
    {
        LoadConfigs();
        JObject seed = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed", "role.json")));
        PartnerInfo tobin = new PartnerInfo(Message<p_partner>("{ id: 1002, partner_id: 202, star: 2, skin: 202, exp: 100 }"));
        Assert.Equal((int)seed["s2c_update_partner_notice"]["partner_list"][0]["exp"], (int)Math.Ceiling(tobin.GetProvideExp()));

        EquipmentInfo mirror = new EquipmentInfo(Message<p_goods_info>("{ id: 6, goods_id: 40002, num: 1, exp: 0 }"));
        Assert.Equal((int)seed["s2c_update_pet_lv_exp"]["exp"], (int)Math.Ceiling(mirror.GetProvideExp()));
        Assert.Equal(5, mirror.GetNeedLingShi());

        EquipmentInfo scale = new EquipmentInfo(Message<p_goods_info>("{ id: 7, goods_id: 40003, num: 1, exp: 1100 }"));
        Assert.Equal(11, scale.Level);
        JObject player = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json")));
        Assert.True(scale.GetNeedLingShi() > (int)player["s2c_get_player_info"]["lingshi"]);
    }

    private static int Count(string text, string part)
    {
        int count = 0;
        for (int at = text.IndexOf(part); at >= 0; at = text.IndexOf(part, at + 1))
        {
            count++;
        }
        return count;
    }

    private static T Message<T>(string json) where T : new()
    {
        T message = new T();
        JsonConvert.PopulateObject(JObject.Parse(json).ToString(), message);
        return message;
    }

    // The tables these rules read, from the program's own assets (config.bytes made as at the start).
    private static void LoadConfigs()
    {
        Player.Reset();
        string assets = Path.Combine(AppContext.BaseDirectory, "assets");
        ConfigMaker.Make(assets);
        AssetBundles.AssetManager.SetSourceAssetBundleURL(assets);
        bool loaded = false;
        Singleton<BaseConfig>.instance.LoadData((ok, name) => loaded = ok);
        for (int i = 0; i < 10 && !loaded; i++)
        {
            Player.Frame();
        }
        IConfig[] configs =
        {
            Singleton<BaseAttrTemplateConfig>.instance, Singleton<GrowAttrTemplateConfig>.instance, Singleton<ActorConfig>.instance,
            Singleton<ActorSkinConfig>.instance, Singleton<SoulPetConfig>.instance, Singleton<SoulPetLvConfig>.instance,
            Singleton<PartnerConfig>.instance, Singleton<PartnerSkinConfig>.instance, Singleton<PartnerLvConfig>.instance,
            Singleton<PartnerStarGrowConfig>.instance, Singleton<PartnerStarLimitLvConfig>.instance, Singleton<PartnerUpStarConfig>.instance,
            Singleton<GoodsConfig>.instance, Singleton<EquipLvConfig>.instance, Singleton<TrumpAttrTemplateConfig>.instance,
        };
        foreach (IConfig config in configs)
        {
            config.LoadData(null);
        }
    }
}
