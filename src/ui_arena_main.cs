/*
 * Runs the arena main screen. OpenPanel shows the prefab and asks ArenaProxy for the arena info
 * and the challenge list. The replies come back as notifications, and the handlers redraw the
 * panel from ArenaProxy.Info and ArenaProxy.ChallengeList. Your own formation is built from the
 * b_t_partnerCardBtnjifang template, and each opponent row is built from b_t_playerItem. Each row
 * then builds its own head cards from the panel's b_t_partnerCardBtn template. Each card keeps the
 * data it was built from, so a click or long press can open the partner information panel.
 */
using Assets.Game.Proxy.Player;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;
using UnityEngine.UI;
using NetProtocal;
using TDStruct;
using TMPro;

/// <summary>
/// 竞技场主界面
/// </summary>
class ui_arena_main : BaseUIPanel
{
    /// <summary>
    /// One opponent row in the challenge list. Init must run right after the row is instantiated,
    /// because SetFormation reads both info and parent.
    /// </summary>
    public class playerItem : MonoBehaviour
    {
        public TextMeshProUGUI b_rank_txt;
        public UnityEngine.UI.Button b_challenge_btn;
        public YYRawImage b_icon;
        public UnityEngine.UI.Text b_name_txt;
        public GridLayoutGroup b_formation_grid;//阵型

        /// <summary>
        /// Set by Init; SetFormation uses it only to reach the shared card template.
        /// </summary>
        ui_arena_main parent;
        public p_arena_player_info info;
        /// <summary>
        /// A positive player_id means a real player, and the row takes its nickname and head from
        /// player_module_info. Otherwise it is a robot, and robot_name and robot_head are used
        /// instead.
        /// </summary>
        public void Init(p_arena_player_info info, ui_arena_main parent)
        {
            this.parent = parent;
            this.info = info;
            b_name_txt.text = TrimName(info.player_id > 0 ? info.player_module_info.nickname : info.robot_name);
            // Message 1154 is a format string that receives the opponent's rank as its argument.
            b_rank_txt.text = String.Format(CommonMsgConfig.instance.GetString(1154), info.rank);
            GlobalFunction.ChangeRawImage(b_icon, string.Format("headicon/{0}.png", info.player_id > 0 ? info.player_module_info.head : info.robot_head), false, false);
            SetFormation();
            Utility.SetButtonEvent(b_challenge_btn, OnClickChallenge);
        }

        /// <summary>
        /// Keeps at most four characters and adds "..", so "ABCDEFG" becomes "ABCD.." and "ABCD"
        /// stays unchanged. The name must not be null, because Length is read directly.
        /// </summary>
        string TrimName(string originName)
        {
            string result = originName;
            if (originName.Length > 4)
            {
                result = originName.Substring(0, 4) + "..";
            }

            return result;
        }

        /// <summary>
        /// Appends cards to this row's grid without clearing it first, so it relies on being called
        /// once per new row. A real player gets an actor card only when major_info is not null,
        /// then one card per partner_list entry. A robot always gets an actor card from
        /// arena_major_robot_id, then one card per robot partner.
        /// </summary>
        void SetFormation()
        {
            if (info.player_id > 0)
            {
                c_player_module_info playerInfo = info.player_module_info;
                if (playerInfo.major_info != null)
                {
                    partnerCardBtn build = Instantiate(parent.b_t_partnerCardBtn);
                    build.Init(playerInfo);
                    build.transform.SetParent(b_formation_grid.transform, false);
                }

                for (int i = 0; i < playerInfo.partner_list.Count; i++)
                {
                    partnerCardBtn build = Instantiate(parent.b_t_partnerCardBtn);
                    build.Init(playerInfo.partner_list[i], playerInfo);
                    build.transform.SetParent(b_formation_grid.transform, false);
                }
            }
            else
            {
                partnerCardBtn build = Instantiate(parent.b_t_partnerCardBtn);
                build.Init(info.arena_major_robot_id, info);
                build.transform.SetParent(b_formation_grid.transform, false);

                List<p_arena_robot_partner> partners = info.arena_partner_robot_list;
                for (int i = 0; i < partners.Count; i++)
                {
                    build = Instantiate(parent.b_t_partnerCardBtn);
                    build.Init(partners[i], info);
                    build.transform.SetParent(b_formation_grid.transform, false);
                }
            }
            
        }

