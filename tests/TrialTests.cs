using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Assets.Game.Proxy.Player;
using NetProtocal;
using UnityEngine.StandIn;
using Xunit;

// The trial tower: trial 1000, two floors of ten events each from the seed; floor 1 has the
// supply at node 10, the blessing at 20, the merchant at 21, a battle with a chest at 30, the sealed
// barrier at 32 and the boss at 50, the floor's exit.
public class TrialTests : IDisposable
{
    private const string Main = "UIRoot/ui_trial_main(Clone)/";
    private const string Choose = "UIRoot/ui_trial_entry_choose(Clone)/b_ScrollView/b_partner_Grid/";
    private const string Change = "UIRoot/ui_dungeon_change(Clone)/b_bottom_sv/b_bottom/";
    private const string Box = "UIRoot/ui_common_box(Clone)/b_button_Grid/b_t_sure_item[1]/b_item";
    private readonly string m_folder = Path.Combine(Path.GetTempPath(), "trial-" + Guid.NewGuid().ToString("N"));

    // On the PVE map the GM box opens the trial's entry; Tobin and Mira, two of the three the trial
    // allows, enter floor 1 after the code's question; the supply fills the draughts and the seal charm;
    // a draught on a hale hero and a purchase beyond the trial score are refused with the code's words;
    // the blessing chosen shows among the team's buffs; the boss is fought in the server's battle (one
    // strike), its fighters under the blessing, which gives its buff, hurts the hero (a draught is then
    // spent) and scores 40; its exit leads up to floor 2; leaving the trial goes back to the PVE map,
    // the trial's energy (5) taken.
    [Fact]
    public void GmEntersTheTrialFightsItsBossAndClimbsToTheNextFloor()
    {
        using (GameProcess game = GameProcess.NewRole(GameProcess.NewFolder()))
        {
            BranchTaskTests.EnterMapAsNewPlayer(game);
            game.Send("click UIRoot/ui_common_box(Clone)/b_button_Grid/b_t_sure_item[2]/b_item");
            game.Send("click UIRoot/Canvas/test/btn_debug");
            game.Send("type UIRoot/Canvas/test/m_panel/m_gm_input -进入试炼 1000");
            game.Send("click UIRoot/Canvas/test/m_panel/m_gm");
            Assert.NotEqual(-1f, game.WaitFor("b_title \"Moonshadow Trial\"", 2f));
            game.Send("click UIRoot/ui_trial_entry(Clone)/main/b_entrance/b_auto");
            Assert.NotEqual(-1f, game.WaitFor("b_icon <headicon/partner_mira.png>", 2f));
            Tap(game, Choose + "b_t_partner_item001/b_item");
            Tap(game, Choose + "b_t_partner_item002/b_item");
            Tap(game, "UIRoot/ui_trial_entry_choose(Clone)/b_challenge");
            Assert.NotEqual(-1f, game.WaitFor("b_text \"Fewer partners than the trial allows. Enter anyway?\"", 1f));
            Tap(game, Box);
            Assert.NotEqual(-1f, game.WaitFor("b_guide <bg/ui_yindao_shilian3.png>", 10f));
            Assert.Contains("b_chapter \"Moonshadow Trial\"", game.Screen);
            Assert.Contains("b_ceng \"1\"", game.Screen);
            Tap(game, "UIRoot/ui_trial_guide(Clone)/b_rightArrow");
            Tap(game, "UIRoot/ui_trial_guide(Clone)/b_rightArrow");
            Tap(game, "UIRoot/ui_trial_guide(Clone)/b_confirm");

            Walk(game, 10);
            Tap(game, "s_shilian_qipao_shiqu(Clone)");
            Assert.NotEqual(-1f, game.WaitFor("b_fengyingfu_num \"1\"", 3f));
            Assert.Contains("b_num \"2\"", game.Screen);
            Tap(game, Main + "b_bottom_right/b_right_yao/b_btn_yao");
            Tap(game, Main + "b_choose/b_partner_Grid/b_t_partner_item[1]/b_click");
            Tap(game, Main + "b_choose/b_partner_Grid/b_t_partner_item[1]/b_add_hp/b_bt_add");
            Assert.NotEqual(-1f, game.WaitFor("b_text_temp \"HP is already full.\"", 1f));
            Tap(game, Main + "b_choose/b_close_cloose");

            Walk(game, 21);
            Tap(game, "s_shilian_qipao_goumai(Clone)");
            Tap(game, "UIRoot/ui_trial_shop(Clone)/main/b_shop_Grid/b_t_shop_item[1]/b_btn_bg");
            Assert.NotEqual(-1f, game.WaitFor("b_text \"Spend 30 score on Healing draught?\"", 1f));
            Tap(game, Box);
            Assert.NotEqual(-1f, game.WaitFor("b_text \"Not enough trial score.\"", 1f));
            Tap(game, Box);
            Tap(game, "UIRoot/ui_trial_shop(Clone)/main/b_btn_exit");

            Walk(game, 20);
            Tap(game, "s_shilian_qipao_xina(Clone)");
            Tap(game, "UIRoot/ui_trial_suit(Clone)/b_suit_Grid/b_t_suit_item[1]/b_btn_item");
            Assert.NotEqual(-1f, game.WaitFor("b_buff_item <skill/buff_tiebi.png>", 2f));

            Walk(game, 50);
            Assert.NotEqual(-1f, game.WaitFor("label \"Fight\"", 2f));
            Tap(game, Change + "b_t_partner000");
            Tap(game, Change + "b_t_partner001");
            Tap(game, "UIRoot/ui_dungeon_change(Clone)/b_save");
            Assert.NotEqual(-1f, game.WaitFor("b_iconImgR <skill/", 20f));
            Assert.NotEqual(-1f, game.WaitFor("b_t_bufficon <buff/buff_tiebi.png>", 2f));
            Tap(game, "UIRoot/ui_battlemain(Clone)/b_skillContainer/b_skillGrid/b_t_skillIcon[1]");
            game.Send("touch [BattleActors]/m_bandit(Clone)");
            Assert.NotEqual(-1f, game.WaitFor("ui_battlewin(Clone)", 20f));
            Tap(game, "UIRoot/ui_battlewin(Clone)/b_hotArea");
            Assert.NotEqual(-1f, game.WaitFor("b_name1 \"Swift Wind\"", 10f));
            Tap(game, "UIRoot/ui_trial_reward(Clone)/common_bg");
            Tap(game, Main + "b_bottom_right/b_right_yao/b_btn_yao");
            Tap(game, Main + "b_choose/b_partner_Grid/b_t_partner_item[1]/b_click");
            Tap(game, Main + "b_choose/b_partner_Grid/b_t_partner_item[1]/b_add_hp/b_bt_add");
            Assert.NotEqual(-1f, game.WaitFor("b_num \"1\"", 2f));
            Tap(game, Main + "b_choose/b_close_cloose");
            Tap(game, "s_shilian_qipao_likai(Clone)");
            Assert.NotEqual(-1f, game.WaitFor("b_text \"Go up to the next floor?\"", 10f));
            Tap(game, Box);
            Assert.NotEqual(-1f, game.WaitFor("b_ceng \"2\"", 5f));
            Assert.Contains("b_crystal_num \"40\"", game.Screen);
            Assert.Contains("b_buff_item <skill/buff_tiebi.png>", game.Screen);

            Tap(game, Main + "b_quit");
            Assert.NotEqual(-1f, game.WaitFor("b_text \"Leave the trial? Your score so far is kept.\"", 1f));
            Tap(game, Box);
            Assert.NotEqual(-1f, game.WaitFor("b_sceneName \"Misty Vale\"", 10f));
            Assert.DoesNotContain("ui_trial_main", game.Screen);
            Assert.Contains("b_text \"95/120\"", game.Screen);
            game.Quit();
            Assert.DoesNotContain("Exception:", game.Log);
        }
    }

