/*
 * Drives one full-screen panel that shows either the player's hero, with info, skill, pet and skin
 * tabs, or a partner, with info, equipment and awake tabs. OnRefreshPanel fixes the panel mode and
 * starting tab, creates the item pools and plays the entry clip. InitPanelGrid builds the tab
 * buttons, and SetPanelData sends the current tab to one filler method; proxy notifications call
 * these again to redraw. Fillers switch the shared transforms on and off and fill pooled rows from
 * flat string lists whose stride, two or three strings per row, must match between the list
 * builder and its reader. The pet view keeps a preview of selected items in m_pet_qianghua_data
 * and replays it as an animated result once the success notification arrives; the skin, equipment
 * and awake views are separate panels loaded on first use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Assets.Game.Proxy.Player;
using Assets.Game.Proxy.Bag;
using TDStruct;
using NetProtocal;
using Assets.Component.UICustom;
using Assets.Scripts.Component;
using Newtonsoft.Json;
using PoolManager;
using DG.Tweening;

/// <summary>
/// Panel component run through BaseUIPanel hooks: SetPanlAttribite and RegNotifacationAndHandler
/// register it, AddComponentEvents binds buttons, OnRefreshPanel runs on each open, and OnDestroy
/// tears down the model, sub-panels, tween, pools and timer in that order.
/// </summary>
class ui_role : BaseUIPanel
{
    /// <summary>
    /// Row of the level grid: attribute name, value and an optional bonus string, filled three
    /// strings at a time by SetLvInfoData and SetPartnerInfoData, and two at a time by
    /// SetPetLvInfoData, which clears b_addnum.
    /// </summary>
    public class role_item : MonoBehaviour
    {
        public TMPro.TextMeshProUGUI b_desc;
        public TMPro.TextMeshProUGUI b_num;
        public TMPro.TextMeshProUGUI b_addnum;
    }
    /// <summary>
    /// Tab button made by InitPanelGrid; OnClickMenuItem reads m_type to switch tabs, and
    /// ChooseRight swaps the button sprite between m_normal and m_choose.
    /// </summary>
    public class right_item : MonoBehaviour
    {
        public Button b_xinxi;

        public Image b_red_point;

        /// <summary>
        /// Child view this tab opens; OnClickMenuItem copies it into m_now_child_type before
        /// redrawing.
        /// </summary>
        public RolePanelChildType m_type;    
        /// <summary>
        /// Sprite names from GetRightImage and GetRightChooseImage for the unselected and selected
        /// states.
        /// </summary>
        public string m_normal;
        public string m_choose;
    }

    /// <summary>
    /// Row of the detail grid; SetDetailInfo and SetPartnerDetailInfo each read two strings per row
    /// and set b_addnum to an empty string.
    /// </summary>
    public class detail_item : MonoBehaviour
    {
        public TMPro.TextMeshProUGUI b_detail_desc;
        public TMPro.TextMeshProUGUI b_num;
        public TMPro.TextMeshProUGUI b_addnum;
    }

    /// <summary>
    /// Slot used by the equipped hero skills, the full hero skill list, pet skills and partner
    /// skills; click and long-press handlers find it as the parent of the pressed button.
    /// </summary>
    public class skill_item : MonoBehaviour
    {
        public TMPro.TextMeshProUGUI b_skill_lv;
        public TMPro.TextMeshProUGUI b_skilllv;
        public Button b_item_t;
        public Image b_empty;
        public YYRawImage b_skill_icon;
        public Image b_yi_pei_kuang;
        public Image b_skillkuang;
        public Image b_zhuangbei;
        public Image b_yi_pei;
        public Image b_red;
        public Text b_skill_name;
        public Image b_can_change;
        public TMPro.TextMeshProUGUI b_fire_num;
        public Image b_skill_lock;
        public Image b_red_point;
        /// <summary>
        /// Skill id the slot stands for; 0 marks an empty equipped slot, and OnPressSkill ignores
        /// presses on such slots.
        /// </summary>
        public int skill_id;
        /// <summary>
        /// Equipped slot position sent to c2s_major_skill_switch; OnClickSkillItemBottom and
        /// OnChooseBottomSkill both skip slot 1, so that slot is never offered for replacement
        /// here.
        /// </summary>
        public int m_index;
        /// <summary>
        /// When non-zero, OnPressSkill opens ui_skill_info with a CSkillInfo carrying this partner
        /// id instead of passing the bare skill id.
        /// </summary>
        public long m_partner_id;
        /// <summary>
        /// Set by SetSkillAll when the skill level is 0; OnClickSkillItem then shows a tip and does
        /// nothing else.
        /// </summary>
        public bool m_locked;
    }

    /// <summary>
    /// Cell of the scrolling item list in the pet view; SetFaBaoListData stores the item id here,
    /// and OnClickPetFaBao toggles that id in m_pet_qiang_hua_list.
    /// </summary>
    public class equipItem : MonoBehaviour
    {

        public Image b_selectImg;
        public TMPro.TextMeshProUGUI b_levelTxt;

        public YYRawImage b_icon;
        public Transform b_iconContainer;
        public Image b_iconBg;
        public Image b_star1;
        public Image b_star2;
        public Image b_star3;
        public Image b_star4;
        public Image b_star5;
        public Image b_star6;

        /// <summary>
        /// Item id bound to this cell; used both for the selection toggle and for the selected
        /// state pushed into b_t_equipItemSuitAngle.
        /// </summary>
        public int m_fabao_id;
    }

    /// <summary>
    /// Cell of the pet warp list; pet_id is how a click on b_click is traced back to a SoulPetInfo.
    /// </summary>
    public class partner_item : MonoBehaviour
    {

        public Image b_hb_bg;
        public YYRawImage b_hb_icon;
        public Image b_hb_biankuang;
        public Image b_hb_choose;
        public Button b_click;
        public Image b_fight;
        public Image b_lock;
        public TMPro.TextMeshProUGUI b_hb_lv;
        public Image b_lv_max;
        public Image b_red_point;

        public Image b_petnamebg;
        public TMPro.TextMeshProUGUI b_petname;

        /// <summary>
        /// Pet id written by SetPetListData's bind callback; OnClickPetItem compares it with
        /// m_choose_pet_id.
        /// </summary>
        public long pet_id;

        /// <summary>
        /// Fills one cell from a pet: quality background and frame, level, portrait, name and red
        /// point. The fight marker is only touched when the player has a current pet; when it is
        /// shown the red point is hidden afterwards, so the fighting pet never shows both.
        /// </summary>
        public void SetItemInfo(SoulPetInfo p_info)
        {
            GlobalFunction.ChangeSprite(b_hb_bg, GlobalFunction.GetQualityBg(p_info.cfg.Quality));
            b_hb_lv.text = p_info.Level.ToString();
            GlobalFunction.ChangeRawImage(b_hb_icon, string.Format("lihui/{0}.png", p_info.cfg.Image_2D), false, false);
            GlobalFunction.ChangeSprite(b_hb_biankuang, GlobalFunction.GetHeadQualityBg(p_info.cfg.Quality), null, false, false);
            b_lock.gameObject.SetActive(false);
            if (Proxy<PlayerProxy>.Instance.PlayerInfo.CurSoulPetInfo != null)
            {
                b_fight.gameObject.SetActive(p_info.id == Proxy<PlayerProxy>.Instance.PlayerInfo.CurSoulPetInfo.id);
            }
            b_petnamebg.gameObject.SetActive(true);
            b_petname.text = p_info.cfg.Pet_name;
            b_red_point.gameObject.SetActive(Proxy<RedPointProxy>.Instance.IsRed(RedPointEnum.e_role_pet, p_info.id));
            if (b_fight.gameObject.activeSelf)
            {
                b_red_point.gameObject.SetActive(false);
            }
        }
    }

	/// <summary>
	/// Row of the before/after attribute grids in the pet view; when the level does not change,
	/// both value texts get the same string.
	/// </summary>
	public class qh_item : MonoBehaviour
	{
		public TMPro.TextMeshProUGUI b_attr;
        public TMPro.TextMeshProUGUI b_value1;
        public TMPro.TextMeshProUGUI b_value2;
	}
    /// <summary>
    /// Snapshot of the last preview made by SetPetLvInfoQiangHua. PetQiangHuaSuccess passes it to
    /// SetPetLvInfoQiangHuaAfter, so the result screen plays the levels, exp and attribute rows of
    /// that preview; _attribute holds two strings per row when _lv_before equals _lv_after and
    /// three strings otherwise.
    /// </summary>
    private class CPetQiangHuaData
    {
        public int _lv_before;
        public int _lv_after;
        public int _exp_before;
        public int _exp_after;
        public int _exp_max;

        public List<string> _attribute;

        /// <summary>
        /// The list is created here so the Clear and AddRange calls in SetPetLvInfoQiangHua always
        /// find an instance.
        /// </summary>
        public CPetQiangHuaData()
        {
            _attribute = new List<string>();
        }
    }

    /// <summary>
    /// Open body that picks both the mode and the starting tab; OnRefreshPanel also accepts a bare
    /// RolePanelType, which opens on E_Info.
    /// </summary>
    public class UIRoleOpenData
    {
        public RolePanelType _panel_type;
        public RolePanelChildType _child_type;
    }
        private Button b_back;
        private Button b_change;

        private YYRawImage b_role_top;
        private Transform b_role_lihui;
        private YYRawImage b_role;
        private Transform b_role_3d;
        private YYRawImage b_role_name;
        private Transform b_partner_lihui;
        private Transform b_partner_3d;
        private YYRawImage b_partner;
        private YYRawImage b_partner_name;
        private Button b_lihui_lock;
        private Image b_partner_lock;

        private Image b_fabao;
        private Transform b_arrow;

        private Button b_rightArrow;    //右切换按钮
        private Button b_leftArrow;     //左切换按钮

        private Transform b_pet_list;        
        private YYUIWarpContent b_pet_sv;
        private GridLayoutGroup b_partner_Grid;
        private TMPro.TextMeshProUGUI b_pet_num;
        private Button b_pet_sort;
        private Image b_sotr_type;

        private Transform b_fabao_list;
        private TMPro.TextMeshProUGUI b_fb_num;
        private Button b_star_up;
        private Button b_star_down;
        private Button b_lv_up;
        private Button b_lv_down;
        private YYUIWarpContent b_ScrollView;
        private GridLayoutGroup b_fabao_Grid;

        private Image b_bg1;
        private Image b_bg2;
        private Image b_bg3;
        private Transform b_right_top_bg;
        private Image b_title;
        private Image b_petskillbg;
        private GridLayoutGroup b_right_Grid;

        private Transform b_lv_info;
        private Image b_bar_add;
        private Image b_bar;
        private Text b_value;
        private Text b_lv;
        private GridLayoutGroup b_info_Grid;
        private TMPro.TextMeshProUGUI b_skill_notice;
        private TMPro.TextMeshProUGUI b_skill_notice2;

        private Transform b_info_skill;
        private GridLayoutGroup b_skill_Grid;

        private Transform b_detaol_info;
        private Image b_detail;
        private GridLayoutGroup b_detail_Grid;

        private Transform b_skill;
        private GridLayoutGroup b_up_skill_Grid;

        private Transform b_pet_info;
        private Button b_qiang_hua;
        private Button b_chu_zhan;
        private TMPro.TextMeshProUGUI b_no_pet;

        private Transform b_pet_qiang_hua;
        private Transform b_qh_state_1;
        private YYRawImage b_qh_name;
        private YYRawImage b_qh_icon;
        private Image b_qh_info;
        private Image b_qh_bar_add;
        private Image b_qh_bar;
        private Text b_qh_value;
        private Text b_qh_lv;
        private GridLayoutGroup b_qh_info_Grid;
        private Text b_qh_cost;
        private Button b_qiang_hua_2;

        private Transform b_qh_state_2;
        private Button b_qh_state2_bg;
        private Transform b_shuju;
        private YYRawImage b_qh_icon2;
        private Text b_qh_lv_change;
        private Text b_qh_lv_change_after;
        private Image b_blueBar;            // 蓝色
        private Image b_yellowBar;          // 黄色
        private Text b_valueTxt;
        private GridLayoutGroup b_qh_success_Grid;
        private Button b_pet_qiang_hua_2;

        private Transform b_bottom_left;

        // 客户端红点
        private Image b_red_point;
        /// <summary>
        /// Templates cloned by InitPanelGrid or spawned through the pools; the two skill pools
        /// share b_t_skill_item and the two attribute pools share b_t_qh_item.
        /// </summary>
        private partner_item b_t_partner_item;
        private skill_item b_t_skill_item;
        private right_item b_t_right_item;
        private role_item b_t_role_item;
        private equipItem b_t_equipItem;
        private qh_item b_t_qh_item;
		private detail_item b_t_detail_item;

        /// <summary>
        /// State of DoWaitPlayerClick: a release only counts once a press has begun after the wait
        /// started.
        /// </summary>
        private bool touchStart;
        private bool touchEnd;

        /// <summary>
        /// Hero or partner mode; selects the tab list in InitPanelGrid and the branch of
        /// SetPanelData.
        /// </summary>
        private RolePanelType m_now_type;
        /// <summary>
        /// Tab currently drawn; SetPanelData dispatches on it, and the arrow handlers reset it to
        /// E_Info when the new partner has no awake tab.
        /// </summary>
        private RolePanelChildType m_now_child_type;
        /// <summary>
        /// Partner shown in partner mode; set from the role_partner_info body and by the arrow
        /// buttons, and read by every partner filler.
        /// </summary>
        public long m_cur_partner_id = 0;
        /// <summary>
        /// Path of the last model load requested, shared by hero and partner models. A new load
        /// starts only when the path changes, and both load callbacks drop any object whose name no
        /// longer matches this value.
        /// </summary>
        private string m_cur_lihui = string.Empty;

        /// <summary>
        /// Time.fixedTime at the start of a skill press, compared on release with the 0.5 s
        /// threshold.
        /// </summary>
        private float m_press_time = 0;
        /// <summary>
        /// Id of the pending 0.5 s long-press timer; reset to 0 when a short press cancels it.
        /// </summary>
        private int m_press_timer = 0;

        /// <summary>
        /// Skill picked in the full list and waiting for a slot click; 0 means none, and
        /// OnClickSkillItemBottom does nothing while it is 0.
        /// </summary>
        private int m_choose_top_skill_id;
        /// <summary>
        /// Per-frame timer that waits for the next tap to clear the skill choice; 0 when idle,
        /// which keeps OnClickSkillItem from starting a second one.
        /// </summary>
        private int m_wait_click_time_id;

        /// <summary>
        /// Pet selected in the pet list; OnOpenPet sets it to the first pet when it is still 0.
        /// </summary>
        private long m_choose_pet_id;
        /// <summary>
        /// Sort order of the item list; reset to E_Star_Up on every open.
        /// </summary>
        PetFaBaoSortType m_pet_fabao_sort_type;
        /// <summary>
        /// Item ids chosen in the pet view and sent with c2s_pet_up_lv; GetChooseFaBao tests
        /// membership, and ShowPetInfo, OnOpenPet and PetQiangHuaSuccess clear it.
        /// </summary>
        private List<int> m_pet_qiang_hua_list;
        private CPetQiangHuaData m_pet_qianghua_data;

        /// <summary>
        /// Set by SetQiangHuaPetInfo when the player's Lingshi is below the summed cost;
        /// OnClickPetQiangHuaSure refuses to send while it is true.
        /// </summary>
        private bool lingshi_not_enough = false;

        /// <summary>
        /// Hero level cap shown after the level; reaching it switches the exp text to a config
        /// message and fills the bar.
        /// </summary>
        public static readonly int m_role_max_lv = 50;

        /// <summary>
        /// Set when the pet or skill tab is opened; RedPointOnClose then subtracts that category's
        /// red point on destroy.
        /// </summary>
        private bool m_open_pet = false;
        private bool m_open_skil = false;

        /// <summary>
        /// Sub-panels loaded on first use and then reused; each stays null until its load callback
        /// runs.
        /// </summary>
        private ui_part_equipment ui_equipment_panel;

        private ui_partner_awake ui_partner_awake_panel;
        private ui_role_skin ui_role_skin_panel;

        /// <summary>
        /// Pool groups and pools made in PoolLogic; each list has its own group, so DespawnAll on
        /// one list leaves the others alone even when two pools share a prefab.
        /// </summary>
        PoolManager.PoolGroup m_lv_info_pool_group;
        PoolManager.PrefabPool m_lv_info_pool;
        PoolManager.PoolGroup m_detail_pool_group;
        PoolManager.PrefabPool m_detail_pool;
        PoolManager.PoolGroup m_skill_pool_group;
        PoolManager.PrefabPool m_skill_pool;
        PoolManager.PoolGroup m_skill_all_pool_group;
        PoolManager.PrefabPool m_skill_all_pool;
        PoolManager.PoolGroup m_pet_qianghua_pool_group;
        PoolManager.PrefabPool m_pet_qianghua_pool;
        PoolManager.PoolGroup m_pet_qianghua_after_pool_group;
        PoolManager.PrefabPool m_pet_qianghua_after_pool;

        /// <summary>
        /// Level the result bar animation is on; DOProgressBarAnimation raises it by one per
        /// completed fill.
        /// </summary>
        private int curAnimLv;
        /// <summary>
        /// The bar tween in progress; a new preview kills it before starting another, and OnDestroy
        /// kills it too.
        /// </summary>
        private Tween tweener;
        private List<Tween> tweenerList = new List<Tween>();

        /// <summary>
        /// Opens this panel full-screen at depth 0 with no background mask; body travels in the
        /// OpenPanelMsg, and openedHandle is passed along with it.
        /// </summary>
        public static void OpenPanel(Action<GameObject, object> openedHandle = null, object body = null)
        {
            string panelname = ViewID.ui_role.ToString();
            GlobalFunction.OpenPanel(panelname, new OpenPanelMsg()
            {
                Depth = 0,
                IsFullScreen = true,
                ABName = panelname,
                PanelName = panelname,
                OpenedHandle = openedHandle,
                Body = body,
                BgType = BgMaskType.eNone,
            });
        }

        /// <summary>
        /// Registers the panel under its runtime type name and marks it as kept in the panel stack.
        /// </summary>
        public override void SetPanlAttribite()
        {
            PanelName = this.GetType().ToString();
            IsInStack = true;
        }

        /// <summary>
        /// Routes proxy notifications to redraw methods; role_update and ALL_INFO_UPDATE both just
        /// redraw the current tab through SetPanelData.
        /// </summary>
        public override void RegNotifacationAndHandler()
        {
            // 角色信息
            RegNotifacationAndHandler(ENotificationIDs.role_partner_info, OnPartner);

            // 红点刷新
            RegNotifacationAndHandler(ENotificationIDs.role_update, OnRoleUpdate);

            // 宠物强化
            RegNotifacationAndHandler(ENotificationIDs.role_pet_qh_success, OnPetQhSuccess);

            // lock
            RegNotifacationAndHandler(ENotificationIDs.role_partner_lock, OnPartnerLock);

            // 断线重连恢复数据显示
            RegNotifacationAndHandler(ENotificationIDs.ALL_INFO_UPDATE, OnReconnectRefresh);
        }

        /// <summary>
        /// Binds the panel's fixed buttons. Both the result background and b_pet_qiang_hua_2 close
        /// the result view, and b_detail gets a press/release handler rather than a click so the
        /// detail box grows only while held.
        /// </summary>
        public override void AddComponentEvents()
        {
            Utility.AddButtonEvent(b_back, OnClickBack);
            Utility.AddButtonEvent(b_change, OnClickChange);
            Utility.AddButtonEvent(b_qiang_hua, OnClickQiangHua);
            Utility.AddButtonEvent(b_chu_zhan, OnClickChuZhan);

            Utility.AddButtonEvent(b_pet_sort, OnClickPetSort);

            Utility.AddButtonEvent(b_star_up, OnClickFaBaoSort1);
            Utility.AddButtonEvent(b_star_down, OnClickFaBaoSort2);
            Utility.AddButtonEvent(b_lv_up, OnClickFaBaoSort3);
            Utility.AddButtonEvent(b_lv_down, OnClickFaBaoSort4);

            Utility.AddButtonEvent(b_qiang_hua_2, OnClickPetQiangHuaSure);
            Utility.AddButtonEvent(b_qh_state2_bg, OnClickQiangHua2Bg);
            Utility.AddButtonEvent(b_pet_qiang_hua_2, OnClickQiangHua2Bg);

            Utility.AddButtonEvent(b_lihui_lock, OnClickLiHuiLock);
            Utility.AddButtonEvent(b_rightArrow, OnClickRightArrow);
            Utility.AddButtonEvent(b_leftArrow, OnClickLeftArrow);

            GlobalFunction.AddLongPress(b_detail.gameObject, OnClickDetail);
        }

        /// <summary>
        /// Stops the Animation from playing on its own, so OnRefreshPanel decides which clip runs
        /// on open.
        /// </summary>
        void Awake()
        {
            Animation ani = this.GetComponent <Animation>();
            ani.playAutomatically = false;
        }

        // 重写
        public override void OnRefreshPanel(object obj)
        {
            // Runs on every open: resets the canvas order, creates the pools, reads the mode and
            // tab from the body, resets the item sort and selection, then starts the mode's entry
            // clip.
            gameObject.GetComponent<Canvas>().sortingOrder = 0;

            // Pools must exist before any filler runs, because every Set...Data method spawns rows
            // from them.
            PoolLogic();
            if (obj is UIRoleOpenData)
            {
                UIRoleOpenData data = obj as UIRoleOpenData;
                m_now_type = data._panel_type;
                m_now_child_type = data._child_type;
            }
            else
            {
                // Any body that is not a UIRoleOpenData is unboxed as RolePanelType, so callers
                // must pass one of the two.
                m_now_type = (RolePanelType)obj;
                m_now_child_type = RolePanelChildType.E_Info;
            }
           
            m_pet_fabao_sort_type = PetFaBaoSortType.E_Star_Up;
            m_pet_qiang_hua_list = new List<int>();
            // Clears the preview bar so a stale fill does not show before the first preview tween.
            b_qh_bar_add.fillAmount = 0f;

            Animation animation = this.GetComponent<Animation>();
            if (m_now_type == RolePanelType.E_Role)
            {
                // Hero mode builds tabs and draws the tab at once, then plays the entry clip and
                // the current actor's audio.
                InitPanelGrid();
                SetPanelData();
                // 动画
                animation.Play("ui_role_in");
                AudioManager.Instance.PlayAudio(AudioManager.AudioType.eCommon, Proxy<PlayerProxy>.Instance.PlayerInfo.CurActorInfo.Cfg.Audio_name);
                // GuideProxy is told to wait for the entry clip to finish.
                Proxy<GuideProxy>.Instance.WaitAnimationFinish(animation, "ui_role_in");
            }
            else if (m_now_type == RolePanelType.E_Partner)
            {
                // Partner mode only plays the switch clip here; tabs and data are built by
                // OnPartner, which gets the partner id from the role_partner_info notification.
                animation.Play("ui_role_qiehuan1");
                Proxy<GuideProxy>.Instance.WaitAnimationFinish(animation, "ui_role_qiehuan1");
                b_petskillbg.gameObject.SetActive(false);

            }
        }

        public override void OnDestroy()
        {
            // The hero model is destroyed before the base teardown, then sub-panels, the bar
            // tween, the pools, the tap-wait timer and the tab red points are cleaned up.
            DesotryRoleLihui();
            base.OnDestroy();

            if(ui_partner_awake_panel!=null)
            {
                ui_partner_awake_panel.DoDestory();
            }
            if(ui_role_skin_panel!=null)
            {
                ui_role_skin_panel.DoDestory();
            }
            if(tweener!=null)
            {
                tweener.Kill();
            }
            PoolDestoryLogic();
            Singleton<TimerManager>.instance.RemoveTimer(m_wait_click_time_id);
            RedPointOnClose();
        }

        void OnPartner(INotification notification)
        {
            // A null body keeps the previous partner id; either way the tabs are rebuilt, because
            // the awake tab depends on the partner.
            if (notification.Body != null)
            {
                m_cur_partner_id = (long)notification.Body;
            }

            InitPanelGrid();
            SetPanelData();
        }

        void OnRoleUpdate(INotification notification)
        {
            // Redraws whatever tab is current.
            SetPanelData();
        }

        void OnPetQhSuccess(INotification notification)
        {
            // Switches the pet view to its result state; the request was sent by
            // OnClickPetQiangHuaSure.
            PetQiangHuaSuccess();
        }

        void OnPartnerLock(INotification notification)
        {
            // Picks the lock or unlock sprite from the partner's current isLock; an unknown
            // partner id leaves the sprite unchanged.
            PartnerInfo t_info = Proxy<PlayerProxy>.Instance.GetPartnerInfo(m_cur_partner_id);
            if(t_info == null)
            {
                return;
            }

            if(t_info.isLock)
            {
                GlobalFunction.ChangeSprite(b_partner_lock, ui_partner.GetLockSprite());
            }
            else
            {
                GlobalFunction.ChangeSprite(b_partner_lock, ui_partner.GetUnLockSprite());
            }
        }

        void OnReconnectRefresh(INotification notification)
        {
            // After reconnect the current tab is redrawn from the refreshed proxies.
            SetPanelData();
        }
		
        // 点击返回
        void OnClickBack()
        {
            // Back press is handled in order: an open equipment sub-view first, then the pet view
            // returns from its item screen, and otherwise the panel plays its exit clip and
            // closes.
            Animation animation = this.GetComponent<Animation>();
            if (ui_equipment_panel != null && ui_equipment_panel.gameObject.activeSelf)
            {
                // The equipment panel goes back one step itself; the bottom-left group reappears
                // only when both its inner views are closed.
                if (ui_equipment_panel.LeftPanelActive || ui_equipment_panel.UpgradePanelActive)
                {
                    ui_equipment_panel.OnClickBack();
                    Show_b_bottom_left(!ui_equipment_panel.LeftPanelActive && !ui_equipment_panel.UpgradePanelActive);
                    return;
                }
            }

            // While the pet item screen is shown, back returns to the pet info view and the panel
            // stays open.
            if (b_pet_qiang_hua.gameObject.activeSelf)
            {
                ShowPetInfo();
            }
            else
            {
                // DoBack runs from a timer set to the exit clip's length, so the clip finishes
                // before the panel leaves; partner mode uses the switch clip instead.
                float time = 0f;
                if (m_now_type == RolePanelType.E_Partner)
                {
                    time = animation.GetClip("ui_role_qiehuan2").length;
                    animation.Play("ui_role_qiehuan2");
                }
                else
                {
                    time = animation.GetClip("ui_role_out").length;
                    animation.Play("ui_role_out");
                    if (b_role_3d.childCount > 0)
                    {
                        // The hero model fades out through the LihuiAlphaAnimation added when it
                        // was loaded.
                        b_role_3d.GetChild(0).GetComponent<LihuiAlphaAnimation>().Hide();
                    }
                }
                // 动画
                Singleton<TimerManager>.instance.AddTimerAction(time, (object obj) =>
                {
                    Singleton<ViewControl>.instance.DoBack();
                });
            }

            // Audio stops on every path except the equipment back step, which returns earlier.
            AudioManager.Instance.StopAndDisposeAudio(AudioManager.AudioType.eCommon);
        }

        // 点击切换角色
        void OnClickChange()
        {
            // Hero mode hides the local red dot and opens ui_role_change; partner mode opens
            // ui_partner_upgrade for the current partner on its E_LvUp view.
            if (m_now_type == RolePanelType.E_Role)
            {
                if (b_red_point.gameObject.activeSelf)
                {
                    b_red_point.gameObject.SetActive(false);
                }
                GlobalFunction.OpenPanel(ViewID.ui_role_change.ToString());
            }
            else if (m_now_type == RolePanelType.E_Partner)
            {
                ui_partner_upgrade.CPartnerUpgrade t_body = new ui_partner_upgrade.CPartnerUpgrade();
                t_body._id = m_cur_partner_id;
                t_body._type = RolePanelChildType.E_LvUp;
                GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL, new OpenPanelMsg(ViewID.ui_partner_upgrade.ToString(), true, null, t_body));
            }
        }

        // 点击菜单
        void OnClickMenuItem(Button p_bt)
        {
            // The tab button sits under its right_item, so the item is read from the button's
            // parent; the chosen type then drives SetPanelData.
            if (p_bt == null)
            {
                return;
            }

            right_item t_item = p_bt.transform.parent.GetComponent<right_item>();
            if (t_item == null)
            {
                return;
            }

            m_now_child_type = t_item.m_type;
            SetPanelData();
			
        }
		

        void OnClickDetail(GameObject obj, bool isDown)
        {
            // Pressing grows the detail box so more than four rows show; releasing restores the
            // default position and height. Example: with 6 rows, cell height 30 and spacing 10,
            // dis is 40 and dis2 is 20 × 2 = 40, so the y becomes −124 and the height 207.8.
            RectTransform t_form = b_detaol_info.gameObject.GetComponent<RectTransform>();
            if (t_form != null)
            {
                if (isDown)
                {
                    //锚点位置也要考虑
                    int num = b_detail_Grid.transform.childCount;
                    // Four rows or fewer fit the default size, so pressing changes nothing.
                    if (num > 4)
                    {
                        float dis = b_detail_Grid.cellSize.y + b_detail_Grid.spacing.y;
                        float dis2 = (dis * 0.5f) * (num - 4);

                        t_form.anchoredPosition = new Vector2(t_form.anchoredPosition.x, -(84+dis2));
                        t_form.sizeDelta = new Vector2(t_form.sizeDelta.x, 127.8f +dis2*2);
                    }
                }
                else
                {
                    t_form.anchoredPosition = new Vector2(t_form.anchoredPosition.x, -84);
                    t_form.sizeDelta = new Vector2(t_form.sizeDelta.x, 127.8f);
                }
            }
        }

        // 强化
        void OnClickQiangHua()
        {
            // Switches to the item screen, then fills the item list with sorting.
            ShowPetQiangHua();
            SetFaBaoListData();
        }

        // 出战
        void OnClickChuZhan()
        {
            // Sends the pet switch only for a pet the proxy still knows.
            SoulPetInfo info = Proxy<PlayerProxy>.Instance.GetSoulPetInfo(m_choose_pet_id);
            if (info == null)
            {
                return;
            }

            Proxy<PlayerProxy>.Instance.c2s_pet_switch(m_choose_pet_id);
        }


        void OnClickSkillItem(Button p_bt)
        {
            // Click in the full skill list: locked skills show a tip, already equipped skills are
            // ignored, and any other skill becomes the pending choice, with the free equipped
            // slots raised for a second click.
            UnityEngine.Debug.Log("############# OnClickSkillItem...");
            if (p_bt == null)
            {
                return;
            }

            skill_item itemInfo = p_bt.transform.parent.GetComponent<skill_item>();
            if (itemInfo == null)
            {
                return;
            }

            // m_locked comes from SetSkillAll, where a level of 0 marks the skill as not yet
            // learned.
            if(itemInfo.m_locked)
            {
                GlobalFunction.ShowTipsWords(CommonMsgConfig.instance.GetString(143));
                return;
            }

            var skillInfo = Proxy<PlayerProxy>.Instance.PlayerInfo.CurActorInfo;
            var equipSkills = skillInfo.EquipSkillList;
            // Compares against the actor's equipped list, so picking a skill already in a slot
            // does nothing.
            for (int i = 0; i < equipSkills.Count; i++)
            {
                if (equipSkills[i].skill_id == itemInfo.skill_id)
                {
                    return;
                }
            }

            DeleteNewSkill(itemInfo.skill_id);
            // The order matters: OnChooseTopSkill stores m_choose_top_skill_id, which
            // OnClickSkillItemBottom needs, and OnChooseBottomSkill(0) then raises every slot
            // except slot 1.
            OnChooseTopSkill(itemInfo.skill_id);
            OnChooseBottomSkill(0);

            // 启动呼吸
            if (m_wait_click_time_id == 0)
            {
                touchStart = false;
                touchEnd = false;

                m_wait_click_time_id = Singleton<TimerManager>.instance.
                    AddLoopFrameTimerAction(1, delegate (object p_obj)
                {
                    DoWaitPlayerClick();
                }, null, -1);
            }
        }

        void OnClickSkillItemBottom(Button p_bt)
        {
            // Click on an equipped slot: with a pending choice from the full list, asks the server
            // to put that skill into this slot.
            UnityEngine.Debug.Log("############# OnClickSkillItemBottom...");
            if (p_bt == null)
            {
                return;
            }

            skill_item itemInfo = p_bt.transform.parent.GetComponent<skill_item>();
            if (itemInfo == null)
            {
                return;
            }

            // Without a pending choice this click does nothing; DoWaitPlayerClick resets the
            // choice to 0 after the next tap.
            if (m_choose_top_skill_id == 0)
            {
                return;
            }

            // Slot 1 is never replaced from here.
            if(itemInfo.m_index == 1)
            {
                return;
            }

            // The two config strings only go to the debug log, picked by whether the slot is
            // empty.
            if (itemInfo.skill_id == 0)
            {
                UnityEngine.Debug.Log(CommonMsgConfig.instance.GetString(1281));
            }
            else
            {
                UnityEngine.Debug.Log(CommonMsgConfig.instance.GetString(1282));
            }

            // Sends the current actor id, this slot's position and the pending skill; the view is
            // redrawn by later notifications.
            Proxy<PlayerProxy>.Instance.c2s_major_skill_switch(Proxy<PlayerProxy>.Instance.PlayerInfo.CurActorId, itemInfo.m_index, m_choose_top_skill_id);
        }

        void OnPressSkill(GameObject obj, bool isDown)
        {
            // Long-press handler: holding for 0.5 s opens the skill detail panel, a shorter press
            // cancels the pending timer, and releasing after the detail opened closes it.
            UnityEngine.Debug.Log("############ isDown "+isDown);
            if (isDown)
            {
                skill_item t_item = obj.transform.parent.GetComponent<skill_item>();
                if (t_item == null)
                {
                    return;
                }
                // Empty slots have skill id 0 and never open details.
                if (t_item.skill_id == 0)
                {
                    return;
                }
                // Records where the press happened and when, and schedules the detail action; the
                // timer id is kept so a short release can remove it.
                Singleton<ViewControl>.instance.SetClickScreenPos(obj.transform);
                m_press_time = Time.fixedTime;
                m_press_timer = Singleton<TimerManager>.instance.AddTimerAction(0.5f, (object id) =>
                {
                    // When the timer fires, a visible red dot is hidden and the skill's red point
                    // is subtracted under its Initial_skill_id.
                    DeleteNewSkill(t_item.skill_id);
                    if (t_item.b_red_point.gameObject.activeSelf)
                    {
                        t_item.b_red_point.gameObject.SetActive(false);
                        var t_battle_skill_cfg = Singleton<BattleSkillConfig>.instance.Get(t_item.skill_id);
                        Proxy<RedPointProxy>.Instance.SubRedPoint(RedPointEnum.e_role_skill, t_battle_skill_cfg.Initial_skill_id);
                    }
                    // 显示技能详情界面
                    if (t_item.m_partner_id != 0)
                    {
                        GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL, new OpenPanelMsg("ui_skill_info", true, delegate (GameObject a, object b)
                        {
                            ui_skill_info.CSkillInfo newData = new ui_skill_info.CSkillInfo();
                            newData._partner_id = t_item.m_partner_id;
                            newData._skill_id = t_item.skill_id;
                            GlobalFunction.SendNotification(ENotificationIDs.ui_skill_info, newData);
                        }, 0));
                    }
                    else
                    {
                        GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL, new OpenPanelMsg("ui_skill_info", true, null, id));
                    }
                }, t_item.skill_id, false);
            }
            else
            {
                // A release under 0.5 s is a short press, so the detail timer is cancelled.
                if (Time.fixedTime - m_press_time < 0.5f)
                {
                    if (m_press_timer > 0)
                    {
                        Singleton<TimerManager>.instance.RemoveTimer(m_press_timer);
                    }
                    m_press_timer = 0;
                }
                else
                {
                    // A release after the threshold closes the detail panel the timer opened.
                    GlobalFunction.ClosePanel("ui_skill_info");
                }
            }
        }

        // 选择宠物
        void OnClickPetItem(Button p_bt)
        {
            // Selecting a pet clears its red point even when it is already selected, but only a
            // different pet triggers a redraw of the info and the list.
            if (p_bt == null)
            {
                return;
            }

            partner_item item = p_bt.transform.parent.GetComponent<partner_item>();
            if (item == null)
            {
                return;
            }

            if (item.b_red_point.gameObject.activeSelf)
            {
                Proxy<RedPointProxy>.Instance.SubRedPoint(RedPointEnum.e_role_pet, item.pet_id);
            }

            if (m_choose_pet_id == item.pet_id)
            {
                return;
            }

            m_choose_pet_id = item.pet_id;
            SetChoosePetInfo();
            SetPetListData();
        }

        // 宠物排序
        void OnClickPetSort()
        {
            // The arrow's z rotation doubles as the sort state: below 90° the list is sorted
            // ascending and the arrow turned to 180°, above 90° sorted descending and turned back
            // to 0. An angle of exactly 90° matches neither branch.
            if (b_sotr_type.transform.localEulerAngles.z < 90f)
            {
                SortPetListLvUp();
                SetPetListData();
                b_sotr_type.transform.localEulerAngles = new Vector3(0, 0, 180);
            }
            else if (b_sotr_type.transform.localEulerAngles.z > 90f)
            {
                SortPetListLvDown();
                SetPetListData();
                b_sotr_type.transform.localEulerAngles = Vector3.zero;
            }
        }

        /// <summary>
        /// Each sort button does nothing when its order is already active; otherwise it stores the
        /// order and rebuilds the list with sorting.
        /// </summary>
        void OnClickFaBaoSort1()
        {
            if (m_pet_fabao_sort_type == PetFaBaoSortType.E_Star_Up)
            {
                return;
            }

            m_pet_fabao_sort_type = PetFaBaoSortType.E_Star_Up;
            SetFaBaoListData();
        }

        void OnClickFaBaoSort2()
        {
            if (m_pet_fabao_sort_type == PetFaBaoSortType.E_Star_Down)
            {
                return;
            }

            m_pet_fabao_sort_type = PetFaBaoSortType.E_Star_Down;
            SetFaBaoListData();
        }

        void OnClickFaBaoSort3()
        {
            if (m_pet_fabao_sort_type == PetFaBaoSortType.E_Lv_Up)
            {
                return;
            }

            m_pet_fabao_sort_type = PetFaBaoSortType.E_Lv_Up;
            SetFaBaoListData();
        }

        void OnClickFaBaoSort4()
        {
            if (m_pet_fabao_sort_type == PetFaBaoSortType.E_LvDown)
            {
                return;
            }

            m_pet_fabao_sort_type = PetFaBaoSortType.E_LvDown;
            SetFaBaoListData();
        }

        // 选择强化物
        void OnClickPetFaBao(Button p_bt)
        {
            // Toggles one item in the selection. Cells without b_t_equipItemSuitAngle are ignored,
            // a pet already at max level shows a tip, and adding is refused when the exp of the
            // items already chosen already reaches the max level.
            if (p_bt == null)
            {
                return;
            }

            equipItem item = p_bt.transform.GetComponent<equipItem>();
            if (item == null)
            {
                return;
            }

			b_t_equipItemSuitAngle szj = p_bt.transform.GetComponent<b_t_equipItemSuitAngle>();
			if(szj == null)
			{
				return;
			}


            // Max pet level from config; used both for the immediate refusal and for the limit
            // check before adding.
            int t_pet_max_lv = SoulPetLvConfig.instance.GetMaxLevel();
            SoulPetInfo t_info = Proxy<PlayerProxy>.Instance.GetSoulPetInfo(m_choose_pet_id);
            if(t_info != null && t_info.Level >= t_pet_max_lv)
            {
                GlobalFunction.ShowTipsWords(CommonMsgConfig.instance.GetString(1283));
                return;
            }

            if (GetChooseFaBao(item.m_fabao_id))
            {
                m_pet_qiang_hua_list.Remove(item.m_fabao_id);
            }
            else
            {
                // Sums the rounded-up exp of the items already chosen. Example: items giving 10.2
                // and 5 exp add 11 + 5 = 16; if GetLevelByExp(TotalExp + 16) already equals the
                // max level, the new item is not added.
                int t_add_exp = 0;
                for(int i=0; i< m_pet_qiang_hua_list.Count; i++)
                {
                    EquipmentInfo t_fabao_item = Proxy<BagProxy>.Instance.GetEquipmentItem(m_pet_qiang_hua_list[i]);
                    if (t_fabao_item == null)
                    {
                        continue;
                    }
                    t_add_exp += Mathf.CeilToInt(t_fabao_item.GetProvideExp());
                }
                int t_lv_before_upgrade = Singleton<SoulPetLvConfig>.instance.GetLevelByExp(t_info.TotalExp + t_add_exp);
                if(t_lv_before_upgrade >= t_pet_max_lv)
                {
                    GlobalFunction.ShowTipsWords(CommonMsgConfig.instance.GetString(1284));
                    return;
                }

                m_pet_qiang_hua_list.Add(item.m_fabao_id);
            }
            
            // Redraws the preview and the list; false skips the sort in SetFaBaoListData.
            SetQiangHuaPetInfo();
            SetFaBaoListData(false);
        }

        // 强化
        void OnClickPetQiangHuaSure()
        {
            // Needs at least one chosen item and enough Lingshi, as last computed by
            // SetQiangHuaPetInfo, before sending the pet and item ids.
            if(m_pet_qiang_hua_list.Count == 0)
            {
                GlobalFunction.ShowTipsWords(CommonMsgConfig.instance.GetString(144));
                return;
            }
            if(lingshi_not_enough)
            {
                GlobalFunction.ShowTipsWords(CommonMsgConfig.instance.GetString(145));
                return;
            }

            Proxy<PlayerProxy>.Instance.c2s_pet_up_lv(m_choose_pet_id, m_pet_qiang_hua_list);
        }

        /// <summary>
        /// Success handler: clears the selection, switches to the result state, hides the bar
        /// effect until the animation starts it, plays the stored preview, then redraws the list,
        /// pet info and pet list.
        /// </summary>
        void PetQiangHuaSuccess()
        {
            m_pet_qiang_hua_list.Clear();

            b_qh_state_1.gameObject.SetActive(false);
            b_qh_state_2.gameObject.SetActive(true);

            RectTransform progressBarRect = b_yellowBar.transform.parent.GetComponent<RectTransform>();
            Transform effect = progressBarRect.Find("e_ui_jingyantiao_yidong");
            effect.gameObject.SetActive(false);

            // Must run before SetChoosePetInfo and SetPetListData; it reads m_pet_qianghua_data,
            // which those calls do not change.
            SetPetLvInfoQiangHuaAfter();

            SetFaBaoListData(false);
            SetChoosePetInfo();
            SetPetListData();
        }

        void OnClickQiangHua2Bg()
        {
            // Leaves the result state: resets the preview bar, stops any running tween and
            // recomputes the preview, which is empty after a success because the selection was
            // cleared.
            b_qh_state_1.gameObject.SetActive(true);
            b_qh_state_2.gameObject.SetActive(false);

            b_qh_bar_add.fillAmount = 0;
            if (tweener != null)
            {
                tweener.Kill();
            }
            SetQiangHuaPetInfo();
        }

        void OnClickLiHuiLock()
        {
            // Requests the opposite of the current lock state; the sprite changes when
            // role_partner_lock comes back.
            PartnerInfo t_info = Proxy<PlayerProxy>.Instance.GetPartnerInfo(m_cur_partner_id);
            if (t_info == null)
            {
                return;
            }

            Proxy<PlayerProxy>.Instance.c2s_partner_lock(m_cur_partner_id, !t_info.isLock);
        }

        void OnClickRightArrow()
        {
            // Moves to the next partner in partnerList. When the wake flag differs between old and
            // new partner, the tabs are rebuilt, and an awake tab that no longer exists falls back
            // to info. The awake and equipment sub-panels are told about the change around the
            // redraw.
            PartnerInfo previousInfo = Proxy<PlayerProxy>.Instance.GetPartnerInfo(m_cur_partner_id);
            PartnerInfo t_info = GetRightPartner(1);
            if (t_info == null)
            {
                // At the end of the list a tip is shown and nothing changes.
                GlobalFunction.ShowTipsWords(CommonMsgConfig.instance.GetString(146));
                return;
            }

            m_cur_partner_id = t_info.id;
            if(previousInfo.cfg.Is_wake != t_info.cfg.Is_wake)
            {
                if(t_info.cfg.Is_wake == 0 && m_now_child_type == RolePanelChildType.E_Awake)
                {
                    m_now_child_type = RolePanelChildType.E_Info;
                }
                InitPanelGrid();
            }
            if (ui_partner_awake_panel)
            {
                ui_partner_awake_panel.ArrowLogic(m_cur_partner_id);
            }

            SetPanelData();

            if (ui_equipment_panel)
            {
                ui_equipment_panel.ArrowLogic();
            }
            AudioManager.Instance.PlayAudio(AudioManager.AudioType.eCommon, t_info.cfg.Audio_name);
        }

        void OnClickLeftArrow()
        {
            // Mirror of OnClickRightArrow for the previous partner, with its own tip at the start
            // of the list.
            PartnerInfo previousInfo = Proxy<PlayerProxy>.Instance.GetPartnerInfo(m_cur_partner_id);
            PartnerInfo t_info = GetRightPartner(-1);
            if (t_info == null)
            {
                GlobalFunction.ShowTipsWords(CommonMsgConfig.instance.GetString(147));
                return;
            }

            m_cur_partner_id = t_info.id;
            if (previousInfo.cfg.Is_wake != t_info.cfg.Is_wake)
            {
                if (t_info.cfg.Is_wake == 0 && m_now_child_type == RolePanelChildType.E_Awake)
                {
                    m_now_child_type = RolePanelChildType.E_Info;
                }
                InitPanelGrid();
            }
            if (ui_partner_awake_panel)
            {
                ui_partner_awake_panel.ArrowLogic(m_cur_partner_id);
            }

            SetPanelData();

            if (ui_equipment_panel)
            {
                ui_equipment_panel.ArrowLogic();
            }
            AudioManager.Instance.PlayAudio(AudioManager.AudioType.eCommon, t_info.cfg.Audio_name);
        }

		///////界面小区
        void InitPanelGrid()
        {
            // Rebuilds the tab buttons for the current mode. The awake tab is skipped for partners
            // whose Is_wake is 0, and any tab whose system is not active is skipped; the
            // background pieces show by count. Example: a partner with Is_wake 0 and equipment
            // active gets info and equipment tabs, so only b_bg1 shows.
            List<RolePanelChildType> t_list = null;
            if (m_now_type == RolePanelType.E_Role)
            {
                 t_list = new List<RolePanelChildType>(){RolePanelChildType.E_Info, 
                    RolePanelChildType.E_Skill, 
                    RolePanelChildType.E_Pet,
                    RolePanelChildType.E_Skin,};
            }
            else if (m_now_type == RolePanelType.E_Partner)
            {

                t_list = new List<RolePanelChildType>(){RolePanelChildType.E_Info, 
                    RolePanelChildType.E_Magic_Weapon, 
                    RolePanelChildType.E_Awake,
                    };
            }

            int t_num = 0;
            // Old tabs are removed first, so repeated calls never stack buttons.
            Utility.RemoveAllChild(b_right_Grid.transform);

            for (int i = 0; i < t_list.Count; i++)
            {
                if(t_list[i] == RolePanelChildType.E_Awake)
                {
                    PartnerInfo p_info = Proxy<PlayerProxy>.Instance.GetPartnerInfo(m_cur_partner_id);
                    if(p_info.cfg.Is_wake == 0)
                    {
                        continue;
                    }
                }
                SystemType sysType = GetSystemActiveType(t_list[i]);
                if(!Proxy<SystemActiveProxy>.Instance.IsSystemActive(sysType))
                {
                    continue;
                }

                right_item t_item = Instantiate<right_item>(b_t_right_item);
                t_item.transform.SetParent(b_right_Grid.transform, false);
                t_item.transform.SetAsLastSibling();

                t_item.m_type = t_list[i];
                t_item.m_normal = GetRightImage(t_item.m_type);
                t_item.m_choose = GetRightChooseImage(t_item.m_type);

                Utility.SetButtonEvent(t_item.b_xinxi, OnClickMenuItem);

                t_num++;

                // Adds the system-unlock animation component when SystemActiveProxy asks for it.
                Proxy<SystemActiveProxy>.Instance.TryAddAnimaCom(t_item.gameObject, sysType);

                bool t_red_enu = GetRedPointEnum(t_list[i]);
                t_item.b_red_point.gameObject.SetActive(t_red_enu);
            }

            b_bg1.gameObject.SetActive(t_num > 1);
            b_bg2.gameObject.SetActive(t_num > 2);
            b_bg3.gameObject.SetActive(t_num > 3);

            // GetChooseIndex maps the child type to a fixed position, not to the position of the
            // tab actually created.
            ChooseRight(GetChooseIndex());
        }

        /// <summary>
        /// Tabs with their own system map to it; info, or any other type, falls back to the mode's
        /// system, e_major for the hero and e_partner for partners.
        /// </summary>
        SystemType GetSystemActiveType(RolePanelChildType p_type)
        {
            switch (p_type)
            {
                case RolePanelChildType.E_Skill:
                    return SystemType.e_majir_skill;
                case RolePanelChildType.E_Pet:
                    return SystemType.e_pet;
                case RolePanelChildType.E_Magic_Weapon:
                    return SystemType.e_equipment;
                case RolePanelChildType.E_Awake:
                    return SystemType.e_awake;
                case RolePanelChildType.E_Skin:
                    return SystemType.e_major_skin;
                default:
                    break;
            }

            if(m_now_type == RolePanelType.E_Role)
            {
                return SystemType.e_major;
            }
            else
            {
                return SystemType.e_partner;
            }
        }

        // 红点
        bool GetRedPointEnum(RolePanelChildType p_type)
        {
            // Category red points use key 0; the awake tab is red when any skin of the current
            // partner has a skin red point, stopping at the first one found. Info never shows a
            // red point.
            switch (p_type)
            {
                case RolePanelChildType.E_Skill:
                    return Proxy<RedPointProxy>.Instance.IsRed(RedPointEnum.e_role_skill, 0);
                case RolePanelChildType.E_Pet:
                    return Proxy<RedPointProxy>.Instance.IsRed(RedPointEnum.e_role_pet, 0);
                case RolePanelChildType.E_Skin:
                    return Proxy<RedPointProxy>.Instance.IsRed(RedPointEnum.e_role_skin, 0);
                case RolePanelChildType.E_Magic_Weapon:
                    return Proxy<RedPointProxy>.Instance.IsRed(RedPointEnum.e_partner_equip, 0);
                case RolePanelChildType.E_Awake:
                    bool has = false;
                    PartnerInfo p_info = Proxy<PlayerProxy>.Instance.GetPartnerInfo(m_cur_partner_id);
                    List<PartnerSkin> t_skin = PartnerSkinConfig.instance.GetPartnerSkinList(p_info.cfg.Partner_id);
                    for (int i = 0; i < t_skin.Count; i++)
                    {
                        has = Proxy<RedPointProxy>.Instance.IsRed(RedPointEnum.e_partner_skin, t_skin[i].Skin_id);
                        if(has)
                        {
                            break;
                        }
                    }
                    return has;
                default:
                    break;
            }
            return false;
        }

        /// <summary>
        /// Unselected sprite name per tab; unknown types give an empty name.
        /// </summary>
        string GetRightImage(RolePanelChildType p_type)
        {
            switch (p_type)
            {
                case RolePanelChildType.E_Info:
                    return "ui_js_xinxi2";
                case RolePanelChildType.E_Skill:
                    return "ui_js_jineng2";
                case RolePanelChildType.E_Pet:
                    return "ui_js_lingchong2";
                case RolePanelChildType.E_Magic_Weapon:
                    return "ui_js_fabao2";
                case RolePanelChildType.E_Awake:
                    return "ui_js_juexing2";
                case RolePanelChildType.E_Skin:
                    return "ui_js_pifu2";
                default:
                    break;
            }
            return string.Empty;
        }

        /// <summary>
        /// Selected sprite name per tab, paired with GetRightImage.
        /// </summary>
        string GetRightChooseImage(RolePanelChildType p_type)
        {
            switch (p_type)
            {
                case RolePanelChildType.E_Info:
                    return "ui_js_xinxi";
                case RolePanelChildType.E_Skill:
                    return "ui_js_jineng";
                case RolePanelChildType.E_Pet:
                    return "ui_js_lingchong";
                case RolePanelChildType.E_Magic_Weapon:
                    return "ui_js_fabao";
                case RolePanelChildType.E_Awake:
                    return "ui_js_juexing";
                case RolePanelChildType.E_Skin:
                    return "ui_js_pifu";
                default:
                    break;
            }
            return string.Empty;
        }

        /// <summary>
        /// Sets the selected sprite on the tab at p_index and the unselected sprite on the others;
        /// an index beyond the tab count leaves every tab unselected.
        /// </summary>
        void ChooseRight(int p_index)
        {
            for(int i=0; i< b_right_Grid.transform.childCount; i++)
            {
                Transform t_trans = b_right_Grid.transform.GetChild(i);
                right_item t_item = t_trans.GetComponent<right_item>();

                if(i == p_index)
                {
                    GlobalFunction.ChangeSprite(t_item.b_xinxi.image, t_item.m_choose);
                }
                else
                {
                    GlobalFunction.ChangeSprite(t_item.b_xinxi.image, t_item.m_normal);
                }
            }
        }

        /// <summary>
        /// Both modes share positions: E_Skill and E_Magic_Weapon are 1, E_Pet and E_Awake are 2,
        /// E_Skin is 3, and everything else is 0.
        /// </summary>
        int GetChooseIndex()
        {
            switch (m_now_child_type)
            {
                case RolePanelChildType.E_Skill:
                case RolePanelChildType.E_Magic_Weapon:
                    return 1;
                case RolePanelChildType.E_Pet:
                case RolePanelChildType.E_Awake:
                    return 2;
                case RolePanelChildType.E_Skin:
                    return 3;
                default:
                    break;
            }
            return 0;
        }

        void PoolLogic()
        {
            // Creates six named pool groups, one per row list. Equipped and full skill lists share
            // the skill prefab, and preview and result rows share the qh prefab, but separate
            // groups keep each DespawnAll local to its own list.
            m_lv_info_pool_group = PoolManager.PoolManager.groups.Create("role_item");
            m_lv_info_pool = new PoolManager.PrefabPool();
            m_lv_info_pool.logMessages = false;
            m_lv_info_pool.prefab = b_t_role_item.transform;
            m_lv_info_pool_group.CreatePool(m_lv_info_pool);

            m_detail_pool_group = PoolManager.PoolManager.groups.Create("detail_item");
            m_detail_pool = new PoolManager.PrefabPool();
            m_detail_pool.logMessages = false;
            m_detail_pool.prefab = b_t_detail_item.transform;
            m_detail_pool_group.CreatePool(m_detail_pool);

            m_skill_pool_group = PoolManager.PoolManager.groups.Create("skill_item");
            m_skill_pool = new PoolManager.PrefabPool();
            m_skill_pool.logMessages = false;
            m_skill_pool.prefab = b_t_skill_item.transform;
            m_skill_pool_group.CreatePool(m_skill_pool);

            m_skill_all_pool_group = PoolManager.PoolManager.groups.Create("skill_item1");
            m_skill_all_pool = new PoolManager.PrefabPool();
            m_skill_all_pool.logMessages = false;
            m_skill_all_pool.prefab = b_t_skill_item.transform;
            m_skill_all_pool_group.CreatePool(m_skill_all_pool);

            m_pet_qianghua_pool_group = PoolManager.PoolManager.groups.Create("pet_qianghua_item");
            m_pet_qianghua_pool = new PoolManager.PrefabPool();
            m_pet_qianghua_pool.logMessages = false;
            m_pet_qianghua_pool.prefab = b_t_qh_item.transform;
            m_pet_qianghua_pool_group.CreatePool(m_pet_qianghua_pool);

            m_pet_qianghua_after_pool_group = PoolManager.PoolManager.groups.Create("pet_qianghua_after_item");
            m_pet_qianghua_after_pool = new PoolManager.PrefabPool();
            m_pet_qianghua_after_pool.logMessages = false;
            m_pet_qianghua_after_pool.prefab = b_t_qh_item.transform;
            m_pet_qianghua_after_pool_group.CreatePool(m_pet_qianghua_after_pool);
        }

        void PoolDestoryLogic()
        {
            // Each group is destroyed only if PoolLogic created it.
            if (m_lv_info_pool_group != null)
            {
                m_lv_info_pool_group.Destroy();
            }
            if (m_detail_pool_group != null)
            {
                m_detail_pool_group.Destroy();
            }
            if (m_skill_pool_group != null)
            {
                m_skill_pool_group.Destroy();
            }
            if (m_skill_all_pool_group != null)
            {
                m_skill_all_pool_group.Destroy();
            }
            if (m_pet_qianghua_pool_group != null)
            {
                m_pet_qianghua_pool_group.Destroy();
            }
            if (m_pet_qianghua_after_pool_group != null)
            {
                m_pet_qianghua_after_pool_group.Destroy();
            }
        }

        // 红点
        void RedPointRight(int p_index)
        {
            // Hides the red dot on the tab at p_index locally; proxy red points are not changed
            // here.
            for (int i = 0; i < b_right_Grid.transform.childCount; i++)
            {
                Transform t_trans = b_right_Grid.transform.GetChild(i);
                right_item t_item = t_trans.GetComponent<right_item>();

                if (i == p_index)
                {
                    if (t_item.b_red_point.gameObject.activeSelf)
                    {
                        t_item.b_red_point.gameObject.SetActive(false);
                    }
                    break;
                }
            }
        }

        void RedPointOnClose()
        {
            // Subtracts the category red points only for tabs opened during this visit.
            if (m_open_pet)
            {
                // 宠物
                Proxy<RedPointProxy>.Instance.SubRedPoint(RedPointEnum.e_role_pet, 0);
            }
            if (m_open_skil)
            {
                // 技能
                Proxy<RedPointProxy>.Instance.SubRedPoint(RedPointEnum.e_role_skill, 0);
            }
        }

        /////////数据更新小区

        void SetPanelData()
        {
            // 设置箭头显示
            SetArrowVisable();
            // tips显示
            SetTipsMajor();

            // Every redraw refreshes the partner arrows and the notice texts first, then hands the
            // current mode and tab to one filler; a tab type not listed for the mode draws
            // nothing.
            if (m_now_type == RolePanelType.E_Role)
            {
                if (m_now_child_type == RolePanelChildType.E_Info)
                {
                    SetPlayerInfoData();
                }
                else if (m_now_child_type == RolePanelChildType.E_Skill)
                {
                    SetSkillPanelData();
                }
                else if (m_now_child_type == RolePanelChildType.E_Pet)
                {
                    SetPetPanelData();
                }
                else if(m_now_child_type == RolePanelChildType.E_Skin)
                {
                    SetMajorSkin();
                }
            }
            else if (m_now_type == RolePanelType.E_Partner)
            {
                if (m_now_child_type == RolePanelChildType.E_Info)
                {
                    SetPartnerPanelInfo();
                }
                else if (m_now_child_type == RolePanelChildType.E_Magic_Weapon)
                {
                    SetPartnerPanelFaBao();
                }
                else if (m_now_child_type == RolePanelChildType.E_Awake)
                {
                    SetPartnerPanelWake();
                }
            }
        }

        /// <summary>
        /// Shows the hero side: bottom-left button, name image and 3D model. Skin id 0 uses the
        /// actor's current skin; any other id uses that skin's model. The model reloads only when
        /// its path differs from m_cur_lihui.
        /// </summary>
        void SetLeftSprite(int p_skin_id = 0)
        {
            b_bottom_left.gameObject.SetActive(true);
            GlobalFunction.ChangeSprite(b_change.image, "ui_js_genghuan_icon");
            GlobalFunction.ChangeRawImage(b_role_name, string.Format("rolename/{0}.png",Proxy<PlayerProxy>.Instance.PlayerInfo.CurActorInfo.Cfg.Name_icon),false,true);


            string t_role_path = Proxy<PlayerProxy>.Instance.PlayerInfo.CurActorInfo.SkinCfg.Image3d;
            if(p_skin_id != 0)
            {
                MajorSkin p_skin_data = ActorSkinConfig.instance.Get(p_skin_id);
                t_role_path = p_skin_data.Image3d;
            }
            if (m_cur_lihui != t_role_path)
            {
                m_cur_lihui = t_role_path;
                // The old model is removed before the async load, and load_call_back replaces
                // anything still attached.
                DesotryRoleLihui();

                Proxy<GameStoryProxy>.Instance.LoadGameObject(t_role_path, load_call_back);
            }
            // The swap button's dot follows the role red point.
            b_red_point.gameObject.SetActive(Proxy<RedPointProxy>.Instance.IsRed(RedPointEnum.e_role, 0));
            GlobalFunction.ChangeRawImage(b_role_top, string.Format("bg/{0}.png", "ui_background_linshi"), delegate(RawImage a)
            {
                a.gameObject.SetActive(true);
            });
            
        }


        /// <summary>
        /// Async load result for the hero model. A result whose name is not the latest path, or
        /// that arrives after the containers are gone, is destroyed. Otherwise it gets a fade
        /// component timed to the entry clip, takes the container's layer and sits at the container
        /// origin.
        /// </summary>
        void load_call_back(string p_name, GameObject p_obj)
        {
            if (m_cur_lihui != p_name)
            {
                GameObject.DestroyImmediate(p_obj);
                return;
            }
            if(b_partner_3d == null)
            {
                GameObject.DestroyImmediate(p_obj);
                return;
            }
            if(b_role_3d.transform.childCount > 0)
            {
                GameObject.DestroyImmediate(b_role_3d.transform.GetChild(0).gameObject);
            }
            b_role_3d.gameObject.SetActive(true);
			// Timing the fade to the entry clip keeps the model in step with the panel;
			// OnClickBack later calls Hide on this component.
			LihuiAlphaAnimation lihuiAni = p_obj.AddComponent<LihuiAlphaAnimation>();
			Animation animation = this.GetComponent<Animation>();
			lihuiAni.duration = animation.GetClip ("ui_role_in").length;
			ui_story.set_layer (p_obj, b_role_3d.gameObject.layer);
            p_obj.transform.parent = b_role_3d;
            p_obj.transform.localPosition = Vector3.zero;
            p_obj.transform.localRotation= Quaternion.Euler(0f,0f,0f);
            p_obj.transform.localScale = Vector3.one;

            
        }

        void DesotryRoleLihui()
        {
            // Only the first child is destroyed; the load callbacks keep at most one model in the
            // container.
            if (b_role_3d.transform.childCount > 0)
            {
                GameObject.DestroyImmediate(b_role_3d.transform.GetChild(0).gameObject);
            }
        }
        void SetArrowVisable()
        {
            // Arrows follow the current partner's index in partnerList: right while a later
            // partner exists, left while an earlier one exists; an id not found gives −1, which
            // hides the left arrow.
            List<PartnerInfo> infoList = Proxy<PlayerProxy>.Instance.PlayerInfo.partnerList;
            int index = infoList.FindIndex(delegate (PartnerInfo info)
            {
                return (info.id == this.m_cur_partner_id);
            });
            b_rightArrow.gameObject.SetActive(index < (infoList.Count - 1) ? true : false);
            b_leftArrow.gameObject.SetActive(index > 0 ? true : false);
        }

        // 设置tips
        void SetTipsMajor()
        {
            // One notice shows on the hero info and skill tabs, the other on the partner info tab;
            // all other tabs hide both.
            b_skill_notice2.gameObject.SetActive(m_now_type == RolePanelType.E_Role && (m_now_child_type == RolePanelChildType.E_Info || m_now_child_type == RolePanelChildType.E_Skill));
            b_skill_notice.gameObject.SetActive(m_now_type == RolePanelType.E_Partner && m_now_child_type == RolePanelChildType.E_Info);
        }

        // 角色属性信息
        void SetPlayerInfoData()
        {
            // Hero info tab: shows the level, detail and equipped-skill blocks with the hero
            // model, and hides the pet, partner, item and skin views.
            ChooseRight(0);

            b_right_top_bg.gameObject.SetActive(true);

            GlobalFunction.ChangeSprite(b_title, "ui_js_name", "ui_atlas_juese");


            b_role_lihui.gameObject.SetActive(true);
            SetLeftSprite(0);

            b_lv_info.gameObject.SetActive(true);
            SetLvInfoData();

            b_detaol_info.gameObject.SetActive(true);
            SetDetailInfo();

            b_info_skill.gameObject.SetActive(true);
            SetCurectSkill();

            b_skill.gameObject.SetActive(false);

            b_pet_info.gameObject.SetActive(false);
            b_pet_qiang_hua.gameObject.SetActive(false);

            b_partner_lihui.gameObject.SetActive(false);
            b_fabao_list.gameObject.SetActive(false);

            b_pet_list.gameObject.SetActive(false);
            b_petskillbg.gameObject.SetActive(false);

            if(ui_role_skin_panel)
            {
                ui_role_skin_panel.gameObject.SetActive(false);
            }
        }

        void SetLvInfoData()
        {
            // Exp inside the current level is measured from GetNextLevelExp(level − 1) to
            // GetNextLevelExp(level). Example: level 10 with 1000 and 1500 as those values and
            // TotalExp 1200 shows 200/500 and a 0.4 fill; at m_role_max_lv the text is replaced
            // and the bar filled.
            int t_lv = Proxy<PlayerProxy>.Instance.PlayerInfo.CurActorInfo.Level;
            b_lv.text = t_lv + "/" + m_role_max_lv;

            int t_max_exp = Singleton<PlayerExpConfig>.instance.GetNextLevelExp(t_lv);
            int t_min_exp = Singleton<PlayerExpConfig>.instance.GetNextLevelExp(t_lv - 1);
            int t_cur_exp = Proxy<PlayerProxy>.Instance.PlayerInfo.TotalExp - t_min_exp;
            int t_need_exp = t_max_exp - t_min_exp;

            b_value.text = t_cur_exp + "/" + t_need_exp;
            b_bar.fillAmount = (float)t_cur_exp / (float)t_need_exp;
            b_bar_add.gameObject.SetActive(false);

            if(m_role_max_lv == t_lv)
            {
                b_value.text = CommonMsgConfig.instance.GetString(148);
                b_bar.fillAmount = 1f;
            }

            // Rows come three strings at a time from GetLvInfo, so the loop advances i twice
            // inside the body.
            m_lv_info_pool_group.DespawnAll();
            List<string> t_attribute = GetLvInfo();
            for (int i = 0; i < t_attribute.Count; i++)
            {
                role_item t_item = (m_lv_info_pool_group.Spawn(b_t_role_item.transform, b_info_Grid.transform)).GetComponent<role_item>();
                t_item.transform.SetParent(b_info_Grid.transform, false);
                t_item.transform.SetAsLastSibling();

                t_item.b_desc.text = t_attribute[i];
                i++;
                t_item.b_num.text = t_attribute[i];
                i++;
                t_item.b_addnum.text = t_attribute[i];
            }
        }

        // 主角等级属性
        List<string> GetLvInfo()
        {
            // Builds name, base value and bonus strings for hp, att, def and speed. The base value
            // is the total minus what the current pet adds; example: att 500 with the pet adding
            // 80 gives "420" and the bonus formatted from config string 213 with "+80". A zero
            // bonus gives an empty string.
            ActorInfo t_player_info = Proxy<PlayerProxy>.Instance.PlayerInfo.CurActorInfo;
            SoulPetInfo t_pet_info = Proxy<PlayerProxy>.Instance.PlayerInfo.CurSoulPetInfo;

            List<string> t_return_data = new List<string>();
            if (t_player_info == null)
            {
                return t_return_data;
            }

            List<NetProtocal.c_attr> t_attr = t_player_info.GetAttribList(false);
            if (t_attr == null)
            {
                return t_return_data;
            }

            string format = CommonMsgConfig.instance.GetString(213);
            string add = "+";

            for (int i = 0; i < t_attr.Count; i++)
            {
                if(GetBaseType(t_attr[i].attr_type))
                {

                    int add_num = GetPetAttr(t_pet_info, t_attr[i].attr_type);
                    t_return_data.Add(BaseAttribInfo.typeNameDic[t_attr[i].attr_type]);
                    t_return_data.Add((t_attr[i].attr_value - add_num).ToString());
                    t_return_data.Add(add_num == 0? string.Empty : string.Format(format, add + add_num));
                }
            }

            return t_return_data;
        }

        /// <summary>
        /// True for the four attributes shown in the level grid; every other type goes to the
        /// detail grid.
        /// </summary>
        bool GetBaseType(NetProtocal.e_attr_type attr)
        {
            if(attr == e_attr_type.hp || attr == e_attr_type.att ||
                attr == e_attr_type.def || attr == e_attr_type.speed )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Base stats print as integers; rate-style stats are stored in hundredths, so 1250 prints
        /// as "12.5%". Unlisted types give an empty string.
        /// </summary>
        public static string GetAttrPercentage(NetProtocal.e_attr_type p_attr, int p_value)
        {
            switch (p_attr)
            {
                case e_attr_type.att:
                case e_attr_type.def:
                case e_attr_type.hp:
                case e_attr_type.speed:
                    return p_value.ToString();
                case e_attr_type.crit:
                case e_attr_type.anti_crit:
                case e_attr_type.crit_hurt:
                case e_attr_type.hit:
                case e_attr_type.dodge:
                case e_attr_type.att_rate:
                case e_attr_type.def_rate:
                case e_attr_type.hp_rate:
                case e_attr_type.add_hurt_fixed:
                case e_attr_type.add_hurt_rate:
                case e_attr_type.reduce_hurt_fixed:
                case e_attr_type.reduce_hurt_rate:
                case e_attr_type.add_heal_rate:
                case e_attr_type.reduce_heal_rate:
                case e_attr_type.add_beheal_rate:
                case e_attr_type.dec_beheal_rate:
                case e_attr_type.add_heal_fixed:
                    return (p_value / 100f).ToString() + "%";
                default:break;
            }
            return string.Empty;
        }

        /// <summary>
        /// Adds up one attribute across all of the pet's attribute lists; a null pet gives 0, and
        /// lists that come back null are skipped.
        /// </summary>
        int GetPetAttr(SoulPetInfo t_pet, e_attr_type attr)
        {
            if (t_pet == null)
            {
                return 0;
            }

            int t_add_num = 0;
            for (int i = 0; i < t_pet.AttribList.Count; i++)
            {
                List<NetProtocal.c_attr> t_data = t_pet.AttribList[i].GetAttribList(false);
                if (t_data == null)
                {
                    continue;
                }
                for (int j = 0; j < t_data.Count; j++)
                {
                    if (t_data[j].attr_type == attr)
                    {
                        t_add_num += t_data[j].attr_value;
                    }
                }
            }
            return t_add_num;
        }
        // 详细属性
        void SetDetailInfo()
        {
            // Rows come two strings at a time from GetDetailInfo, so the loop advances i once
            // inside the body.
            m_detail_pool_group.DespawnAll();
            List<string> t_detail = GetDetailInfo();
            for (int i = 0; i < t_detail.Count; i++)
            {
                detail_item t_item = (m_detail_pool_group.Spawn(b_t_detail_item.transform, b_detail_Grid.transform)).GetComponent<detail_item>();
                t_item.transform.SetParent(b_detail_Grid.transform, false);
                t_item.transform.SetAsLastSibling();

                t_item.b_detail_desc.text = t_detail[i];
                i++;
                t_item.b_num.text = t_detail[i];
                t_item.b_addnum.text = string.Empty;
            }
        }

        // 主角详细属性
        List<string> GetDetailInfo()
        {
            // Pairs of name and formatted value for every attribute that GetBaseType rejects; a
            // missing actor or attribute list gives an empty list.
            ActorInfo t_player_info = Proxy<PlayerProxy>.Instance.PlayerInfo.CurActorInfo;
            SoulPetInfo t_pet_info = Proxy<PlayerProxy>.Instance.PlayerInfo.CurSoulPetInfo;
            List<string> t_return_data = new List<string>();
            if (t_player_info == null)
            {
                return t_return_data;
            }

            List<NetProtocal.c_attr> t_attr = t_player_info.GetAttribList(false);
            if (t_attr == null)
            {
                return t_return_data;
            }
            for (int i = 0; i < t_attr.Count; i++)
            {
				if(!GetBaseType(t_attr[i].attr_type))
                {
                    t_return_data.Add(BaseAttribInfo.typeNameDic[t_attr[i].attr_type]);
                    t_return_data.Add(GetAttrPercentage(t_attr[i].attr_type, t_attr[i].attr_value));
                }
            }
            
            return t_return_data;
        }

        // 主角技能
        void SetSkillPanelData()
        {
            // Hero skill tab: marks the tab, clears its dot, records the visit for
            // RedPointOnClose, and shows the full skill list above the equipped slots.
            ChooseRight(1);
            RedPointRight(1);
            m_open_skil = true;

            b_right_top_bg.gameObject.SetActive(true);

            GlobalFunction.ChangeSprite(b_title, "ui_js_name_jineng", "ui_atlas_juese");

            b_role_lihui.gameObject.SetActive(true);
            SetLeftSprite(0);

            b_bottom_left.gameObject.SetActive(true);

            b_lv_info.gameObject.SetActive(false);
            b_detaol_info.gameObject.SetActive(false);

            b_skill.gameObject.SetActive(true);
            SetSkillAll();

            b_info_skill.gameObject.SetActive(true);
            SetCurectSkill();

            b_pet_info.gameObject.SetActive(false);
            b_pet_qiang_hua.gameObject.SetActive(false);

            b_partner_lihui.gameObject.SetActive(false);
            b_fabao_list.gameObject.SetActive(false);

            b_pet_list.gameObject.SetActive(false);
            b_petskillbg.gameObject.SetActive(false);

            if (ui_role_skin_panel)
            {
                ui_role_skin_panel.gameObject.SetActive(false);
            }
        }

        void SetCurectSkill()
        {
            // b_info_skill is shared with the pet view, so each filler sets its own y position.
            float t_y = -202.5f;
            RectTransform t_form = b_info_skill.transform.GetComponent<RectTransform>();
            if (t_form != null)
            {
                t_form.anchoredPosition = new Vector2(t_form.anchoredPosition.x, t_y);
            }

            int t_index = 1;
            ActorInfo p_actorInfo = Proxy<PlayerProxy>.Instance.PlayerInfo.CurActorInfo;
            // The grid is switched off while rows are spawned and switched on again at the end, so
            // it lays out the finished set.
            b_skill_Grid.enabled = false;
            m_skill_pool_group.DespawnAll();
            List<p_major_equip_skill> t_skill = p_actorInfo.EquipSkillList;
            for (int i = 0; i < t_skill.Count; i++)
            {
                BattleSkill t_skill_cfg = BattleSkillConfig.instance.Get(t_skill[i].skill_id);
                ActorSkillInfo t_info = p_actorInfo.GetEquipSkillInfo(t_skill[i].skill_id);
                skill_item t_item = (m_skill_pool_group.Spawn(b_t_skill_item.transform, b_skill_Grid.transform)).GetComponent<skill_item>();
                t_item.transform.SetParent(b_skill_Grid.transform, false);
                t_item.transform.SetAsLastSibling();

                t_item.b_empty.gameObject.SetActive(false);
                t_item.b_yi_pei_kuang.gameObject.SetActive(false);
                t_item.b_yi_pei.gameObject.SetActive(false);

                GlobalFunction.ChangeRawImage(t_item.b_skill_icon, string.Format("skill/{0}.png", t_skill_cfg.Icon), delegate(RawImage a){a.gameObject.SetActive(true);});
                int level = t_info.level;
                t_item.b_skill_lv.text = string.Format("{0}", level);
                t_item.b_skilllv.gameObject.SetActive(true);
                t_item.b_skill_lv.gameObject.SetActive(true);

                t_item.b_fire_num.text = t_skill_cfg.Energy.ToString();
                t_item.b_fire_num.transform.parent.gameObject.SetActive(t_skill_cfg.Energy != 0);

                t_item.b_red.gameObject.SetActive(false);

                t_item.b_skill_name.gameObject.SetActive(false);
                t_item.b_can_change.gameObject.SetActive(false);
                t_item.skill_id = t_skill[i].skill_id;
                // Slot position from the server; OnClickSkillItemBottom sends this value back.
                t_item.m_index = t_skill[i].pos;
                t_index++;
				
                Utility.SetButtonEvent(t_item.b_item_t, OnClickSkillItemBottom);

                GlobalFunction.AddLongPress(t_item.b_item_t.gameObject, OnPressSkill);
            }

            // Pads the equipped row to three slots with empty ones. Their positions continue from
            // t_index, which starts at 1 and rises once per equipped skill; example: two equipped
            // skills leave one empty slot with position 3.
            if(t_skill.Count < 3)
            {
                for (int i = 0 ; i < (3 - t_skill.Count); i++)
                {
                    skill_item t_item = (m_skill_pool_group.Spawn(b_t_skill_item.transform, b_skill_Grid.transform)).GetComponent<skill_item>();
                    t_item.transform.SetParent(b_skill_Grid.transform, false);
                    t_item.transform.SetAsLastSibling();

                    t_item.b_empty.gameObject.SetActive(true);
                    t_item.b_fire_num.transform.parent.gameObject.SetActive(false);
                    t_item.b_yi_pei_kuang.gameObject.SetActive(false);
                    t_item.b_skill_icon.gameObject.SetActive(false);
                    t_item.b_skill_lv.gameObject.SetActive(false);
                    t_item.b_yi_pei.gameObject.SetActive(false);
                    t_item.b_red.gameObject.SetActive(false);
                    t_item.b_skill_name.gameObject.SetActive(false);
                    t_item.b_can_change.gameObject.SetActive(false);
                    t_item.b_skilllv.gameObject.SetActive(false);
                    t_item.skill_id = 0;
                    t_item.m_index = t_index;
                    t_index++;
                    Utility.SetButtonEvent(t_item.b_item_t, OnClickSkillItemBottom);
                }
            }
           
            b_skill_Grid.enabled = true;
        }

        void SetSkillAll()
        {
            // Fills the full hero skill list. Rows are spawned under b_skill_Grid and moved to
            // b_up_skill_Grid. The shown id is the base id plus level − 1, so base 1001 at level 3
            // gives 1003, while level 0 keeps the base id.
            ActorInfo t_actorInfo = Proxy<PlayerProxy>.Instance.PlayerInfo.CurActorInfo;

            b_skill_Grid.enabled = false;
            m_skill_all_pool_group.DespawnAll();
            List<ActorSkillInfo> t_skill = t_actorInfo.GetTotalSkillList();
            if (t_skill == null)
            {
                return;
            }

            for (int i = 0; i < t_skill.Count; i++)
            {
                skill_item t_item = (m_skill_all_pool_group.Spawn(b_t_skill_item.transform, b_skill_Grid.transform)).GetComponent<skill_item>();
                t_item.transform.SetParent(b_up_skill_Grid.transform, false);
                t_item.transform.SetAsLastSibling();

                BattleSkill t_skill_cfg = BattleSkillConfig.instance.Get(t_skill[i].id);
                int skillId = t_skill[i].id + (t_skill[i].level - 1);
                if (t_skill[i].level == 0)
                {
                    skillId = t_skill[i].id;
                }
                // Equipped skills get the equipped frame and mark and never show a new-skill red
                // point.
                bool isEquip = t_actorInfo.GetSkillIsEquip(skillId);
                t_item.b_empty.gameObject.SetActive(false);
                t_item.b_yi_pei_kuang.gameObject.SetActive(isEquip);
                t_item.b_yi_pei.gameObject.SetActive(isEquip);

                t_item.b_skill_lv.text = string.Format("{0}", t_skill[i].level);
                t_item.b_skilllv.gameObject.SetActive(true);

                t_item.b_fire_num.text = t_skill_cfg.Energy.ToString();
                t_item.b_skill_lv.gameObject.SetActive(true);
                t_item.b_skill_name.text = t_skill_cfg.Name;

                t_item.b_can_change.gameObject.SetActive(false);
                GlobalFunction.ChangeRawImage(t_item.b_skill_icon, string.Format("skill/{0}.png", t_skill_cfg.Icon), delegate(RawImage a){
                    // The last argument makes the icon load differently for level 0 skills.
                    a.gameObject.SetActive(true); }, t_skill[i].level == 0);
                bool hasNew = Proxy<RedPointProxy>.Instance.IsRed(RedPointEnum.e_role_skill, t_skill_cfg.Initial_skill_id);
                t_item.b_red_point.gameObject.SetActive(hasNew);
                if (isEquip)
                {
                    t_item.b_red_point.gameObject.SetActive(false);
                }

                t_item.skill_id = skillId;
                t_item.m_locked = t_skill[i].level == 0;

                Utility.SetButtonEvent(t_item.b_item_t, OnClickSkillItem);

                GlobalFunction.AddLongPress(t_item.b_item_t.gameObject, OnPressSkill);
            }

            b_skill_Grid.enabled = true;
        }


        /// <summary>
        ///获取新技能
        /// </summary>
        /// <param name="p_info"></param>
        /// <param name="p_skill_id">技能Initial_skill_id</param>
        /// <returns></returns>
        bool GetNewSkill(ActorInfo p_info, int p_skill_id)
        {
            return false;
        }

        /// <summary>
        /// 删除新获得技能提示
        /// </summary>
        /// <param name="p_skill_id"></param>
        void DeleteNewSkill(int p_skill_id)
        {
        }

        // 点击上方技能
        void OnChooseTopSkill(int p_skill_id)
        {
            // Raises the row whose skill id matches and stores it as the pending choice; every
            // other row is lowered. Passing −1 matches nothing and lowers all rows, but leaves
            // m_choose_top_skill_id unchanged.
            for (int i = 0; i < b_up_skill_Grid.transform.childCount; i++)
            {
                Transform item_trans = b_up_skill_Grid.transform.GetChild(i);
                if (item_trans == null)
                {
                    continue;
                }


                skill_item t_item = item_trans.GetComponent<skill_item>();
                if (t_item == null)
                {
                    continue;
                }

                RectTransform t_rect = t_item.b_item_t.transform.GetComponent<RectTransform>();
                if (t_rect == null)
                {
                    continue;
                }

                if (t_item.skill_id == p_skill_id)
                {
                    t_rect.anchoredPosition = new Vector2(0, 20f);
                    m_choose_top_skill_id = p_skill_id;
                    t_item.b_zhuangbei.gameObject.SetActive(true);
                }
                else
                {
                    t_rect.anchoredPosition = Vector2.zero;
                    t_item.b_zhuangbei.gameObject.SetActive(false);
                }
            }
        }

        // 是否显示可选择下方技能
        void OnChooseBottomSkill(int p_type)
        {
            // With 0 raises every equipped slot except slot 1 and shows its change mark; any other
            // value lowers them and hides both marks.
            for (int i = 0; i < b_skill_Grid.transform.childCount; i++)
            {
                Transform item_trans = b_skill_Grid.transform.GetChild(i);
                if (item_trans == null)
                {
                    continue;
                }
                skill_item t_item = item_trans.GetComponent<skill_item>();
                if (t_item == null)
                {
                    continue;
                }
                if(t_item.m_index == 1)
                {
                    continue;
                }

                RectTransform t_rect = t_item.b_item_t.transform.GetComponent<RectTransform>();
                if (t_rect == null)
                {
                    continue;
                }
                if (p_type == 0)
                {
                    t_rect.anchoredPosition = new Vector2(0, 20f);
                    t_item.b_can_change.gameObject.SetActive(true);
                    t_item.b_zhuangbei.gameObject.SetActive(false);
                }
                else
                {
                    t_rect.anchoredPosition = Vector2.zero;
                    t_item.b_can_change.gameObject.SetActive(false);
                    t_item.b_zhuangbei.gameObject.SetActive(false);
                }
            }
        }

        void DoWaitPlayerClick()
        {
            // Called every frame while waiting. It first waits for a touch that begins or a left
            // mouse press, then for a touch that ends or a left mouse release; on release it stops
            // the timer and clears the skill choice and both highlights.
            if (!touchStart)
            {
                bool isBeginTouch = false;
                for (int i = 0; i < Input.touchCount; ++i)
                {
                    if (Input.GetTouch(i).phase == TouchPhase.Began)
                    {
                        isBeginTouch = true;
                        break;
                    }
                }
                // 鼠标 点击
                if (!isBeginTouch)
                {
                    isBeginTouch = Input.GetMouseButtonDown(0);
                }
                touchStart = isBeginTouch;
            }
            if (touchStart)
            {
                bool isEndTouch = false;
                for (int i = 0; i < Input.touchCount; ++i)
                {
                    if (Input.GetTouch(i).phase == TouchPhase.Ended)
                    {
                        isEndTouch = true;
                        break;
                    }
                }
                if (!isEndTouch)
                {
                    isEndTouch = Input.GetMouseButtonUp(0);
                }
                touchEnd = isEndTouch;
            }

            if (touchEnd)
            {
                Singleton<TimerManager>.instance.RemoveTimer(m_wait_click_time_id);
                m_wait_click_time_id = 0;
                m_choose_top_skill_id = 0;
                OnChooseTopSkill(-1);
                OnChooseBottomSkill(-1);
                return;
            }
        }

        // 宠物
        void SetPetPanelData()
        {
            // Hero pet tab: marks the tab, clears its dot, records the visit, and shows the pet
            // info, skill and list blocks before OnOpenPet picks and draws a pet.
            ChooseRight(2);
            RedPointRight(2);

            m_open_pet = true;

            b_right_top_bg.gameObject.SetActive(true);

            GlobalFunction.ChangeSprite(b_title, "ui_js_name_lingchong", "ui_atlas_juese");

            b_bottom_left.gameObject.SetActive(false);

            b_lv_info.gameObject.SetActive(true);

            b_detaol_info.gameObject.SetActive(false);

            b_info_skill.gameObject.SetActive(true);

            b_skill.gameObject.SetActive(false);

            b_pet_info.gameObject.SetActive(true);
            b_pet_qiang_hua.gameObject.SetActive(false);

            b_partner_lihui.gameObject.SetActive(false);
            b_fabao_list.gameObject.SetActive(false);

            b_pet_list.gameObject.SetActive(true);

            if (ui_role_skin_panel)
            {
                ui_role_skin_panel.gameObject.SetActive(false);
            }
            // 打开逻辑
            OnOpenPet();
            // 获取
            SetPetListData();
        }

        /// <summary>
        /// Returns from the item screen to pet info and drops the item selection.
        /// </summary>
        void ShowPetInfo()
        {
            b_lv_info.gameObject.SetActive(true);

            b_info_skill.gameObject.SetActive(true);

            b_pet_info.gameObject.SetActive(true);
            b_pet_list.gameObject.SetActive(true);
            b_pet_qiang_hua.gameObject.SetActive(false);

            b_fabao_list.gameObject.SetActive(false);

            b_petskillbg.gameObject.SetActive(true);

            m_pet_qiang_hua_list.Clear();
        }

        /// <summary>
        /// Shows the item screen in its first state; the preview holder is created once and reused.
        /// </summary>
        void ShowPetQiangHua()
        {
            b_lv_info.gameObject.SetActive(false);

            b_info_skill.gameObject.SetActive(false);

            b_pet_info.gameObject.SetActive(false);
            b_pet_list.gameObject.SetActive(false);
            b_pet_qiang_hua.gameObject.SetActive(true);
            b_qh_state_1.gameObject.SetActive(true);
            b_qh_state_2.gameObject.SetActive(false);
            b_fabao_list.gameObject.SetActive(true);

            b_petskillbg.gameObject.SetActive(false);

            if (m_pet_qianghua_data == null)
            {
                m_pet_qianghua_data = new CPetQiangHuaData();
            }

            SetQiangHuaPetInfo();
        }

        // 设置宠物属性
        void SetPetLvInfoData()
        {
            // Pet exp inside the level runs from GetLevelExp(level) to GetLevelExp(level + 1).
            // Example: 400 and 600 with TotalExp 450 show 50/200 and a 0.25 fill; at the config
            // max the text becomes a message and the bar fills.
            if (m_choose_pet_id == 0)
            {
                return;
            }
            SoulPetInfo t_pet_playerInfo = Proxy<PlayerProxy>.Instance.GetSoulPetInfo(m_choose_pet_id);
            if (t_pet_playerInfo == null)
            {
                return;
            }
            int t_lv = t_pet_playerInfo.Level;
            int t_max_lv = Singleton<SoulPetLvConfig>.instance.GetMaxLevel();

            b_lv.text = t_lv + "/" + t_max_lv;

            int t_max_exp = Singleton<SoulPetLvConfig>.instance.GetLevelExp(t_lv + 1);
            int t_min_exp = Singleton<SoulPetLvConfig>.instance.GetLevelExp(t_lv);
            int t_cur_exp = t_pet_playerInfo.TotalExp - t_min_exp;
            int t_need_exp = t_max_exp - t_min_exp;

            b_value.text = t_cur_exp + "/" + t_need_exp;

            b_bar_add.gameObject.SetActive(false);
            b_bar.fillAmount = (float)t_cur_exp / (float)t_need_exp;
            if(t_max_lv == t_lv)
            {
                b_value.text = CommonMsgConfig.instance.GetString(149);
                b_bar.fillAmount = 1f;
            }

            m_lv_info_pool_group.DespawnAll();
            List<string> attribute = GetPetLvInfo(t_pet_playerInfo);
            // Pet rows are pairs from GetPetLvInfo, so b_addnum is cleared.
            for (int i = 0; i < attribute.Count; i++)
            {
                role_item t_item = (m_lv_info_pool_group.Spawn(b_t_role_item.transform, b_info_Grid.transform)).GetComponent<role_item>();
                t_item.transform.SetParent(b_info_Grid.transform, false);
                t_item.transform.SetAsLastSibling();

                t_item.b_desc.text = attribute[i];
                i++;
                t_item.b_num.text = attribute[i];
                t_item.b_addnum.text = string.Empty;
            }
        }
        void SetPetSkill()
        {
            // Moves the shared skill block to the pet position, and shows its background whenever
            // the player owns any pet, even when no pet is chosen.
            float t_y = -112f;
            RectTransform t_form = b_info_skill.transform.GetComponent<RectTransform>();
            if (t_form != null)
            {
                t_form.anchoredPosition = new Vector2(t_form.anchoredPosition.x, t_y);
            }
            b_petskillbg.gameObject.SetActive(Proxy<PlayerProxy>.Instance.PlayerInfo.soulPetList.Count > 0);

            if (m_choose_pet_id == 0)
            {
                return;
            }

            SoulPetInfo t_info = Proxy<PlayerProxy>.Instance.GetSoulPetInfo(m_choose_pet_id);
            if (t_info == null)
            {
                return;
            }
            b_skill_Grid.enabled = false;
            m_skill_pool_group.DespawnAll();
            List<int> t_skill = t_info.SkillIds;
            for (int i = 0; i < t_skill.Count; i++)
            {
                BattleSkill t_skill_cfg = BattleSkillConfig.instance.Get(t_skill[i]);
                skill_item t_item = (m_skill_pool_group.Spawn(b_t_skill_item.transform, b_skill_Grid.transform)).GetComponent<skill_item>();
                t_item.transform.SetParent(b_skill_Grid.transform, false);
                t_item.transform.SetAsLastSibling();

                t_item.b_empty.gameObject.SetActive(false);
                t_item.b_yi_pei_kuang.gameObject.SetActive(false);
                GlobalFunction.ChangeRawImage(t_item.b_skill_icon, string.Format("skill/{0}.png", t_skill_cfg.Icon), delegate(RawImage a){a.gameObject.SetActive(true);});
                int level = t_skill_cfg.Skill_level_shoe;
                t_item.b_skill_lv.text = string.Format("{0}", level);
                // The level label and its frame only show when the skill config has a Next_skill.
                t_item.b_skill_lv.gameObject.SetActive(t_skill_cfg.Next_skill != 0);

                t_item.b_fire_num.text = t_skill_cfg.Energy.ToString();
                t_item.b_fire_num.transform.parent.gameObject.SetActive(t_skill_cfg.Energy != 0);
                t_item.b_yi_pei.gameObject.SetActive(false);


                t_item.b_skilllv.gameObject.SetActive(t_skill_cfg.Next_skill != 0);
                t_item.b_red.gameObject.SetActive(false);
                t_item.b_skill_name.gameObject.SetActive(false);

                t_item.b_can_change.gameObject.SetActive(false);
                t_item.skill_id = t_skill[i];
                GlobalFunction.AddLongPress(t_item.b_item_t.gameObject, OnPressSkill);
            }
            b_skill_Grid.enabled = true;
        }

        /// <summary>
        /// Pairs of name and formatted value over all the pet's attribute lists, skipping values at
        /// or below 0. A list that comes back null ends the scan and returns what has been
        /// collected so far.
        /// </summary>
        List<string> GetPetLvInfo(SoulPetInfo t_pet)
        {
            List<string> t_return_data = new List<string>();
            if (m_choose_pet_id == 0)
            {
                return t_return_data;
            }

            if(t_pet == null)
            {
                return t_return_data;
            }

            for (int i = 0; i < t_pet.AttribList.Count; i++)
            {
                List<NetProtocal.c_attr> t_attr = t_pet.AttribList[i].GetAttribList(false);
                if (t_attr == null)
                {
                    return t_return_data;
                }
                for (int j = 0; j < t_attr.Count; j++)
                {
                    if (t_attr[j].attr_value <= 0)
                    {
                        continue;
                    }

                    t_return_data.Add(BaseAttribInfo.typeNameDic[t_attr[j].attr_type]);
                    t_return_data.Add(GetAttrPercentage(t_attr[j].attr_type, t_attr[j].attr_value));
                }
            }

            return t_return_data;
        }

        // 宠物列表
        void SetPetListData()
        {
            // Binds the pet warp list to soulPetList. A full rebuild happens only when the warp
            // content reports it needs one for this count; otherwise visible cells are refreshed
            // in place.
            List<SoulPetInfo> t_data = Proxy<PlayerProxy>.Instance.PlayerInfo.soulPetList;

            b_pet_num.text = t_data.Count + string.Empty;

            YYUIWarpContent t_sv = b_pet_sv.GetComponent<YYUIWarpContent>();
            if (t_sv.isNeedInit(t_data.Count))
            {
                Utility.RemoveAllChild(b_partner_Grid);

                t_sv.Init(t_data.Count,delegate(GameObject obj, int index)
                {
                    partner_item item = obj.GetComponent<partner_item>();

                    item.SetItemInfo(t_data[index]);

                    item.pet_id = t_data[index].id;
                    
                    // The choose frame follows m_choose_pet_id at bind time, which is why
                    // selection changes call this method again.
                    item.b_hb_choose.gameObject.SetActive(m_choose_pet_id == t_data[index].id);

                    Utility.SetButtonEvent(item.b_click, OnClickPetItem);
                }
                , null, true);
            }
            else
            {
                t_sv.ForceReflush();
                t_sv.RefreshShowItems();
            }
        }

        /// <summary>
        /// Lists the bag's equipment for the item screen. With p_sort true the list is sorted in
        /// place by the current order, each sort button's first child marks the active order, and
        /// the warp list is bound or refreshed as in SetPetListData.
        /// </summary>
        void SetFaBaoListData(bool p_sort = true)
        {
            List<EquipmentInfo> t_fabao_list = Proxy<BagProxy>.Instance.GetEquipmentList();

			if (p_sort) 
            {
                switch (m_pet_fabao_sort_type)
                {
                    case PetFaBaoSortType.E_Star_Up:
                        // Ascending by star, then suit, part and goods id.
                        t_fabao_list.Sort(delegate (EquipmentInfo a, EquipmentInfo b)
                        {
                            if(a.cfg.Star == b.cfg.Star)
                            {
                                if(a.cfg.Suit_id == b.cfg.Suit_id)
                                {
                                    if(a.cfg.Part == b.cfg.Part)
                                    {
                                        return a.cfg.Goods_id.CompareTo(b.cfg.Goods_id);
                                    }
                                    else
                                    {
                                        return a.cfg.Part.CompareTo(b.cfg.Part);
                                    }
                                }
                                else
                                {
                                    return a.cfg.Suit_id.CompareTo(b.cfg.Suit_id);
                                }
                            }
                            else
                            {
                                return a.cfg.Star - b.cfg.Star;
                            }
                        });
                        break;
                    case PetFaBaoSortType.E_Star_Down:
                        // The parameters are named in reverse, so the same body sorts every key in
                        // descending order.
                        t_fabao_list.Sort(delegate (EquipmentInfo b, EquipmentInfo a)
                        {
                            if (a.cfg.Star == b.cfg.Star)
                            {
                                if (a.cfg.Suit_id == b.cfg.Suit_id)
                                {
                                    if (a.cfg.Part == b.cfg.Part)
                                    {
                                        return a.cfg.Goods_id.CompareTo(b.cfg.Goods_id);
                                    }
                                    else
                                    {
                                        return a.cfg.Part.CompareTo(b.cfg.Part);
                                    }
                                }
                                else
                                {
                                    return a.cfg.Suit_id.CompareTo(b.cfg.Suit_id);
                                }
                            }
                            else
                            {
                                return a.cfg.Star - b.cfg.Star;
                            }
                        });
                        break;
                    case PetFaBaoSortType.E_Lv_Up:
                        // Level first, then the same keys as the star order, all ascending.
                        t_fabao_list.Sort(delegate (EquipmentInfo a, EquipmentInfo b)
                        {
                            if(a.Level == b.Level)
                            {
                                if (a.cfg.Star == b.cfg.Star)
                                {
                                    if (a.cfg.Suit_id == b.cfg.Suit_id)
                                    {
                                        if (a.cfg.Part == b.cfg.Part)
                                        {
                                            return a.cfg.Goods_id.CompareTo(b.cfg.Goods_id);
                                        }
                                        else
                                        {
                                            return a.cfg.Part.CompareTo(b.cfg.Part);
                                        }
                                    }
                                    else
                                    {
                                        return a.cfg.Suit_id.CompareTo(b.cfg.Suit_id);
                                    }
                                }
                                else
                                {
                                    return a.cfg.Star - b.cfg.Star;
                                }
                            }
                            else
                            {
                                return a.Level - b.Level;
                            }
                        });
                        break;
                    case PetFaBaoSortType.E_LvDown:
                        // Reversed parameters again give the level order descending on every key.
                        t_fabao_list.Sort(delegate (EquipmentInfo b, EquipmentInfo a)
                        {
                            if (a.Level == b.Level)
                            {
                                if (a.cfg.Star == b.cfg.Star)
                                {
                                    if (a.cfg.Suit_id == b.cfg.Suit_id)
                                    {
                                        if (a.cfg.Part == b.cfg.Part)
                                        {
                                            return a.cfg.Goods_id.CompareTo(b.cfg.Goods_id);
                                        }
                                        else
                                        {
                                            return a.cfg.Part.CompareTo(b.cfg.Part);
                                        }
                                    }
                                    else
                                    {
                                        return a.cfg.Suit_id.CompareTo(b.cfg.Suit_id);
                                    }
                                }
                                else
                                {
                                    return a.cfg.Star - b.cfg.Star;
                                }
                            }
                            else
                            {
                                return a.Level - b.Level;
                            }
                        });
                        break;
                    default:break;
                }
            }

            b_star_up.transform.GetChild(0).gameObject.SetActive(m_pet_fabao_sort_type == PetFaBaoSortType.E_Star_Up);
            b_star_down.transform.GetChild(0).gameObject.SetActive(m_pet_fabao_sort_type == PetFaBaoSortType.E_Star_Down);
            b_lv_up.transform.GetChild(0).gameObject.SetActive(m_pet_fabao_sort_type == PetFaBaoSortType.E_Lv_Up);
            b_lv_down.transform.GetChild(0).gameObject.SetActive(m_pet_fabao_sort_type == PetFaBaoSortType.E_LvDown);

            YYUIWarpContent t_sv = b_ScrollView.GetComponent<YYUIWarpContent>();
            if (t_sv.isNeedInit(t_fabao_list.Count))
            {
                Utility.RemoveAllChild(b_fabao_Grid);

                t_sv.Init(t_fabao_list.Count, delegate (GameObject obj, int index)
                {
                    equipItem item = obj.GetComponent<equipItem>();
					b_t_equipItemSuitAngle szj = item.transform.GetComponent<b_t_equipItemSuitAngle>();
					// The angle component gets the item id and whether it is in the selection,
					// then DoReset redraws it.
					if (szj != null)
					{
						szj.id = t_fabao_list[index].id;
						szj.Selected= GetChooseFaBao(t_fabao_list[index].id);
						szj.DoReset();
					}
                    
                    item.m_fabao_id = t_fabao_list[index].id;
                    Utility.SetButtonEvent(item.GetComponent<Button>(), OnClickPetFaBao);
                }
                , null, true);
            }
            else
            {
                t_sv.ForceReflush();
                t_sv.RefreshShowItems();
            }

            b_fb_num.text = t_fabao_list.Count.ToString();
        }
		

        /// <summary>
        /// Linear search over the current selection.
        /// </summary>
        bool GetChooseFaBao(int p_fabao_id)
        {
            for (int i = 0; i < m_pet_qiang_hua_list.Count; i++)
            {
                if (m_pet_qiang_hua_list[i] == p_fabao_id)
                {
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// Lights one of six slots under b_fabao for each equipped part. Slot i is lit when an item
        /// with Part i + 1 is equipped; example: parts {1, 4} light children 0 and 3. With no list
        /// every slot is dark; either way FixedPos runs.
        /// </summary>
        void SetFaBao(PartnerInfo p_partner)
        {
            List<int> t_list = new List<int>();
            List<EquipmentInfo> t_equip = Proxy<BagProxy>.Instance.GetPartnerEquipList(p_partner.id);

            for (int i = 0; i < 6; i++)
            {
                b_fabao.transform.GetChild(i).gameObject.SetActive(true);
            }

            if (t_equip == null)
            {
                for (int i = 0; i < 6; i++)
                {
                    b_fabao.transform.GetChild(i).Find("an").gameObject.SetActive(true);
                    b_fabao.transform.GetChild(i).Find("liang").gameObject.SetActive(false);
                }
                FixedPos(p_partner);
                return;
            }
            
            for (int i = 0; i < t_equip.Count; i++)
            {
                t_list.Add(t_equip[i].cfg.Part);
            }

            for (int i = 0; i < 6; i++)
            {
                bool t_has = t_list.Contains(i + 1);
                b_fabao.transform.GetChild(i).Find("an").gameObject.SetActive(!t_has);
                b_fabao.transform.GetChild(i).Find("liang").gameObject.SetActive(t_has);
            }

            FixedPos(p_partner);
        }

        /// <summary>
        /// Sets the slot row's y from the partner name length: 2 characters give 50, 3 give 30,
        /// anything else −5.
        /// </summary>
        void FixedPos(PartnerInfo p_partner )
        {
            RectTransform t_tra = b_fabao.transform as RectTransform;
            Vector2 t_vector2 = t_tra.anchoredPosition;
            if(p_partner.cfg.Name.Length == 2)
            {
                t_vector2.y = 50;
                t_tra.anchoredPosition = t_vector2;
            }
            else if(p_partner.cfg.Name.Length == 3)
            {
                t_vector2.y = 30;
                t_tra.anchoredPosition = t_vector2;
            }
            else
            {
                t_vector2.y = -5;
                t_tra.anchoredPosition = t_vector2;
            }
        }

        /// <summary>
        /// Opening the pet tab clears the selection and re-sorts to match the arrow: below 90°
        /// descending, above 90° ascending, the opposite of what the next sort click applies. The
        /// first pet becomes the choice if none is set, and with no pets the hero model shows
        /// instead of the list.
        /// </summary>
        void OnOpenPet()
        {
            m_pet_qiang_hua_list.Clear();

            // 宠物列表排序
            if (b_sotr_type.transform.localEulerAngles.z < 90f)
            {
                SortPetListLvDown();
            }
            else if (b_sotr_type.transform.localEulerAngles.z > 90f)
            {
                SortPetListLvUp();
            }

            List<SoulPetInfo> t_data = Proxy<PlayerProxy>.Instance.PlayerInfo.soulPetList;
            if (t_data.Count > 0 && m_choose_pet_id == 0)
            {
                m_choose_pet_id = Proxy<PlayerProxy>.Instance.PlayerInfo.soulPetList[0].id;
            }

            if(t_data.Count == 0)
            {
                b_role_lihui.gameObject.SetActive(true);
                SetLeftSprite();
                b_pet_list.gameObject.SetActive(false);
            }
            else
            {
                b_role_lihui.gameObject.SetActive(false);
                b_pet_list.gameObject.SetActive(true);
            }
            SetChoosePetInfo();
        }

        /// <summary>
        /// Draws the chosen pet's stats and skills, then sets the buttons from the player's current
        /// pet. The switch button hides when the chosen pet is the current one; with no current pet
        /// the info and skill blocks hide and the no-pet text shows.
        /// </summary>
        void SetChoosePetInfo()
        {
            SetPetLvInfoData();
            SetPetSkill();
            if(Proxy<PlayerProxy>.Instance.PlayerInfo.CurSoulPetInfo != null)
            {
                if (m_choose_pet_id == Proxy<PlayerProxy>.Instance.PlayerInfo.CurSoulPetInfo.id)
                {
                    b_chu_zhan.gameObject.SetActive(false);
                }
                else
                {
                    b_chu_zhan.gameObject.SetActive(true);
                }
                b_qiang_hua.gameObject.SetActive(true);
                b_no_pet.gameObject.SetActive(false);
            }
            else
            {
                b_lv_info.gameObject.SetActive(false);

                b_info_skill.gameObject.SetActive(false);

                b_pet_info.gameObject.SetActive(true);

                b_qiang_hua.gameObject.SetActive(false);
                b_chu_zhan.gameObject.SetActive(false);
                b_no_pet.gameObject.SetActive(true);
            }
        }

        // 排序宠物列表
        void SortPetListLvDown()
        {
            Proxy<PlayerProxy>.Instance.PlayerInfo.soulPetList.Sort(delegate (SoulPetInfo b, SoulPetInfo a)
            {
                if(a.cfg.Quality == b.cfg.Quality)
                {
                    if(a.Level == b.Level)
                    {
                        return (int)(a.id - b.id);
                    }
                    else
                    {
                        return a.Level - b.Level;
                    }
                }
                else
                {
                    return a.cfg.Quality - b.cfg.Quality;
                }
            });
        }

        // 排序宠物列表
        void SortPetListLvUp()
        {
            Proxy<PlayerProxy>.Instance.PlayerInfo.soulPetList.Sort(delegate (SoulPetInfo a, SoulPetInfo b)
            {
                if (a.cfg.Quality == b.cfg.Quality)
                {
                    if (a.Level == b.Level)
                    {
                        return (int)(a.id - b.id);
                    }
                    else
                    {
                        return a.Level - b.Level;
                    }
                }
                else
                {
                    return a.cfg.Quality - b.cfg.Quality;
                }
            });
        }

        /// <summary>
        /// Sums the rounded-up exp and the Lingshi cost of the chosen items, looking up each cost
        /// by star and level; items the bag no longer has are skipped. Example: costs 100 and 250
        /// give 350, so with 300 Lingshi the cost turns red and the send is blocked. It then draws
        /// the pet's name, portrait and the preview.
        /// </summary>
        void SetQiangHuaPetInfo()
        {
            int t_add_exp = 0;
            int t_cost_lingshi = 0;
            for(int i=0; i< m_pet_qiang_hua_list.Count; i++)
            {
                EquipmentInfo t_fabao_item = Proxy<BagProxy>.Instance.GetEquipmentItem(m_pet_qiang_hua_list[i]);
                if (t_fabao_item == null)
                {
                    continue;
                }
                t_add_exp += Mathf.CeilToInt(t_fabao_item.GetProvideExp());

                TrumpLv t_info = EquipLvConfig.instance.GetLevelInfo(t_fabao_item.cfg.Star, t_fabao_item.Level);
                if(t_info == null)
                {
                    continue;
                }
                t_cost_lingshi += t_info.Lingshi;
            }

            string format = "<color=#000000>{0}</color>";
            string ng = "<color=#ff0000>{0}</color>";
            if (Proxy<PlayerProxy>.Instance.PlayerInfo.Lingshi < t_cost_lingshi)
            {
                format = ng;
            }

            lingshi_not_enough = Proxy<PlayerProxy>.Instance.PlayerInfo.Lingshi < t_cost_lingshi;

            b_qh_cost.text = string.Format(format, t_cost_lingshi.ToString());

            SoulPetInfo t_info2 = Proxy<PlayerProxy>.Instance.GetSoulPetInfo(m_choose_pet_id);
            if(t_info2 == null)
            {
                return;
            }

			GlobalFunction.ChangeRawImage(b_qh_name, string.Format("rolename/{0}.png", t_info2.cfg.Name_icon), false, false);
			GlobalFunction.ChangeRawImage(b_qh_icon, string.Format("lihui/{0}.png", t_info2.cfg.Image_2D), false, false);
            SetPetLvInfoQiangHua(t_info2, t_add_exp);
        }

        void SetPetLvInfoQiangHua(SoulPetInfo p_pet, int p_add_exp)
        {
            // Fills the preview for adding p_add_exp. With no level change, the add bar tweens to
            // (cur + add) / need over 1.5 s and value columns match. With a level change it tweens
            // to 1 and shows exp inside the new level. Example: GetLevelExp 400/600 and TotalExp
            // 450 give 50/200; +100 shows 150/200, while +300 reaching level 5 with GetLevelExp(6)
            // at 900 shows 150/300.
            int t_max_exp = Singleton<SoulPetLvConfig>.instance.GetLevelExp(p_pet.Level + 1);
            int t_min_exp = Singleton<SoulPetLvConfig>.instance.GetLevelExp(p_pet.Level);
            int t_cur_exp = p_pet.TotalExp - t_min_exp;
            int t_need_exp = t_max_exp - t_min_exp;

            b_qh_bar.fillAmount = (float)t_cur_exp / (float)t_need_exp;
            // 初值
            if(float.IsNaN(b_qh_bar_add.fillAmount))
            {
                b_qh_bar_add.fillAmount = b_qh_bar.fillAmount;
            }

            int t_max_lv = Singleton<SoulPetLvConfig>.instance.GetMaxLevel();
            int t_lv_after = Singleton<SoulPetLvConfig>.instance.GetLevelByExp(p_pet.TotalExp + p_add_exp);

            // Number of levels gained; below 1 takes the same-level branch.
            int t_cout = t_lv_after - p_pet.Level;
            if (t_cout < 1)
            {
                // 进度变化
                int t_cur_exp2 = t_cur_exp + p_add_exp;
                if (tweener != null)
                {
                    tweener.Kill();
                }
                float t_progress = (float)t_cur_exp2 / (float)t_need_exp;
                tweener = DOTween.To(() => b_qh_bar_add.fillAmount, (value) => b_qh_bar_add.fillAmount = value,
                    t_progress, 1.5f);
                // 数值
                b_qh_value.text = t_cur_exp2 + "/" + t_need_exp;
                b_qh_lv.text = p_pet.Level + "/" + t_max_lv;

				m_pet_qianghua_pool_group.DespawnAll();
                // 属性变化
                List<string> attribute = GetPetLvInfo(p_pet);
                for (int i = 0; i < attribute.Count; i++)
                {
                    qh_item t_item = (m_pet_qianghua_pool_group.Spawn(b_t_qh_item.transform, b_qh_info_Grid.transform)).GetComponent<qh_item>();
                    t_item.transform.SetParent(b_qh_info_Grid.transform, false);

                    t_item.b_attr.text = attribute[i];
                    i++;
                    t_item.b_value1.text = attribute[i];
                    t_item.b_value2.text = attribute[i];
                }

                // The same-level snapshot keeps the pre-add exp as the start, so the result bar
                // animates from it.
                m_pet_qianghua_data._exp_before = t_cur_exp;
                m_pet_qianghua_data._exp_after = t_cur_exp + p_add_exp;
                m_pet_qianghua_data._exp_max = t_need_exp;
                m_pet_qianghua_data._lv_before = p_pet.Level;
                m_pet_qianghua_data._lv_after = p_pet.Level;

                m_pet_qianghua_data._attribute.Clear();
                m_pet_qianghua_data._attribute.AddRange(attribute);
            }
            else
            {
                // 进度变化
                if (tweener != null)
                {
                    tweener.Kill();
                }
                float t_progress = 1f;
                tweener = DOTween.To(() => b_qh_bar_add.fillAmount, (value) => b_qh_bar_add.fillAmount = value,
                    t_progress, 1.5f);
                // 数值
                t_max_exp = Singleton<SoulPetLvConfig>.instance.GetLevelExp(t_lv_after + 1);
                t_min_exp = Singleton<SoulPetLvConfig>.instance.GetLevelExp(t_lv_after);
                t_cur_exp = p_pet.TotalExp + p_add_exp - t_min_exp;
                t_need_exp = t_max_exp - t_min_exp;

                b_qh_value.text = t_cur_exp + "/" + t_need_exp;
                b_qh_lv.text = t_lv_after + "/" + t_max_lv;

				m_pet_qianghua_pool_group.DespawnAll();

                // 属性变化
                List<string> attribute = GetPetLvInfo_QiangHua(p_pet, t_cout);
                for (int i = 0; i < attribute.Count; i++)
                {
                    qh_item t_item = (m_pet_qianghua_pool_group.Spawn(b_t_qh_item.transform, b_qh_info_Grid.transform)).GetComponent<qh_item>();
                    t_item.transform.SetParent(b_qh_info_Grid.transform, false);

                    t_item.b_attr.text = attribute[i];
                    i++;
                    t_item.b_value1.text = attribute[i];
                    i++;
                    t_item.b_value2.text = attribute[i];
                }

                // The level-up snapshot starts the final segment at 0 and ends at the exp inside
                // the new level; _exp_max is that level's span.
                m_pet_qianghua_data._exp_before = 0;
                m_pet_qianghua_data._exp_after = t_cur_exp;
                m_pet_qianghua_data._exp_max = t_need_exp;
                m_pet_qianghua_data._lv_before = p_pet.Level;
                m_pet_qianghua_data._lv_after = t_lv_after;

                m_pet_qianghua_data._attribute.Clear();
                m_pet_qianghua_data._attribute.AddRange(attribute);
            }

            // Reaching the max level replaces the exp text with a config message.
            if(t_lv_after == t_max_lv)
            {
                b_qh_value.text = CommonMsgConfig.instance.GetString(1285);
            }
        }

        /// <summary>
        /// Triples per attribute: name, current value and value after p_delta_lv levels. The growth
        /// is the template value times the level count, cut to an integer; example: growth 3.5 over
        /// 2 levels adds 7. Values at or below 0 are skipped.
        /// </summary>
        List<string> GetPetLvInfo_QiangHua(SoulPetInfo t_pet, int p_delta_lv)
        {
            List<string> t_return_data = new List<string>();

            if (t_pet == null)
            {
                return t_return_data;
            }


            GrowAttrTemplate t_grow_attr = GrowAttrTemplateConfig.instance.Get(t_pet.cfg.Grow_attr_template_id);
            for (int i = 0; i < t_pet.AttribList.Count; i++)
            {
                List<NetProtocal.c_attr> t_attr = t_pet.AttribList[i].GetAttribList(false);
                if(t_attr == null)
                {
                    return t_return_data;
                }
                for(int j=0; j<t_attr.Count; j++)
                {
                    if(t_attr[j].attr_value <= 0)
                    {
                        continue;
                    }

                    t_return_data.Add(BaseAttribInfo.typeNameDic[t_attr[j].attr_type]);
                    t_return_data.Add(GetAttrPercentage(t_attr[j].attr_type, t_attr[j].attr_value));
                    t_return_data.Add(GetAttrPercentage(t_attr[j].attr_type, 
                        t_attr[j].attr_value + (int)(GetGrowAttr(t_grow_attr, t_attr[j].attr_type) * p_delta_lv)));
                }
            }

            return t_return_data;
        }

        /// <summary>
        /// Growth per level for hp, att, def, speed and crit; other types do not grow.
        /// </summary>
        float GetGrowAttr(GrowAttrTemplate p_grow, e_attr_type attr)
        {
            switch (attr)
            {
                case e_attr_type.hp:
                    return p_grow.Hp;
                case e_attr_type.att:
                    return p_grow.Att;
                case e_attr_type.def:
                    return p_grow.Def;
                case e_attr_type.speed:
                    return p_grow.Speed;
                case e_attr_type.crit:
                    return p_grow.Crit;
                default:
                    return 0f;
            }
        }

        /// <summary>
        /// Draws the result screen from m_pet_qianghua_data: before and after levels, the animated
        /// bar starting at the old level, and the attribute rows read two or three strings at a
        /// time depending on whether the level changed.
        /// </summary>
        void SetPetLvInfoQiangHuaAfter()
        {
            SoulPetInfo t_pet = Proxy<PlayerProxy>.Instance.GetSoulPetInfo(m_choose_pet_id);
            if (t_pet == null)
            {
                return;
            }

            GlobalFunction.ChangeRawImage(b_qh_icon2, string.Format("lihui/{0}.png", t_pet.cfg.Image_2D), false, false);

            b_qh_lv_change.text = m_pet_qianghua_data._lv_before.ToString();
            b_qh_lv_change_after.text = m_pet_qianghua_data._lv_after.ToString();

            curAnimLv = m_pet_qianghua_data._lv_before;
            DOProgressBarAnimation();

            m_pet_qianghua_after_pool_group.DespawnAll();
            // 属性变化
            List<string> attribute = m_pet_qianghua_data._attribute;
            for (int i = 0; i < attribute.Count; i++)
            {
                qh_item t_item = (m_pet_qianghua_after_pool_group.Spawn(b_t_qh_item.transform, b_qh_success_Grid.transform)).GetComponent<qh_item>();
                t_item.transform.SetParent(b_qh_success_Grid.transform, false);

                t_item.b_attr.text = attribute[i];
                if(m_pet_qianghua_data._lv_before == m_pet_qianghua_data._lv_after)
                {
                    i++;
                    t_item.b_value1.text = attribute[i];
                    t_item.b_value2.text = attribute[i];
                }
                else
                {
                    i++;
                    t_item.b_value1.text = attribute[i];
                    i++;
                    t_item.b_value2.text = attribute[i];
                }
            }
        }

        /// <summary>
        /// Plays the result bar one level at a time. Each gained level fills the yellow bar to 1
        /// over 1.5 s / (levels left + 1), resets it and calls itself with curAnimLv one higher;
        /// the last segment tweens to _exp_after / _exp_max over 1.5 s. Example: levels 3 to 5 take
        /// 0.5 s, then 0.75 s, then 1.5 s.
        /// </summary>
        private void DOProgressBarAnimation()
        {
            int t_lv_after = m_pet_qianghua_data._lv_after;
            int t_max_exp = Singleton<SoulPetLvConfig>.instance.GetLevelExp(curAnimLv + 1);
            int t_min_exp = Singleton<SoulPetLvConfig>.instance.GetLevelExp(curAnimLv);

            int end_cur_exp;
            int end_need_exp;

            RectTransform progressBarRect = b_yellowBar.transform.parent.GetComponent<RectTransform>();
            Transform effect = progressBarRect.Find("e_ui_jingyantiao_yidong");
            effect.gameObject.SetActive(true);
            // The effect's x follows the fill as (fill − 0.5) × bar width, so fill 0 is half a
            // width left of the parent's origin and fill 1 half a width right of it.
            float progressBarWidth = progressBarRect.rect.width;

            if (curAnimLv < t_lv_after)
            {
                end_cur_exp = end_need_exp = t_max_exp - t_min_exp;
                b_blueBar.fillAmount = 1f;
                tweener = DOTween.To(() => b_yellowBar.fillAmount, (value) =>
                {
                    b_yellowBar.fillAmount = value;
                    Vector3 pos = effect.transform.localPosition;
                    pos.x = (value - 0.5f) * progressBarWidth;
                    effect.transform.localPosition = pos;
                },
                1f, 1.5f / (t_lv_after - curAnimLv + 1)).OnComplete(() =>
                {
                    b_yellowBar.fillAmount = 0f;
                    curAnimLv++;
                    DOProgressBarAnimation();
                });
            }
            else
            {
                end_cur_exp = m_pet_qianghua_data._exp_after;
                end_need_exp = t_max_exp - t_min_exp;

                // With no exp left in the final level, both bars are zeroed and the effect hidden
                // without a tween.
                if (m_pet_qianghua_data._exp_after == 0)
                {
                    b_blueBar.fillAmount = b_yellowBar.fillAmount = 0f;
                    effect.gameObject.SetActive(false);
                }
                else
                {
                    float t_progress = (float)(m_pet_qianghua_data._exp_after) / (float)m_pet_qianghua_data._exp_max;
                    b_blueBar.fillAmount = t_progress;
                    tweener = DOTween.To(() => b_yellowBar.fillAmount, (value) =>
                    {
                        b_yellowBar.fillAmount = value;
                        Vector3 pos = effect.transform.localPosition;
                        pos.x = (value - 0.5f) * progressBarWidth;
                        effect.transform.localPosition = pos;
                    },
                    t_progress, 1.5f).OnComplete(() =>
                    {
                        effect.gameObject.SetActive(false);
                    });
                }
            }
            b_valueTxt.text = end_cur_exp + "/" + end_need_exp;
        }

        /// <summary>
        /// Hero skin tab: clears the skin red points, shows the model of the skin chosen in the
        /// skin panel when that panel still belongs to the current actor, hides the info blocks,
        /// and opens the skin panel.
        /// </summary>
        void SetMajorSkin()
        {
            ChooseRight(3);

            RedPointRight(3);
            Proxy<RedPointProxy>.Instance.SubRedPoint(RedPointEnum.e_role_skin, 0);

            b_role_lihui.gameObject.SetActive(true);
            if (ui_role_skin_panel != null && ui_role_skin_panel.Cur_major_id == Proxy<PlayerProxy>.Instance.PlayerInfo.CurActorId )
            {
                SetLeftSprite(ui_role_skin_panel.Cur_choose_skin);
            }
            else
            {
                SetLeftSprite(0);
            }

            b_right_top_bg.gameObject.SetActive(false);
            b_petskillbg.gameObject.SetActive(false);
            b_lv_info.gameObject.SetActive(false);

            b_info_skill.gameObject.SetActive(false);

            b_detaol_info.gameObject.SetActive(false);

            b_skill.gameObject.SetActive(false);

            b_pet_info.gameObject.SetActive(false);
            b_pet_qiang_hua.gameObject.SetActive(false);

            b_pet_list.gameObject.SetActive(false);

            OpenMajor();
        }

        /// <summary>
        /// Reuses the skin panel when loaded; if the actor changed, its choice resets to the
        /// actor's current skin. Otherwise the panel is loaded asynchronously.
        /// </summary>
        void OpenMajor()
        {
            if (ui_role_skin_panel != null)
            {
                if(ui_role_skin_panel.Cur_major_id != Proxy<PlayerProxy>.Instance.PlayerInfo.CurActorId)
                {
                    ui_role_skin_panel.Cur_choose_skin = Proxy<PlayerProxy>.Instance.PlayerInfo.CurActorInfo.cur_skin_id;
                    ui_role_skin_panel.Cur_major_id = Proxy<PlayerProxy>.Instance.PlayerInfo.CurActorId;
                }

                ui_role_skin_panel.ResetPanelState();
                ui_role_skin_panel.gameObject.SetActive(true);
                return;
            }

            string path = ViewID.ui_role_skin.ToString();
            ResourceManager.Instance.LoadPrefabGO(path, path, LoadMajorSkinPanelFinish, LoadPanelError);
        }

        /// <summary>
        /// Binds the loaded skin panel, places it under this panel, runs DoStart, then sets the
        /// actor and skin before ResetPanelState so the reset draws this actor.
        /// </summary>
        private void LoadMajorSkinPanelFinish(string panelname, GameObject panel)
        {
            Component cm = ScriptTools.AutoBindScriptAndField(panel.gameObject, typeof(ui_role_skin), false);

            Debug.Log("########### ui_role_skin start");
            ui_role_skin_panel = cm.GetComponent<ui_role_skin>();
            if (ui_role_skin_panel == null)
            {
                Debug.LogError("ui_role_skin load error.");
                return;
            }

            ui_role_skin_panel.transform.SetParent(gameObject.transform, false);
            ui_role_skin_panel.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
            ui_role_skin_panel.transform.localScale = Vector3.one;

            ui_role_skin_panel.DoStart();
            ui_role_skin_panel.Cur_choose_skin = Proxy<PlayerProxy>.Instance.PlayerInfo.CurActorInfo.cur_skin_id;
            ui_role_skin_panel.Cur_major_id = Proxy<PlayerProxy>.Instance.PlayerInfo.CurActorId;
            ui_role_skin_panel.ResetPanelState();
            ui_role_skin_panel.gameObject.SetActive(true);
        }

        // 武将属性信息
        void SetPartnerPanelInfo()
        {
            // Partner info tab: hides the hero, item and sub-panel views, reloads the partner
            // model when its skin path changed, lights the equipment slots and fills the stats
            // through SetPartnerData.
            b_right_top_bg.gameObject.SetActive(true);

            b_role_lihui.gameObject.SetActive(false);

            b_fabao_list.gameObject.SetActive(false);

            b_lv_info.gameObject.SetActive(false);

            b_info_skill.gameObject.SetActive(false);

            b_detaol_info.gameObject.SetActive(false);

            b_skill.gameObject.SetActive(false);

            b_pet_info.gameObject.SetActive(false);
            b_pet_qiang_hua.gameObject.SetActive(false);
            b_partner_lihui.gameObject.SetActive(true);

            b_pet_list.gameObject.SetActive(false);

            if (ui_equipment_panel)
            {
                ui_equipment_panel.gameObject.SetActive(false);
            }
            if (ui_partner_awake_panel)
            {
                ui_partner_awake_panel.gameObject.SetActive(false);
            }
            PartnerInfo p_info = Proxy<PlayerProxy>.Instance.GetPartnerInfo(m_cur_partner_id);
            PartnerSkin pSkin = PartnerSkinConfig.instance.Get(p_info.SkinCfg.Skin_id);
            if (m_cur_lihui != pSkin.Image3d)
            {
                m_cur_lihui = pSkin.Image3d;
                DesotryPartnerLihui();
                Proxy<GameStoryProxy>.Instance.LoadGameObject(pSkin.Image3d, load_partner_call_back);
            }

            SetFaBao(p_info);

            GlobalFunction.ChangeRawImage(b_role_top, string.Format("bg/{0}.png", "ui_background_linshi"), delegate (RawImage a){
                a.gameObject.SetActive(true);
            });
            b_arrow.gameObject.SetActive(true);
            ChooseRight(0);

            GlobalFunction.ChangeSprite(b_title, "ui_hb_hb_name", "ui_atlas_zhutuji");
            SetPartnerData(p_info);
        }

        /// <summary>
        /// Fills the partner's lower block: bottom-left button only when e_train is active, lock
        /// sprite, stats, skills and detail rows.
        /// </summary>
        void SetPartnerData(PartnerInfo p_partner)
        {
            if (p_partner == null)
            {
                return;
            }
            SystemType transType = SystemType.e_train;
            b_bottom_left.gameObject.SetActive(Proxy<SystemActiveProxy>.Instance.IsSystemActive(transType));
            Proxy<SystemActiveProxy>.Instance.TryAddAnimaCom(b_change.gameObject, transType);

            GlobalFunction.ChangeSprite(b_change.image, "ui_js_peiyang_icon");

            PartnerSkin pSkin = PartnerSkinConfig.instance.Get(p_partner.SkinCfg.Skin_id);


            GlobalFunction.ChangeRawImage(b_partner_name, string.Format("rolename/{0}.png", p_partner.cfg.Name_icon), false, true);
            if(p_partner.isLock)
            {
                GlobalFunction.ChangeSprite(b_partner_lock, ui_partner.GetLockSprite());
            }
            else
            {
                GlobalFunction.ChangeSprite(b_partner_lock, ui_partner.GetUnLockSprite());
            }

            b_lv_info.gameObject.SetActive(true);
            SetPartnerInfoData(p_partner);

            b_info_skill.gameObject.SetActive(true);
            SetPartnerSkill(p_partner);

            b_detaol_info.gameObject.SetActive(true);
            SetPartnerDetailInfo(p_partner);
        }

        /// <summary>
        /// Async load result for the partner model: dropped when the container is gone or the path
        /// is no longer current, otherwise it replaces any model already shown.
        /// </summary>
        void load_partner_call_back(string p_name, GameObject p_obj)
        {
            if (b_partner_3d == null)
            {
                GameObject.DestroyImmediate(p_obj);
                return;
            }

            // Like the hero callback, a late load for a model that is no longer current is
            // discarded, and the current model replaces any partner model already shown.
            if (m_cur_lihui != p_name)
            {
                GameObject.DestroyImmediate(p_obj);
                return;
            }
            if (b_partner_3d.transform.childCount > 0)
            {
                GameObject.DestroyImmediate(b_partner_3d.transform.GetChild(0).gameObject);
            }

            b_partner_3d.gameObject.SetActive(true);
            ui_story.set_layer(p_obj, b_partner_3d.gameObject.layer);
            p_obj.transform.parent = b_partner_3d;
            p_obj.transform.localPosition = Vector3.zero;
            p_obj.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
            p_obj.transform.localScale = Vector3.one;
        }

        /// <summary>
        /// Only the first child is destroyed; load_partner_call_back keeps at most one partner
        /// model.
        /// </summary>
        void DesotryPartnerLihui()
        {
            if (b_partner_3d.transform.childCount > 0)
            {
                GameObject.DestroyImmediate(b_partner_3d.transform.GetChild(0).gameObject);
            }
        }

        /// <summary>
        /// The level cap comes from the partner's star. At or past the cap the text becomes a
        /// config message and the bar fills; otherwise exp inside the level runs from
        /// GetLevelExp(level) to GetLevelExp(level + 1).
        /// </summary>
        void SetPartnerInfoData(PartnerInfo p_partner)
        {
            int t_lv = p_partner.Level;
            int t_max_lv = PartnerStarLimitLvConfig.instance.Get(p_partner.star);
            b_lv.text = t_lv + "/" + t_max_lv;

            if (t_lv >= t_max_lv)
            {
                b_value.text = CommonMsgConfig.instance.GetString(150);
                b_bar.fillAmount = 1f;
            }
            else
            {
                int t_max_exp = PartnerLvConfig.instance.GetLevelExp(t_lv + 1);
                int t_min_exp = PartnerLvConfig.instance.GetLevelExp(t_lv);
                int t_cur_exp = p_partner.TotalExp - t_min_exp;
                int t_need_exp = t_max_exp - t_min_exp;

                b_value.text = t_cur_exp + "/" + t_need_exp;
                b_bar.fillAmount = (float)t_cur_exp / (float)t_need_exp;
            }

            b_bar_add.gameObject.SetActive(false);

            m_lv_info_pool_group.DespawnAll();
            List<string> attribute = GetPartnerLvInfo(p_partner);
            // Partner rows are triples from GetPartnerLvInfo.
            for (int i = 0; i < attribute.Count; i++)
            {
                role_item t_item = (m_lv_info_pool_group.Spawn(b_t_role_item.transform, b_info_Grid.transform)).GetComponent<role_item>();
                t_item.transform.SetParent(b_info_Grid.transform, false);
                t_item.transform.SetAsLastSibling();

                t_item.b_desc.text = attribute[i];
                i++;
                t_item.b_num.text = attribute[i];
                i++;
                t_item.b_addnum.text = attribute[i];
            }
        }

        /// <summary>
        /// Detail rows are pairs from GetPartnerDetail.
        /// </summary>
        void SetPartnerDetailInfo(PartnerInfo p_partner)
        {
            m_detail_pool_group.DespawnAll();
            List<string> attribute = GetPartnerDetail(p_partner);
            for (int i = 0; i < attribute.Count; i++)
            {
                detail_item t_item = (m_detail_pool_group.Spawn(b_t_detail_item.transform, b_detail_Grid.transform)).GetComponent<detail_item>();
                t_item.transform.SetParent(b_detail_Grid.transform, false);

                t_item.b_detail_desc.text = attribute[i];
                i++;
                t_item.b_num.text = attribute[i];
                t_item.b_addnum.text = string.Empty;
            }
        }

        /// <summary>
        /// Fills partner skills. Each slot carries the partner id, so a long press sends
        /// CSkillInfo, and the long press is only added once GuideProxy reports that guide group
        /// finished.
        /// </summary>
        void SetPartnerSkill(PartnerInfo p_partner)
        {
            b_skill_Grid.enabled = false;

            m_skill_pool_group.DespawnAll();
            List<int> t_list = p_partner.SkillList;
            for (int i = 0; i < t_list.Count; i++)
            {
                BattleSkill t_skill_cfg = BattleSkillConfig.instance.Get(t_list[i]);

                skill_item t_item = (m_skill_pool_group.Spawn(b_t_skill_item.transform, b_skill_Grid.transform)).GetComponent<skill_item>();
                t_item.transform.SetParent(b_skill_Grid.transform, false);
                t_item.transform.SetAsLastSibling();

                t_item.b_empty.gameObject.SetActive(false);
                t_item.b_yi_pei_kuang.gameObject.SetActive(false);
                t_item.b_yi_pei.gameObject.SetActive(false);

                GlobalFunction.ChangeRawImage(t_item.b_skill_icon, string.Format("skill/{0}.png", t_skill_cfg.Icon), delegate(RawImage a){a.gameObject.SetActive(true);});
                t_item.b_skill_lv.text = string.Format("{0}", t_skill_cfg.Skill_level_shoe);
                t_item.b_fire_num.text = t_skill_cfg.Energy.ToString();
                t_item.b_fire_num.transform.parent.gameObject.SetActive(t_skill_cfg.Energy != 0);
                t_item.b_skilllv.gameObject.SetActive(true);
                t_item.b_skill_lv.gameObject.SetActive(true);
                t_item.b_red.gameObject.SetActive(false);
                t_item.b_skill_name.gameObject.SetActive(false);
                t_item.b_can_change.gameObject.SetActive(false);
				
                t_item.skill_id = t_list[i];
                t_item.m_partner_id = p_partner.id;
				
				if (Proxy<GuideProxy>.Instance.IsGuideGroupFinish(5, 0)) 
					GlobalFunction.AddLongPress(t_item.b_item_t.gameObject, OnPressSkill);
            }
            b_skill_Grid.enabled = true;
        }

        /// <summary>
        /// Like GetLvInfo, but the bonus subtracted from each base stat is the partner's total
        /// equipment attribute, rounded up.
        /// </summary>
        List<string> GetPartnerLvInfo(PartnerInfo p_partner)
        {
            List<string> t_return_data = new List<string>();
            if(p_partner == null)
            {
                return t_return_data;
            }

            List<NetProtocal.c_attr> t_attr = p_partner.GetAttribList(false);
            if (t_attr == null)
            {
                return t_return_data;
            }


            string format = CommonMsgConfig.instance.GetString(213);
            string add = "+";

            BaseAttribInfo t_total = p_partner.GetEquipTotalAttrib();
            for (int i = 0; i < t_attr.Count; i++)
            {
                if (GetBaseType(t_attr[i].attr_type))
                {

                    int add_num = GetEquipAttr(t_total, t_attr[i].attr_type);
                    t_return_data.Add(BaseAttribInfo.typeNameDic[t_attr[i].attr_type]);
                    t_return_data.Add((t_attr[i].attr_value - add_num).ToString());
                    t_return_data.Add(add_num == 0 ? string.Empty : string.Format(format, add + add_num));
                }
            }

            return t_return_data;
        }

        /// <summary>
        /// Rounds the equipment value up; 12.3 becomes 13.
        /// </summary>
        int GetEquipAttr(BaseAttribInfo p_info, NetProtocal.e_attr_type attr)
        {
            double v = p_info.GetAttribByType(attr);
            int t_value = Mathf.CeilToInt((float)v);
            return t_value;
        }

        /// <summary>
        /// Pairs of name and formatted value for the partner's attributes that GetBaseType rejects.
        /// </summary>
        List<string> GetPartnerDetail(PartnerInfo t_info)
        {
            List<string> t_return_data = new List<string>();
            List<NetProtocal.c_attr> t_attr = t_info.GetAttribList(false);
            if (t_attr == null)
            {
                return t_return_data;
            }

            BaseAttribInfo t_total = t_info.GetEquipTotalAttrib();
            for (int i = 0; i < t_attr.Count; i++)
            {
                if (!GetBaseType(t_attr[i].attr_type))
                {
                    t_return_data.Add(BaseAttribInfo.typeNameDic[t_attr[i].attr_type]);
                    t_return_data.Add(GetAttrPercentage(t_attr[i].attr_type, t_attr[i].attr_value));
                }
            }

            return t_return_data;
        }

        /// <summary>
        /// 获取下一个武将
        /// </summary>
        /// <param name="p_modify">-1 或 1</param>
        /// <returns></returns>
        PartnerInfo GetRightPartner(int p_modify)
        {
            // Returns the partner p_modify steps from the current one in partnerList, or null past
            // either end or when the current id is not in the list. Example: [A, B, C] at C with
            // +1 gives null.
            List<PartnerInfo> t_list = Proxy<PlayerProxy>.Instance.PlayerInfo.partnerList;
            for (int i = 0; i < t_list.Count; i++)
            {
                if (t_list[i].id == m_cur_partner_id)
                {
                    int t_index = i + p_modify;
                    if (t_index < t_list.Count && t_index >= 0)
                    {
                        return t_list[t_index];
                    }
                    break;
                }
            }

            return null;
        }

        // 法宝
        void SetPartnerPanelFaBao()
        {
            // Partner equipment tab. With the equipment panel loaded, the model and bottom-left
            // group only show while its inner views are closed, and the panel is hidden so
            // OpenEquipment can refresh and show it. Without it, the model, background, name and
            // lock sprite are set directly.
            b_role_lihui.gameObject.SetActive(false);

            b_fabao_list.gameObject.SetActive(false);

            b_lv_info.gameObject.SetActive(false);

            b_info_skill.gameObject.SetActive(false);

            b_detaol_info.gameObject.SetActive(false);

            b_skill.gameObject.SetActive(false);

            b_pet_info.gameObject.SetActive(false);
            b_pet_qiang_hua.gameObject.SetActive(false);

            b_pet_list.gameObject.SetActive(false);

            if (ui_equipment_panel)
            {
                PartnerInfo pInfo = Proxy<PlayerProxy>.Instance.GetPartnerInfo(m_cur_partner_id);
                if (!ui_equipment_panel.LeftPanelActive && !ui_equipment_panel.UpgradePanelActive)
                {
                    PartnerSkin pSkin = PartnerSkinConfig.instance.Get(pInfo.SkinCfg.Skin_id);
                    if (m_cur_lihui != pSkin.Image3d)
                    {
                        m_cur_lihui = pSkin.Image3d;
                        DesotryPartnerLihui();
                        Proxy<GameStoryProxy>.Instance.LoadGameObject(pSkin.Image3d, load_partner_call_back);
                    }
                }
                b_partner_lihui.gameObject.SetActive(!ui_equipment_panel.LeftPanelActive && !ui_equipment_panel.UpgradePanelActive);
                Show_b_bottom_left(!ui_equipment_panel.LeftPanelActive && !ui_equipment_panel.UpgradePanelActive);
                ui_equipment_panel.gameObject.SetActive(false);
                b_right_top_bg.gameObject.SetActive(ui_equipment_panel.UpgradePanelActive);

                GlobalFunction.ChangeRawImage(b_partner_name, string.Format("rolename/{0}.png", pInfo.cfg.Name_icon), false, true);
            }
            else
            {
                PartnerInfo pInfo = Proxy<PlayerProxy>.Instance.GetPartnerInfo(m_cur_partner_id);
                PartnerSkin pSkin = PartnerSkinConfig.instance.Get(pInfo.SkinCfg.Skin_id);
                if (m_cur_lihui != pSkin.Image3d)
                {
                    m_cur_lihui = pSkin.Image3d;
                    DesotryPartnerLihui();
                    Proxy<GameStoryProxy>.Instance.LoadGameObject(pSkin.Image3d, load_partner_call_back);
                }
                if (!b_role_top.gameObject.activeSelf)
                {
                    GlobalFunction.ChangeRawImage(b_role_top, string.Format("bg/{0}.png", "ui_background_linshi"), delegate (RawImage a) {
                    a.gameObject.SetActive(true);
                });
                }
                GlobalFunction.ChangeSprite(b_change.image, "ui_js_peiyang_icon");
                GlobalFunction.ChangeRawImage(b_partner_name, string.Format("rolename/{0}.png", pInfo.cfg.Name_icon), false, true);
                if (pInfo.isLock)
                {
                    GlobalFunction.ChangeSprite(b_partner_lock, ui_partner.GetLockSprite());
                }
                else
                {
                    GlobalFunction.ChangeSprite(b_partner_lock, ui_partner.GetUnLockSprite());
                }

                b_right_top_bg.gameObject.SetActive(false);
            }
            if (ui_partner_awake_panel)
            {
                ui_partner_awake_panel.gameObject.SetActive(false);
            }
            b_arrow.gameObject.SetActive(true);
            ChooseRight(1);
            SetFaBao(Proxy<PlayerProxy>.Instance.GetPartnerInfo(m_cur_partner_id));

            GlobalFunction.ChangeSprite(b_title, "ui_js_name_fabao", "ui_atlas_juese");

            OpenEquipment();
        }

        /// <summary>
        /// Lets the equipment panel show or hide the partner model area.
        /// </summary>
        public void Show_b_partner_lihui(bool isShow)
        {
            b_partner_lihui.gameObject.SetActive(isShow);
        }

        /// <summary>
        /// Lets the equipment panel show or hide the bottom-left group.
        /// </summary>
        public void Show_b_bottom_left(bool isShow)
        {
            b_bottom_left.gameObject.SetActive(isShow);
        }

        /// <summary>
        /// Clears the dot on the equipment tab at position 1.
        /// </summary>
        public void EquipRedPoint()
        {
            RedPointRight(1);
        }

        /// <summary>
        /// Refreshes and shows the loaded equipment panel, or loads it asynchronously on first use.
        /// </summary>
        void OpenEquipment()
        {
            if (ui_equipment_panel != null)
            {
                ui_equipment_panel.OnRefreshPanel(null);
                ui_equipment_panel.gameObject.SetActive(true);
                return;
            }

           string bundleName = ViewID.ui_part_equipment.ToString();
            ResourceManager.Instance.LoadPrefabGO(bundleName, bundleName, LoadPanelFinish, LoadPanelError);
        }

        private void LoadPanelFinish(string panelname, GameObject panel)
        {
            // The equipment panel gets this panel as its parent; SetParent with false keeps the
            // local position just set, under the child named rightbg.
            ui_equipment_panel = panel.gameObject.AddComponent<ui_part_equipment>();
            ui_equipment_panel.parentPanel = this;
            ui_equipment_panel.transform.localPosition = new Vector3(-510f,4f,0f);
            ui_equipment_panel.transform.SetParent(transform.Find("rightbg"), false);

            GuideUICreateBind guideCreateUI = ui_equipment_panel.gameObject.GetComponent<GuideUICreateBind>();
            // Adds the guide binding component only when the prefab has none.
            if (guideCreateUI == null)
                ui_equipment_panel.gameObject.AddComponent<GuideUICreateBind>();
        }

        private void LoadPanelError(string panelname)
        {
            DebugLog.LogError("load panel error:" + panelname);
        }

        // 武将觉醒信息
        void SetPartnerPanelWake()
        {
            // Partner awake tab: shows the skin chosen in the awake panel, or the partner's
            // current skin when that is 0, lights the equipment slots, opens the awake panel, then
            // subtracts every red skin point for this partner and clears the tab dot.
            b_right_top_bg.gameObject.SetActive(true);

            b_role_lihui.gameObject.SetActive(false);

            b_fabao_list.gameObject.SetActive(false);

            b_lv_info.gameObject.SetActive(false);

            b_info_skill.gameObject.SetActive(false);

            b_detaol_info.gameObject.SetActive(false);

            b_skill.gameObject.SetActive(false);

            b_pet_info.gameObject.SetActive(false);
            b_pet_qiang_hua.gameObject.SetActive(false);

            b_partner_lihui.gameObject.SetActive(true);
            b_pet_list.gameObject.SetActive(false);

            SystemType transType = SystemType.e_train;
            b_bottom_left.gameObject.SetActive(Proxy<SystemActiveProxy>.Instance.IsSystemActive(transType));

            if (ui_equipment_panel!=null)
            {
                ui_equipment_panel.gameObject.SetActive(false);
            }
            PartnerInfo pInfo = Proxy<PlayerProxy>.Instance.GetPartnerInfo(m_cur_partner_id);
            int t_show_skin = 0;
            if (ui_partner_awake_panel != null)
            {
                t_show_skin = ui_partner_awake_panel.Cur_choose_skin;
                ui_partner_awake_panel.ResetPanelState(m_cur_partner_id);
                ui_partner_awake_panel.gameObject.SetActive(true);
            }
            if (t_show_skin == 0)
            {
                t_show_skin = pInfo._curSkin;
            }
            PartnerSkin pSkin = PartnerSkinConfig.instance.Get(t_show_skin);
            if (m_cur_lihui != pSkin.Image3d)
            {
                m_cur_lihui = pSkin.Image3d;
                DesotryPartnerLihui();
                Proxy<GameStoryProxy>.Instance.LoadGameObject(pSkin.Image3d, load_partner_call_back);
            }

            SetFaBao(pInfo);
            GlobalFunction.ChangeRawImage(b_partner_name, string.Format("rolename/{0}.png", pInfo.cfg.Name_icon), false, true);

            b_arrow.gameObject.SetActive(true);
            ChooseRight(2);

            GlobalFunction.ChangeSprite(b_title, "ui_huobanjuexing_jiemian_juexing", "ui_atlas_huobanjuexing");

            OpenAwake();

            bool isrefreshSkinRed = false;
            List<PartnerSkin> pSkinList = PartnerSkinConfig.instance.GetPartnerSkinList(pInfo.cfg.Partner_id);
            for (int i = 0; i < pSkinList.Count;i++ )
            {
                isrefreshSkinRed = Proxy<RedPointProxy>.Instance.IsRed(RedPointEnum.e_partner_skin, pSkinList[i].Skin_id);
                if(isrefreshSkinRed)
                {
                    Proxy<RedPointProxy>.Instance.SubRedPoint(RedPointEnum.e_partner_skin, pSkinList[i].Skin_id);
                }
            }

            RedPointRight(2);
        }

        /// <summary>
        /// Loads the awake panel only once; an existing panel is already refreshed by
        /// SetPartnerPanelWake.
        /// </summary>
        void OpenAwake()
        {
            if (ui_partner_awake_panel != null)
            {
                return;
            }

            string bundleName = ViewID.ui_partner_awake.ToString();
            ResourceManager.Instance.LoadPrefabGO(bundleName, bundleName, LoadAwakePanelFinish, LoadPanelError);
        }

        /// <summary>
        /// Binds the loaded awake panel, places it under this panel, runs DoStart, then sets the
        /// partner's current skin before ResetPanelState.
        /// </summary>
        private void LoadAwakePanelFinish(string panelname, GameObject panel)
        {
            Component cm = ScriptTools.AutoBindScriptAndField(panel.gameObject, typeof(ui_partner_awake), false);

            Debug.Log("########### ui_partner_awake start");
            ui_partner_awake_panel = cm.GetComponent<ui_partner_awake>();
            if (ui_partner_awake_panel == null)
            {
                Debug.LogError("ui_partner_awake load error.");
                return;
            }

            ui_partner_awake_panel.transform.SetParent(gameObject.transform, false);
            ui_partner_awake_panel.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
            ui_partner_awake_panel.transform.localScale = Vector3.one;

            ui_partner_awake_panel.DoStart();
            PartnerInfo t_info = Proxy<PlayerProxy>.Instance.GetPartnerInfo(m_cur_partner_id);
            ui_partner_awake_panel.Cur_choose_skin = t_info._curSkin;
            ui_partner_awake_panel.ResetPanelState(m_cur_partner_id);
            ui_partner_awake_panel.gameObject.SetActive(true);
        }
}