        /// <summary>
        /// When no attempts are left, asks whether to buy one; otherwise it sends the challenge
        /// request for this row's opponent. Both panel names are registered with ViewControl before
        /// either path runs.
        /// </summary>
        void OnClickChallenge()
        {
            ViewControl.instance.RegisterNoCloseUI("ui_pvpactive_main");
            ViewControl.instance.RegisterNoCloseUI("ui_arena_main");
            ArenaProxy proxy = Proxy<ArenaProxy>.Instance;
            // The price shown is for the next purchase: with have_buy_times at 2, GetTimesCost is
            // asked for purchase 3. The constant 5 is passed as the second format argument of
            // message 1000.
            if (proxy.Info.left_times <= 0)
            {
                GlobalFunction.ShowBox1(String.Format(CommonMsgConfig.instance.GetString(1000), ArenaConfig.instance.GetTimesCost(proxy.Info.have_buy_times + 1), 5),
                               2,
                               false,
                               (msg) =>
                               {
                                   // The confirm button closes the box before sending the buy
                                   // request. The cancel button only closes the box.
                                   GlobalFunction.ClosePanel("ui_common_box");
                                   Proxy<ArenaProxy>.Instance.c2s_buy_arena_times();
                               },
                               (msg) =>
                               {
                                   GlobalFunction.ClosePanel("ui_common_box");
                               }, CommonMsgConfig.instance.GetString(88), CommonMsgConfig.instance.GetString(89));
            }
            else
            {
                proxy.c2s_arena_challenge(info);
            }

            
        }
    }

    /// <summary>
    /// Head card for an actor or partner. Each of the six Init overloads sets cardType and stores
    /// only its own source data. The other data fields stay null; OnClick passes them along as they
    /// are, and OnLongPress checks them.
    /// </summary>
    public class partnerCardBtn : MonoBehaviour
    {
        /// <summary>
        /// "my" cards come from your own arena formation, "other" cards from a real opponent, and
        /// "robot" cards from robot config.
        /// </summary>
        public enum CardType
        {
            myActor,
            myPartner,
            otherActor,
            otherPartner,
            robotActor,
            robotPartner
        }

        public Transform b_pos;

        //背景
        public UnityEngine.UI.Image b_bg;
        public YYRawImage b_icon;
        public UnityEngine.UI.Image b_quality_bg;

        //主角不显示---伙伴显示------
        public UnityEngine.UI.Image b_zhujue;
        public Transform b_gou_yu;
        public TextMeshProUGUI b_hb_lv;
        public UnityEngine.UI.Image b_lv_max;

        public UnityEngine.UI.Image b_icon_none;

        NetProtocal.p_formation formation;
        ActorInfo actorInfo;
        PartnerInfo partnerInfo;
        c_player_module_info player_module_info;
        p_partner otherPartnerInfo;
        p_arena_player_info arena_player_info;
        p_arena_robot_partner robotPartnerInfo;
        CardType cardType;
        /// <summary>
        /// The actor is looked up through info.major_id from the formation. Your own cards get a
        /// 0.8 second long-press handler instead of a button click.
        /// </summary>
        public void Init(long ActorId, p_formation info)
        {
            cardType = CardType.myActor;

            formation = info;
            actorInfo = Proxy<PlayerProxy>.Instance.GetActorInfo(info.major_id);
            GlobalFunction.ChangeSprite(b_quality_bg, GlobalFunction.GetHeadQualityBg(actorInfo.quality));
            GlobalFunction.ChangeRawImage(b_icon, string.Format("headicon/{0}.png", actorInfo.SkinCfg.Icon), false, false);
            b_gou_yu.gameObject.SetActive(false);
            b_hb_lv.transform.parent.gameObject.SetActive(true);
            b_hb_lv.text = actorInfo.Level.ToString();
            b_icon_none.gameObject.SetActive(false);
            GlobalFunction.ChangeSprite(b_bg, "ui_jingjiechang_button_zhujuekuang");
            b_gou_yu.gameObject.SetActive(false);
            b_zhujue.gameObject.SetActive(true);

            Utility.AddLongPressEvent(gameObject, OnLongPress, 0.8f, true, 1);
        }