    // A click on the node (its model shows whether it is next to the traveller), and the walk there.
    private static void Walk(GameProcess game, int node)
    {
        for (int i = 0; i < 10; i++)
        {
            foreach (string model in new[] { "s_pve_jiediankailin", "s_pve_jiediankai" })
            {
                string output = game.Send("click Node " + node + "/" + model + "(Clone)");
                if (!output.Contains("no active object") && !output.Contains("refused"))
                {
                    game.Send("wait 3");
                    return;
                }
            }
            game.Send("wait 0.5");
        }
        Assert.Fail("Node " + node + " cannot be clicked");
    }

    // A click a moment later (what the last click closed is gone), on an object once it is there and
    // the game takes clicks again (a tip or a bubble's click holds them off a moment).
    private static void Tap(GameProcess game, string path)
    {
        game.Send("wait 0.1");
        string output = game.Send("click " + path);
        for (int i = 0; i < 10 && (output.Contains("no active object") || output.Contains("refused")); i++)
        {
            game.Send("wait 0.5");
            output = game.Send("click " + path);
        }
    }

    public TrialTests()
    {
        Assert.True(ReconnectTests.s_Game.Value);
        Player.Reset();
        Proxy<GameProxy>.Instance.ClearProxy();
        Singleton<CTrialManager>.instance.Clear();
        // As the entry's reply (OnEnter) leaves it.
        Singleton<CTrialManager>.instance.CurrentMajorIsDead = false;
        Environment.SetEnvironmentVariable("GAME_PERSISTENT_DATA", m_folder);
    }