        /// <summary>
        /// If the partner's skin config is missing, the method returns before any visuals are set
        /// or the long-press handler is added. The card then keeps the template's look and does
        /// nothing on long press.
        /// </summary>
        public void Init(p_partner_pos partner_pos, p_formation info)
        {
            cardType = CardType.myPartner;

            formation = info;
            partnerInfo = Proxy<PlayerProxy>.Instance.GetPartnerInfo(partner_pos.partner_unique_id);
            PartnerSkin partnerSkinTd = PartnerSkinConfig.instance.Get(partnerInfo.SkinCfg.Skin_id);
            if (partnerSkinTd == null)
            {
                return;
            }
            GlobalFunction.ChangeSprite(b_quality_bg, GlobalFunction.GetHeadQualityBg(partnerInfo.cfg.Quality));
            GlobalFunction.ChangeRawImage(b_icon, string.Format("headicon/{0}.png", partnerSkinTd.Icon), false, false);
            GlobalFunction.SetPartnerStar(b_gou_yu, partnerInfo);
            b_hb_lv.transform.parent.gameObject.SetActive(true);
            b_hb_lv.text = partnerInfo.Level.ToString();
            // starLv is the level cap for the partner's current star count. Below the cap the
            // level number is shown; at or above it the max marker is shown instead. With a cap of
            // 60, level 59 shows "59" and level 60 shows the max marker.
            int starLv = PartnerStarLimitLvConfig.instance.Get(partnerInfo.star);
            b_hb_lv.gameObject.SetActive(partnerInfo.Level < starLv);
            b_lv_max.gameObject.SetActive(partnerInfo.Level >= starLv);
            b_icon_none.gameObject.SetActive(false);
            GlobalFunction.ChangeSprite(b_bg, "ui_jingjiechang_button_huobankuang");
            b_gou_yu.gameObject.SetActive(true);
            b_zhujue.gameObject.SetActive(false);

            Utility.AddLongPressEvent(gameObject, OnLongPress, 0.8f, true, 1);
        }

        /// <summary>
        /// Card for a real opponent's main actor. The icon comes from the actor config's skin,
        /// while quality and level come from the server data. Tapping the card opens the mini
        /// information panel.
        /// </summary>
        public void Init(c_player_module_info actorInfo)
        {
            cardType = CardType.otherActor;

            player_module_info = actorInfo;
            Major major = ActorConfig.instance.Get(actorInfo.major_info.major_id);
            MajorSkin skin = ActorSkinConfig.instance.Get(major.Skin_id);
            GlobalFunction.ChangeSprite(b_quality_bg, GlobalFunction.GetHeadQualityBg(actorInfo.major_info.quality));
            GlobalFunction.ChangeRawImage(b_icon, string.Format("headicon/{0}.png", skin.Icon), false, false);
            b_gou_yu.gameObject.SetActive(false);
            b_hb_lv.transform.parent.gameObject.SetActive(true);
            b_hb_lv.text = actorInfo.lv.ToString();
            b_icon_none.gameObject.SetActive(false);
            GlobalFunction.ChangeSprite(b_bg, "ui_jingjiechang_button_zhujuekuang");
            b_gou_yu.gameObject.SetActive(false);
            b_zhujue.gameObject.SetActive(true);

            Utility.SetButtonEvent(GetComponent<UnityEngine.UI.Button>(), OnClick);
        }

        /// <summary>
        /// Card for a real opponent's partner. Its icon uses the skin id sent by the server, and a
        /// wake value of 1 is passed as the awakened flag for the star display.
        /// </summary>
        public void Init(p_partner partnerInfo, c_player_module_info info)
        {
            cardType = CardType.otherPartner;

            otherPartnerInfo = partnerInfo;
            player_module_info = info;
            Partner partner = PartnerConfig.instance.Get(partnerInfo.partner_id);
            PartnerSkin skin = PartnerSkinConfig.instance.Get(partnerInfo.skin);
            GlobalFunction.ChangeSprite(b_quality_bg, GlobalFunction.GetHeadQualityBg(partner.Quality));
            GlobalFunction.ChangeRawImage(b_icon, string.Format("headicon/{0}.png", skin.Icon), false, false);
            GlobalFunction.SetPartnerStar(b_gou_yu, partnerInfo.star, partnerInfo.wake == 1);
            b_hb_lv.transform.parent.gameObject.SetActive(true);
            b_hb_lv.text = partnerInfo.lv.ToString();
            int starLv = PartnerStarLimitLvConfig.instance.Get(partnerInfo.star);
            b_hb_lv.gameObject.SetActive(partnerInfo.lv < starLv);
            b_lv_max.gameObject.SetActive(partnerInfo.lv >= starLv);
            b_icon_none.gameObject.SetActive(false);
            GlobalFunction.ChangeSprite(b_bg, "ui_jingjiechang_button_huobankuang");
            b_gou_yu.gameObject.SetActive(true);
            b_zhujue.gameObject.SetActive(false);

            Utility.SetButtonEvent(GetComponent<UnityEngine.UI.Button>(), OnClick);
        }

        /// <summary>
        /// Card for a robot's actor. Everything comes from config: quality from the actor's
        /// Init_quality and level from the robot entry.
        /// </summary>
        public void Init(int robotActorId, p_arena_player_info info)
        {
            cardType = CardType.robotActor;

            arena_player_info = info;
            ArenaMajorRobot robot = ArenaConfig.instance.GetActorCfg(robotActorId);
            Major major = ActorConfig.instance.Get(robot.Major_id);
            MajorSkin skin = ActorSkinConfig.instance.Get(major.Skin_id);
            GlobalFunction.ChangeSprite(b_quality_bg, GlobalFunction.GetHeadQualityBg(major.Init_quality));
            GlobalFunction.ChangeRawImage(b_icon, string.Format("headicon/{0}.png", skin.Icon), false, false);
            b_hb_lv.transform.parent.gameObject.SetActive(true);
            b_hb_lv.text = robot.Lv.ToString();
            b_icon_none.gameObject.SetActive(false);
            GlobalFunction.ChangeSprite(b_bg, "ui_jingjiechang_button_zhujuekuang");
            b_gou_yu.gameObject.SetActive(false);
            b_zhujue.gameObject.SetActive(true);

            Utility.SetButtonEvent(GetComponent<UnityEngine.UI.Button>(), OnClick);
        }

        /// <summary>
        /// Card for a robot's partner. The robot entry points to a partner config, and that
        /// partner's default skin gives the icon. The robot's Star and Lv decide the star display
        /// and the level or max marker.
        /// </summary>
        public void Init(p_arena_robot_partner partnerInfo, p_arena_player_info info)
        {
            cardType = CardType.robotPartner;

            arena_player_info = info;
            robotPartnerInfo = partnerInfo;
            ArenaPartnerRobot robot = ArenaConfig.instance.GetPartnerCfg(partnerInfo.robot_id);
            Partner partner = PartnerConfig.instance.Get(robot.Partner_id);
            PartnerSkin skin = PartnerSkinConfig.instance.Get(partner.Skin_id);
            GlobalFunction.ChangeSprite(b_quality_bg, GlobalFunction.GetHeadQualityBg(partner.Quality));
            GlobalFunction.ChangeRawImage(b_icon, string.Format("headicon/{0}.png", skin.Icon), false, false);
            GlobalFunction.SetPartnerStar(b_gou_yu, robot.Star, false);
            b_hb_lv.transform.parent.gameObject.SetActive(true);
            b_hb_lv.text = robot.Lv.ToString();
            int starLv = PartnerStarLimitLvConfig.instance.Get(robot.Star);
            b_hb_lv.gameObject.SetActive(robot.Lv < starLv);
            b_lv_max.gameObject.SetActive(robot.Lv >= starLv);
            b_icon_none.gameObject.SetActive(false);
            GlobalFunction.ChangeSprite(b_bg, "ui_jingjiechang_button_huobankuang");
            b_gou_yu.gameObject.SetActive(true);
            b_zhujue.gameObject.SetActive(false);

            Utility.SetButtonEvent(GetComponent<UnityEngine.UI.Button>(), OnClick);
        }

        /// <summary>
        /// Opens the mini information panel with every data field. Only the fields filled by this
        /// card's Init are non-null, and card_type tells the panel which of them to read.
        /// </summary>
        void OnClick()
        {
            ui_arena_partnerinformation.PanelParam panelParam = new ui_arena_partnerinformation.PanelParam();
            panelParam.panel_type = ui_arena_partnerinformation.PanelType.mini;
            panelParam.card_type = cardType;
            panelParam.formation = formation;
            panelParam.actor_info = actorInfo;
            panelParam.partner_info = partnerInfo;
            panelParam.player_module_info = player_module_info;
            panelParam.other_partner = otherPartnerInfo;
            panelParam.arena_player_info = arena_player_info;
            panelParam.robot_partner_info = robotPartnerInfo;

            ui_arena_partnerinformation.OpenPanel(null, panelParam);
        }