    public void Dispose()
    {
        Singleton<CTrialManager>.instance.Clear();
        Player.Reset();
    }

    // The end's score: the package's score and exploration, the trial's clearance (100) and, while
    // no one has fallen, its no-casualties score (50), and each reward's score times its count (the
    // jade cup 20 twice, a draught nothing). A new package replaces the old one; without a trial
    // there is no score.
    [Fact]
    public void EndScoreSumsThePackageTheTrialAndTheRewards()
    {
        CTrialManager trial = Singleton<CTrialManager>.instance;
        trial.RequestEnter(1000, 1, new List<long>());
        trial.Package.Refresh(new s2c_trial_reward
        {
            score = 50,
            score_explore = 10,
            reward_list = { new p_trial_reward { reward_id = 4, num = 2 }, new p_trial_reward { reward_id = 3, num = 1 } },
        });
        CTrialManager.CSettlementInfo info = trial.GetSettlementInfo();
        Assert.Equal((50, 10, 100, 50), (info.m_iScoreBase, info.m_iScoreExplore, info.m_iScoreClearance, info.m_iRoleAlive));
        Assert.Equal(new[] { 40, 0 }, info.m_listRewards.ConvertAll(r => r.m_iScore));
        Assert.Equal(250, info.m_iScoreTotal);

        trial.CurrentMajorIsDead = true;
        Assert.Equal(200, trial.GetSettlementInfo().m_iScoreTotal);
        trial.Package.Refresh(new s2c_trial_reward { score = 5 });
        Assert.Equal(105, trial.GetSettlementInfo().m_iScoreTotal);

        trial.Clear();
        Assert.Null(trial.GetSettlementInfo());
    }

    // HP is carried on the trial's team: the server's HP list after a fight and a draught set it on each
    // one. One fallen (0 HP) costs the no-casualties score; the team is all dead only once the hero is
    // too.
    [Fact]
    public void HpIsCarriedBetweenBattlesAndAFallenPartnerCosts()
    {
        List<PartnerInfo> partners = Proxy<PlayerProxy>.Instance.PlayerInfo.partnerList;
        partners.Clear();
        partners.Add(new PartnerInfo(new p_partner { id = 1001, partner_id = 201, star = 1, skin = 201, curHp = 900 }));
        partners.Add(new PartnerInfo(new p_partner { id = 1002, partner_id = 202, star = 2, skin = 202, curHp = 900 }));
        PartnerInfo mira = partners[0];
        PartnerInfo tobin = partners[1];
        CTrialManager trial = Singleton<CTrialManager>.instance;
        trial.RequestEnter(1000, 1, new List<long> { 1001, 1002 });
        // The team the entry's reply (s2c_trial_register) leaves.
        typeof(CTrialManager).GetField("m_listPartners", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(trial, new List<long> { 1001, 1002 });

        Assert.False(trial.CheckRoleDead());
        Assert.Equal(50, trial.GetSettlementInfo().m_iRoleAlive);

        trial.OnRefreshHP(new s2c_trial_refresh_hp { hp_list = { new p_trial_hp { id = 1002, hp = 0 }, new p_trial_hp { id = 1001, hp = 300 } } });
        Assert.Equal((300, 0), (mira.curHp, tobin.curHp));
        Assert.True(trial.CheckRoleDead());
        Assert.Equal(0, trial.GetSettlementInfo().m_iRoleAlive);
        trial.CurrentMajorIsDead = true;
        Assert.False(trial.CheckRoleAllDead());

        trial.OnUseRecover(new s2c_trial_use_recover { id = 1001, new_hp = 0 });
        Assert.True(trial.CheckRoleAllDead());
    }
}