        /// <summary>
        /// Only your own formation cards set formation, so long presses on other cards do nothing.
        /// A null actorInfo means the card was built by the partner overload.
        /// </summary>
        void OnLongPress()
        {
            if (formation != null)
            {
                if (actorInfo == null)
                {
                    ui_arena_partnerinformation.OpenPanel(partnerInfo, formation);
                }
                else
                {
                    ui_arena_partnerinformation.OpenPanel(actorInfo, formation);
                }
            }
        }
    }

    GridLayoutGroup b_player_grid;

    UnityEngine.UI.Button b_formation_btn;
    GridLayoutGroup b_my_formation_grid;

    UnityEngine.UI.Button b_shop_btn;
    UnityEngine.UI.Button b_record_btn;
    Image b_red_point;
    UnityEngine.UI.Button b_back_btn;

    UnityEngine.UI.Button b_rule_button;

    UnityEngine.UI.Button b_rank_btn;
    TextMeshProUGUI b_rank_txt;

    TextMeshProUGUI b_reward_txt;
    UnityEngine.UI.Button b_reward_btn;

    TextMeshProUGUI b_times_txt;
    UnityEngine.UI.Button b_refresh_btn;

    /// <summary>
    /// Row and card templates: b_t_playerItem for opponent rows, b_t_partnerCardBtn for cards
    /// inside those rows, and b_t_partnerCardBtnjifang for your own formation.
    /// </summary>
    playerItem b_t_playerItem;
    partnerCardBtn b_t_partnerCardBtn;
    partnerCardBtn b_t_partnerCardBtnjifang;

    /// <summary>
    /// Filled by OnRefreshReward through GetRewardId, and read by OnClickRewardBtn when the reward
    /// is claimed.
    /// </summary>
    ArenaFirstReward rewardInfo;

    /// <summary>
    /// The reward button's material, fetched and set up once, then swapped on or off in
    /// OnRefreshReward.
    /// </summary>
    Material buttonMaterial;
    /// <summary>
    /// Opens the panel as a full-screen stacked view, then sends both data requests right away. The
    /// panel is filled when the replies raise ui_arena_info and ui_arena_challenge_list.
    /// </summary>
    public static void OpenPanel(Action<GameObject, object> openedHandle = null, object body = null)
    {
        string prefabName = "ui_arena_main";

        OpenPanelMsg msg = new OpenPanelMsg();
        msg.Depth = 0;
        msg.IsFullScreen = true;
        msg.ABName = prefabName;
        msg.PanelName = prefabName;
        msg.OpenedHandle = openedHandle;
        msg.Body = body;
        msg.BgType = 1;
        msg.IsInStack = true;
        GlobalFunction.OpenPanel(prefabName, msg);

        ArenaProxy proxy = Proxy<ArenaProxy>.Instance;
        proxy.c2s_get_arena_info();
        proxy.c2s_get_arena_challenge_list(false);
    }
    public override void AddComponentEvents()
    {
        Utility.SetButtonEvent(b_refresh_btn, OnClickRefreshBtn);
        Utility.SetButtonEvent(b_record_btn, OnClickRecordBtn);
        Utility.SetButtonEvent(b_shop_btn, OnClickShopBtn);
        Utility.SetButtonEvent(b_rank_btn, OnClickRankBtn);
        Utility.SetButtonEvent(b_reward_btn, OnClickRewardBtn);
        Utility.SetButtonEvent(b_formation_btn, OnClickFormationBtn);
        Utility.SetButtonEvent(b_back_btn, OnClickBackBtn);
        Utility.SetButtonEvent(b_rule_button, OnClickRuleBtn);
    }

    /// <summary>
    /// Each arena notification goes to its own refresh handler. ALL_INFO_UPDATE sends the same two
    /// data requests again, and ui_red_info updates the red point.
    /// </summary>
    public override void RegNotifacationAndHandler()
    {
        RegNotifacationAndHandler(ENotificationIDs.ui_arena_info, OnGetAreanInfo);
        RegNotifacationAndHandler(ENotificationIDs.ui_arena_challenge_list, OnRefreshChallengeList);
        RegNotifacationAndHandler(ENotificationIDs.ui_arena_reward, OnRefreshReward);
        RegNotifacationAndHandler(ENotificationIDs.ui_arena_buy_times, OnRefreshTimes);
        RegNotifacationAndHandler(ENotificationIDs.ui_arena_formation, OnRefreshFormation);
        RegNotifacationAndHandler(ENotificationIDs.ALL_INFO_UPDATE, OnReconnect);
        RegNotifacationAndHandler(ENotificationIDs.ui_red_info, OnRefreshRed);
    }

    /// <summary>
    /// Sends the same two requests as OpenPanel, so the panel redraws when their replies arrive.
    /// </summary>
    public void OnReconnect(INotification notification)
    {
        ArenaProxy proxy = Proxy<ArenaProxy>.Instance;
        proxy.c2s_get_arena_info();
        proxy.c2s_get_arena_challenge_list(false);
    }

    /// <summary>
    /// Returns early while no arena info has arrived, since every refresh below reads
    /// ArenaProxy.Info. After setting the rank text, it redraws the formation, the opponent list,
    /// the reward, the attempt count and the red point.
    /// </summary>
    public override void OnRefreshPanel(object obj)
    {
        s2c_get_arena_info info = Proxy<ArenaProxy>.Instance.Info;
        if (info == null)
        {
            return;
        }
        b_rank_txt.text = info.rank.ToString();
        RefreshMyFormation();
        OnRefreshChallengeList(null);
        OnRefreshReward(null);
        OnRefreshTimes(null);
        OnRefreshRed(null);
    }

    /// <summary>
    /// Runs when the panel comes back into view. It sets LoginProxy.NeedNetwork to true and
    /// requests fresh arena data.
    /// </summary>
    public override void OnRestoreUI()
    {
        base.OnRestoreUI();
        Proxy<LoginProxy>.Instance.NeedNetwork = true;
        ArenaProxy proxy = Proxy<ArenaProxy>.Instance;
        proxy.c2s_get_arena_info();
        proxy.c2s_get_arena_challenge_list(false);
    }

    /// <summary>
    /// GetRewardId uses best_rank and reward_id_list to decide whether a first-rank reward can be
    /// claimed, and writes the reward entry to rewardInfo. The button is clickable only when it
    /// returns true.
    /// </summary>
    void OnRefreshReward(INotification notification)
    {
        s2c_get_arena_info info = Proxy<ArenaProxy>.Instance.Info;
        bool isHaveReward = ArenaConfig.instance.GetRewardId(info.best_rank, info.reward_id_list, out rewardInfo);
        b_reward_btn.interactable = isHaveReward;

        // The first call fetches the button image's material and sets its _StencilComp to
        // GreaterEqual. After that, the image uses this material while a reward is available and
        // null otherwise.
        if (buttonMaterial == null)
        {
            buttonMaterial = b_reward_btn.GetComponent<Image>().material;
            buttonMaterial.SetFloat("_StencilComp", (float)CompareFunction.GreaterEqual);
        }
        b_reward_btn.GetComponent<Image>().material = isHaveReward == true ? buttonMaterial : null;

        // Without a reward entry, the reward text is hidden and the method stops here.
        if (rewardInfo == null)
        {
            b_reward_txt.gameObject.SetActive(false);
            return;
        }

        RewardTemplate rewardTD = RewardConfig.instance.Get(rewardInfo.Reward_id);
        if (rewardTD != null)
        {
            // Message 1155 is formatted with the rank needed and the reward's gold amount. If no
            // reward template is found, the old text stays.
            b_reward_txt.text = string.Format(CommonMsgConfig.instance.GetString(1155), rewardInfo.Need_rank, rewardTD.Reward_gold);
        }
    }

    void OnRefreshTimes(INotification notification)
    {
        s2c_get_arena_info info = Proxy<ArenaProxy>.Instance.Info;
        // Shows remaining attempts over the limit. With 0 left and a limit of 5, it shows a red
        // "0" then "/5". Any other count is shown in white.
        b_times_txt.text = String.Format("<color={0}>{1}</color>/{2}", info.left_times == 0 ? "#ff0000" : "#ffffff", info.left_times, Proxy<ArenaProxy>.Instance.timesLimit);
    }

    /// <summary>
    /// Rebuilds your own cards, then broadcasts ui_dungeon_change with the current arena formation
    /// and the arena group type.
    /// </summary>
    void OnRefreshFormation(INotification notification)
    {
        RefreshMyFormation();

        p_dungeon_info dungeonInfo = new p_dungeon_info();
        dungeonInfo.formation = Proxy<ArenaProxy>.Instance.Info.formation;
        dungeonInfo.mGroupType = ui_dungeon_change_GroupType.e_arena;

        GlobalFunction.SendNotification(ENotificationIDs.ui_dungeon_change, dungeonInfo);
    }

    void OnGetAreanInfo(INotification notification)
    {
        OnRefreshPanel(null);
    }

    /// <summary>
    /// With no notification body, the e_rank red point is looked up directly. A body that names a
    /// different red point is ignored.
    /// </summary>
    void OnRefreshRed(INotification noti)
    {
        if (noti == null || noti.Body == null)
        {
            b_red_point.gameObject.SetActive(Proxy<RedPointProxy>.Instance.IsRed(RedPointEnum.e_rank));
            return;
        }
        RedPointEnum red = (RedPointEnum)noti.Body;
        if (red != RedPointEnum.e_rank)
        {
            return;
        }

        b_red_point.gameObject.SetActive(Proxy<RedPointProxy>.Instance.IsRed(red));
    }

    /// <summary>
    /// Clears the grid and rebuilds it with the main actor first, then one card for each
    /// partner_pos entry, in list order.
    /// </summary>
    void RefreshMyFormation()
    {
        Utility.RemoveAllChild(b_my_formation_grid);
        p_formation info = Proxy<ArenaProxy>.Instance.Info.formation;

        partnerCardBtn build = Instantiate(b_t_partnerCardBtnjifang);
        build.Init(info.major_id, info);
        build.transform.SetParent(b_my_formation_grid.transform, false);

        List<p_partner_pos> partners = info.partner_pos;
        for (int i = 0; i < partners.Count; i++)
        {
            build = Instantiate(b_t_partnerCardBtnjifang);
            build.Init(partners[i], info);
            build.transform.SetParent(b_my_formation_grid.transform, false);
        }
    }

    /// <summary>
    /// The grid is cleared before the null check, so a null list leaves it empty.
    /// </summary>
    void OnRefreshChallengeList(INotification notification)
    {
        Utility.RemoveAllChild(b_player_grid);

        List<p_arena_player_info> challengeList = Proxy<ArenaProxy>.Instance.ChallengeList;
        if (challengeList == null)
        {
            return;
        }
        playerItem build;
        for (int i = 0; i < challengeList.Count; i++)
        {
            build = Instantiate(b_t_playerItem);
            build.Init(challengeList[i], this);
            build.transform.SetParent(b_player_grid.transform, false);
        }
    }

    /// <summary>
    /// 刷新
    /// </summary>
    void OnClickRefreshBtn()
    {
        // The refresh button asks for the challenge list with true, while OpenPanel, OnReconnect
        // and OnRestoreUI pass false.
        Proxy<ArenaProxy>.Instance.c2s_get_arena_challenge_list(true);
    }

    /// <summary>
    /// 战报
    /// </summary>
    void OnClickRecordBtn()
    {
        ui_arena_battlerecord.OpenPanel();
    }
    /// <summary>
    /// 商店
    /// </summary>
    void OnClickShopBtn()
    {
        ui_arena_shop.OpenPanel();
    }
    /// <summary>
    /// 排行榜
    /// </summary>
    void OnClickRankBtn()
    {
        ui_arena_ranklist.OpenPanel();
    }

    void OnClickRewardBtn()
    {
        // rewardInfo is dereferenced here without a check. The code relies on OnRefreshReward
        // making the button clickable only when GetRewardId returned true.
        Proxy<ArenaProxy>.Instance.c2s_arena_first_rank_reward(rewardInfo.Reward_id);
    }

    /// <summary>
    /// Opens the shared team-change panel with the arena formation and the e_arena group type.
    /// </summary>
    void OnClickFormationBtn()
    {
        //阵容
        p_dungeon_info dungeonInfo = new p_dungeon_info();
        dungeonInfo.formation = Proxy<ArenaProxy>.Instance.Info.formation;
        dungeonInfo.mGroupType = ui_dungeon_change_GroupType.e_arena;
        GlobalFunction.OpenPanel("ui_dungeon_change", dungeonInfo);
    }

    void OnClickRuleBtn()
    {
        ui_arena_rule.OpenPanel();
    }

    void OnClickBackBtn()
    {
        // Closes this panel through ViewControl's back handling.
        ViewControl.instance.DoBack();
    }
    /// <summary>
    /// Adds nothing beyond the base panel's cleanup.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
    }
}
