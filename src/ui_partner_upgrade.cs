/*
 * Lets the player raise one partner's level or star by using other partners as material.
 * OnRefreshPanel receives a CPartnerUpgrade that names the partner and the starting tab. It builds
 * the object pools, the tab buttons and the 3D model, then ShowChooseItem draws the level or the
 * star tab. Each click on the left list toggles an id in m_list_choose_partner and redraws the
 * list, the material slots and the preview for the current tab. The confirm buttons send
 * c2s_partner_up_lv or c2s_partner_up_star, and the reply notification opens a result popup filled
 * from a snapshot taken while the preview was drawn. The popup close handlers then show changed
 * skills one pair at a time and may switch to the star tab.
 */
using System;
using System.Collections.Generic;
using Assets.Game.Proxy.Player;
using DG.Tweening;
using TDStruct;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Rendering;
using UnityEngine.UI;
using TMPro;
using NetProtocal;
using PoolManager;

/// <summary>
/// The b_ fields are widget references that this class reads but never assigns. The nested
/// MonoBehaviour classes describe the cells and templates those widgets hold.
/// </summary>
internal class ui_partner_upgrade : BaseUIPanel
{
    private YYRawImage b_bg1;
    private Transform b_pet_list;

    private YYUIWarpContent b_partner_sv;
    private GridLayoutGroup b_partner_Grid;
    private TextMeshProUGUI b_partner_num;
    private Button b_partner_sort;
    private Image b_sotr_type;

    private GridLayoutGroup b_right_Grid;
    private Transform b_lihui;
    private YYRawImage b_role;
    private Transform b_role_3d;

    private Transform b_lvup;
    private GridLayoutGroup b_lvup_mat_Grid;
    private TextMeshProUGUI b_lv;
    private Transform b_lvup_gou_yu;

    private Image b_blueBar;
    private Image b_yellowBar;
    private TextMeshProUGUI b_valueTxt;

    private TextMeshProUGUI b_lvup_cost;
    private Button b_lvup_sure;

    private Transform b_level_to_level;
    private TextMeshProUGUI b_lv1;
    private Image b_arrow;
    private TextMeshProUGUI b_lv2;
    private TextMeshProUGUI b_level_top_tip;

    private Transform b_lvup_tips;
    private Button b_lvup_click_bg;
    private Transform b_shuju;
    private Transform b_lvup_info;
    private YYRawImage b_lvup_icon;
    private Image b_lvup_bg;
    private Transform b_lv_tips_gouyu;
    private Text b_lvup_lv;
    private Image b_lvup_max;
    private Image b_lvup_wake;
    private Text b_lvup_change;
    private Text b_lvup_change_after;
    private Image b_lvup_blueBar;
    private Image b_lvup_yellowBar;
    private Text b_lvup_valueTxt;
    private GridLayoutGroup b_lvup_Grid;
    private Button b_lvup_sure2;

    private Transform b_skill_change;
    private Button b_skillup_bg;
    private YYRawImage b_skill_icon_before;
    private Text b_skill_lv_before;
    private YYRawImage b_skill_icon_after;
    private Text b_skill_lv_after;
    private Button b_skillup_sure;

    private Transform b_star;
    private Transform b_star_gou_yu;
    private TextMeshProUGUI b_star_max;
    private TextMeshProUGUI b_star_lv;
    private Image b_box1;
    private Image b_box2;
    private Image b_box3;
    private Image b_box4;
    private Image b_box5;
    private TextMeshProUGUI b_star_cost;
    private Button b_star_sure;

    private Transform b_star_tips;
    private Button b_star_bg;
    private Transform b_star_before;
    private Image b_before_bg;
    private YYRawImage b_before_icon;
    private Transform b_before_gou_yu;
    private Text b_before_lv;
    private Image b_before_lv_max;
    private Image b_star_wake_before;
    private Transform b_star_after;
    private YYRawImage b_after_icon;
    private Image b_after_bg;
    private Transform b_after_gouyu;
    private Text b_after_lv;
    private Image b_after_lv_max;
    private Image b_star_wake_after;
    private GridLayoutGroup b_star_Grid;
    private Button b_star_sure2;

    private Button b_back;

    private partner_item b_t_partner_item;
    private right_item b_t_right_item;
    private lvup_item b_t_lvup_item;
    private xingxing b_t_xingxing;
    private mat_item b_t_mat_item;

    /// <summary>
    /// Id of the partner being upgraded. Every preview lookup uses this id, and SetLeftList leaves
    /// this partner out so it cannot be picked as its own material.
    /// </summary>
    private long m_base_partner_id;

    /// <summary>
    /// The tab on screen now. OnClickMenuItem, GotoStar and the close handlers change it, and it
    /// decides which grid and preview a material click redraws.
    /// </summary>
    private RolePanelChildType m_now_child_type = RolePanelChildType.E_LvUp;
    /// <summary>
    /// The tab the panel was opened with. GotoStar reads it so that a panel opened on the star tab
    /// does not jump back to star after the user chooses the level tab.
    /// </summary>
    private RolePanelChildType m_open_type = RolePanelChildType.E_LvUp;
    /// <summary>
    /// The star count at which SetStarPartnerInfo hides the star confirm button and cost and
    /// GotoStar stops switching tabs.
    /// </summary>
    private int m_star_max = 6;
    /// <summary>
    /// Ids picked as material, in click order. It is cleared on a tab change, on an upgrade reply
    /// and on OnReconnect, because those ids may no longer exist or may not qualify for the new
    /// tab.
    /// </summary>
    private List<long> m_list_choose_partner;

    /// <summary>
    /// Snapshot of the level preview that CachePartnerInfo takes. SetLvUpInfo shows it in the
    /// result popup once the server reply arrives, and OnClickLvUpSureClose compares its skill list
    /// with the new one.
    /// </summary>
    private CPartnerCacheData m_partner_lvup_cache;
    /// <summary>
    /// Snapshot of the star preview that CacheStarInfo takes. SetStarTips and OnClickStarSureClose
    /// read it after the star-up reply.
    /// </summary>
    private CPartnerStar m_partner_starup_cache;

    /// <summary>
    /// Cap on how many partners can be picked. ShowChooseItem sets it to 8 on the level tab, to
    /// Partner_num from the star config on the star tab, or to 0 when that config is missing.
    /// </summary>
    private int m_can_choose_num;

    /// <summary>
    /// The latest tween the panel started. The blue bar, the popup bar and the star pop all reuse
    /// it. It is killed before a new bar tween starts and again in OnDestroy.
    /// </summary>
    private Tween tweener;
    /// <summary>
    /// Passed to TimerManager.RemoveTimer in OnDestroy when it is nonzero.
    /// </summary>
    private int xingingTimer;

    /// <summary>
    /// Cell of the left partner list. partner_id links the cell to its PartnerInfo, and
    /// OnClickPartnerItem reads it from the parent of the clicked button.
    /// </summary>
    public class partner_item : MonoBehaviour
    {
        public Image b_hb_bg;
        public YYRawImage b_hb_icon;
        public Image b_hb_biankuang;
        public Transform b_gou_yu;
        public Button b_click;
        public Image b_wake;
        public Image b_fight;
        public Image b_hb_choose;
        public Text b_hb_lv;
        public Image b_lv_max;
        public long partner_id;
    }

    /// <summary>
    /// Slot in a material grid. m_partner_id tells OnClickMatItem which pick to remove. Empty and
    /// locked slots use the same template with parts hidden.
    /// </summary>
    public class mat_item : MonoBehaviour
    {
        public YYRawImage b_icon;
        public Image b_quality_bg;
        public Transform b_gou_yu;
        public TextMeshProUGUI b_hb_lv;
        public Image b_lv_max;
        public Image b_icon_none;
        public Image b_lock;
        public Image b_wake;
        public Button b_pos;
        public long m_partner_id;
    }

    /// <summary>
    /// Tab button made by SetRightGrid. m_normal and m_choose hold the two sprite names that
    /// ChooseRight swaps between.
    /// </summary>
    public class right_item : MonoBehaviour
    {
        public Button b_shengji;
        public RolePanelChildType m_type;
        public string m_normal;
        public string m_choose;
    }

    /// <summary>
    /// One attribute row in a result popup: the attribute name, the value before and the value
    /// after.
    /// </summary>
    public class lvup_item : MonoBehaviour
    {
        public TextMeshProUGUI b_attr;
        public TextMeshProUGUI b_value1;
        public TextMeshProUGUI b_value2;
    }

    /// <summary>
    /// Marker type for the star particle template. Its renderers are sorted in OnRefreshPanel, and
    /// SetStarTips and OnClickStarSureClose move it between parents.
    /// </summary>
    public class xingxing : MonoBehaviour
    {
    }

    /// <summary>
    /// Flat list of skill id pairs (old, new), read two at a time. Example: skills before [10, 20,
    /// 30] and after [10, 21, 31] give [20, 21, 30, 31]. The first popup shows 20 to 21 and the
    /// next one 30 to 31.
    /// </summary>
    private List<int> m_change_skills;


    /// <summary>
    /// Level preview snapshot. The lv and exp fields copy label text. _attribute holds triples of
    /// name, current value and projected value, and SetLvUpInfo reads it three entries per row.
    /// </summary>
    private class CPartnerCacheData
    {
        public string _lv_before;
        public string _lv_after;
        public string _exp_desc;
        public float _exp_bar;
        public List<string> _attribute;
        public List<int> _skill_before;

        public CPartnerCacheData()
        {
            _attribute = new List<string>();
            _skill_before = new List<int>();
        }
    }

    /// <summary>
    /// Star preview snapshot. _star_after is always _star_before + 1. _attribute uses the same
    /// triple layout as the level snapshot.
    /// </summary>
    private class CPartnerStar
    {
        public bool isWake;
        public int _lv;
        public int _quality;
        public string _icon;
        public int _star_after;
        public int _star_before;
        public List<string> _attribute;
        public List<int> _skill_before;

        public CPartnerStar()
        {
            _attribute = new List<string>();
            _skill_before = new List<int>();
        }
    }

    /// <summary>
    /// Argument that OnRefreshPanel expects. _type picks the starting tab and _id picks the partner
    /// to upgrade.
    /// </summary>
    public class CPartnerUpgrade
    {
        public RolePanelChildType _type;
        public long _id;
    }

    /// <summary>
    /// Names the panel after its runtime type, places it on the panel stack and uses the general
    /// shared background.
    /// </summary>
    public override void SetPanlAttribite()
    {
        PanelName = GetType().ToString();
        IsInStack = true;
        CommonBgType = EModuleCommonBgType.eCommonBg_General;
    }

    public override void OnLoadFinish(int layerorder)
    {
        base.OnLoadFinish(layerorder);

    }

    #region functions inherited

    /// <summary>
    /// Maps the level-up and star-up replies to their popup handlers, and a full data update to
    /// OnReconnect so the panel can redraw from fresh data.
    /// </summary>
    public override void RegNotifacationAndHandler()
    {
        RegNotifacationAndHandler(ENotificationIDs.patrner_lv_up, OnPartnerLvUp);
        RegNotifacationAndHandler(ENotificationIDs.patrner_star_up, OnPartnerStarUp);
        RegNotifacationAndHandler(ENotificationIDs.ALL_INFO_UPDATE, OnReconnect);
    }

    /// <summary>
    /// Each result popup gets two close paths, its background and its button, and both run the same
    /// handler.
    /// </summary>
    public override void AddComponentEvents()
    {
        Utility.AddButtonEvent(b_back, OnClickBack);
        Utility.AddButtonEvent(b_partner_sort, OnClickPartnerSort);
        Utility.AddButtonEvent(b_lvup_sure, OnClickLvUpSure);
        Utility.AddButtonEvent(b_lvup_click_bg, OnClickLvUpSureClose);
        Utility.AddButtonEvent(b_lvup_sure2, OnClickLvUpSureClose);
        Utility.AddButtonEvent(b_star_sure, OnClickStarSure);
        Utility.AddButtonEvent(b_star_bg, OnClickStarSureClose);
        Utility.AddButtonEvent(b_star_sure2, OnClickStarSureClose);
        Utility.AddButtonEvent(b_skillup_bg, OnClickSkillUpClose);
        Utility.AddButtonEvent(b_skillup_sure, OnClickSkillUpClose);
    }

    /// <summary>
    /// Entry point with the panel's data. The order of calls matters. PoolLogic must run before
    /// SetPanelData, because ShowLvUp spawns material slots from the pools. SetRightGrid must run
    /// before it too, because ChooseRight walks the tab buttons it creates. The lists and cache are
    /// created first so the preview can write into them.
    /// </summary>
    public override void OnRefreshPanel(object obj)
    {
        Singleton<ViewControl>.instance.PanelDepth += 3;

        CPartnerUpgrade cur_info = obj as CPartnerUpgrade;
        m_base_partner_id = cur_info._id;
        m_now_child_type = cur_info._type;
        m_open_type = cur_info._type;

        // Draws the star particles and the exp bar effects one step above the panel canvas.
        // ShowLvUp and ShowStar later place the model at +2 and the tab canvases at +3.
        int order_index = GetComponent<Canvas>().sortingOrder + 1;

        ((Renderer) b_t_xingxing.GetComponent<ParticleSystemRenderer>()).sortingOrder = order_index;
        ((Renderer) b_t_xingxing.transform.GetChild(0).GetComponent<ParticleSystemRenderer>()).sortingOrder = order_index;
        RectTransform star = b_lvup_yellowBar.transform.parent.GetComponent<RectTransform>();
        star.Find("e_ui_jingyantiao_yidong").GetComponent<SortingGroup>().sortingOrder = order_index;
        star.Find("e_ui_jingyantiao").GetComponent<SortingGroup>().sortingOrder = order_index;

        m_list_choose_partner = new List<long>();
        m_change_skills = new List<int>();

        m_partner_lvup_cache = new CPartnerCacheData();
        PoolLogic();
        LoadBg();
        SetRightGrid();
        SetPanelData();

        // Hands the entry animation to GuideProxy so a running guide can wait until it finishes.
        Animation anim = GetComponent<Animation>();
        Proxy<GuideProxy>.Instance.WaitAnimationFinish(anim, "ui_partner_upgrade_in");
    }

    /// <summary>
    /// After a full data update the picked ids may be stale, so they are dropped. Then the level
    /// popup contents, the list and both material grids are rebuilt from the proxy data.
    /// </summary>
    private void OnReconnect(INotification notification)
    {
        m_list_choose_partner.Clear();
        SetLvUpInfo();
        SetLeftList();
        SetLvUpMatGrid();
        SetStarMatGrid();
    }

    /// <summary>
    /// Tears down the two pool groups, stops any running tween without jumping it to its end value,
    /// and removes the timer when one was recorded.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
        PoolDestoryLogic();
        if (tweener != null)
        {
            tweener.Kill(false);
        }
        if (xingingTimer != 0)
        {
            Singleton<TimerManager>.instance.RemoveTimer(xingingTimer);
        }
    }

    /// <summary>
    /// Shows the level result popup. SetLvUpInfo fills it from m_partner_lvup_cache, which still
    /// holds the before and after values from the last preview. The consumed materials are unpicked
    /// and the list is redrawn without them. The main preview stays as it is until the popup
    /// closes.
    /// </summary>
    private void OnPartnerLvUp(INotification notification)
    {
        b_lvup_tips.gameObject.SetActive(true);
        Animation tipsAnim = b_lvup_tips.GetComponent<Animation>();
        if(tipsAnim != null)
            Proxy<GuideProxy>.Instance.WaitAnimationFinish(tipsAnim, "ui_b_dengjitisheng");
        m_list_choose_partner.Clear();
        SetLvUpInfo();
        SetLeftList();
        SetLvUpMatGrid();

        GlobalFunction.SendNotification(ENotificationIDs.patrner_update);
    }

    /// <summary>
    /// Same flow for a star-up. SetStarTips reads m_partner_starup_cache, which holds the star
    /// count from before the upgrade, so the popup can show the old and new star side by side.
    /// </summary>
    private void OnPartnerStarUp(INotification notification)
    {
        m_list_choose_partner.Clear();

        SetLeftList();
        SetStarMatGrid();
        b_star_tips.gameObject.SetActive(true);

        SetStarTips();

        GlobalFunction.SendNotification(ENotificationIDs.patrner_update);
    }

    #endregion

    #region event handle

    private void OnClickBack()
    {
        Singleton<ViewControl>.instance.DoBack();
    }

    /// <summary>
    /// Toggles the clicked partner as material. A new pick is refused with message 128 once the
    /// count reaches m_can_choose_num. Example: on the level tab the cap is 8, so a ninth pick is
    /// refused. Unpicking is always allowed.
    /// </summary>
    private void OnClickPartnerItem(Button p_bt)
    {
        if (p_bt == null)
        {
            return;
        }

        partner_item t_partner_item =
            p_bt.transform.parent.GetComponent<partner_item>();
        if (t_partner_item == null)
        {
            return;
        }

        if (IsChooseItem(t_partner_item.partner_id))
        {
            m_list_choose_partner.Remove(t_partner_item.partner_id);
        }
        else
        {
            if (m_list_choose_partner.Count >= m_can_choose_num)
            {
                // too many mats
                GlobalFunction.ShowTipsWords(CommonMsgConfig.instance.GetString(128));
                return;
            }
            m_list_choose_partner.Add(t_partner_item.partner_id);
        }

        // After the pick list changes, only the current tab's grid and preview are redrawn.
        // SetLvUpPartnerInfo also recomputes the cost and refreshes the snapshot.
        SetLeftList();

        if (m_now_child_type == RolePanelChildType.E_LvUp)
        {
            SetLvUpMatGrid();
            SetLvUpPartnerInfo();
        }
        else if (m_now_child_type == RolePanelChildType.E_Star)
        {
            SetStarMatGrid();
            SetStarPartnerInfo();
        }
    }

    /// <summary>
    /// The rotation of the sort icon stores the sort direction. Below 90 degrees it sorts ascending
    /// and turns the icon to 180. Above 90 it sorts descending and turns it back to 0. SetLeftList
    /// reads the same rotation to sort its own copy.
    /// </summary>
    private void OnClickPartnerSort()
    {
        if (b_sotr_type.transform.localEulerAngles.z < 90.0f)
        {
            SortPartnerListLvUp();
            b_sotr_type.transform.localEulerAngles = new Vector3(0, 0, 180);
        }
        else if (b_sotr_type.transform.localEulerAngles.z > 90.0f)
        {
            SortPartnerListLvDown();
            b_sotr_type.transform.localEulerAngles = Vector3.zero;
        }

        // Clearing is_init makes SetLeftList rebuild the scroll content instead of only refreshing
        // the visible cells, so the cells pick up the new order.
        YYUIWarpContent t_warp = b_partner_sv.GetComponent<YYUIWarpContent>();
        t_warp.is_init = false;
        SetLeftList();
    }

    /// <summary>
    /// Switches tabs. Clicking the current tab does nothing. A real switch goes through
    /// ShowChooseItem, which clears the picks.
    /// </summary>
    private void OnClickMenuItem(Button p_bt)
    {
        if (p_bt == null)
        {
            return;
        }

        right_item t_item = p_bt.transform.parent.GetComponent<right_item>();
        if (t_item == null)
        {
            return;
        }

        if (m_now_child_type == t_item.m_type)
        {
            return;
        }
        m_now_child_type = t_item.m_type;

        ShowChooseItem();
    }

    #endregion

    #region lvup

    /// <summary>
    /// Needs at least one pick (message 129) and enough lingshi. lingshi_not_enough comes from the
    /// last SetCost run during the preview. The result arrives as the patrner_lv_up notification.
    /// </summary>
    private void OnClickLvUpSure()
    {
        if (m_list_choose_partner.Count == 0)
        {
            GlobalFunction.ShowTipsWords(CommonMsgConfig.instance.GetString(129));
            return;
        }
        if (lingshi_not_enough)
        {
            GlobalFunction.ShowTipsWords(CommonMsgConfig.instance.GetString(130));
            return;
        }

        Proxy<PlayerProxy>.Instance.c2s_partner_up_lv(m_base_partner_id, m_list_choose_partner);
    }

    /// <summary>
    /// Closes the level popup. The blue preview bar is set back to the real progress on the yellow
    /// bar. The saved skill list is then compared index by index with the partner's current skills.
    /// If the two lists differ in length, message 131 is shown and the flow stops here.
    /// </summary>
    private void OnClickLvUpSureClose()
    {
        b_lvup_tips.gameObject.SetActive(false);
        b_blueBar.fillAmount = b_yellowBar.fillAmount;
        Assets.Game.Proxy.Player.PartnerInfo t_partner = Proxy<PlayerProxy>.Instance.GetPartnerInfo(
            m_base_partner_id);
        if (t_partner == null)
        {
            return;
        }

        m_change_skills.Clear();

        if (t_partner.SkillList.Count != m_partner_lvup_cache._skill_before.Count)
        {
            string str = CommonMsgConfig.instance.GetString(131);
            Debug.LogError(str);
            GlobalFunction.ShowTipsWords(str);
            return;
        }
        else
        {
            for (int i = 0; i < t_partner.SkillList.Count; ++i)
            {
                if (m_partner_lvup_cache._skill_before[i] == t_partner.SkillList[i])
                {
                    continue;
                }
                m_change_skills.Add(m_partner_lvup_cache._skill_before[i]);
                m_change_skills.Add(t_partner.SkillList[i]);
            }
        }

        // When skills changed, the first pair is shown and removed, and OnClickSkillUpClose
        // continues with the rest. Otherwise the preview is redrawn and GotoStar checks whether to
        // switch tabs.
        if (m_change_skills.Count > 1)
        {
            ShowSkillChange(m_change_skills[0], m_change_skills[1]);
            // Remove by value removes the first match, which is the element at index 0, so these
            // two calls drop exactly the pair just shown.
            m_change_skills.Remove(m_change_skills[0]);
            m_change_skills.Remove(m_change_skills[0]);
        }
        else
        {
            SetLvUpPartnerInfo();
            GotoStar();
        }
    }

    /// <summary>
    /// Moves to the star tab once the partner has reached the level cap for its star. Example: if
    /// star 2 has a cap of 40 and the partner is now level 40, the star tab opens. Nothing happens
    /// at the maximum star count, or when the panel opened on star and the user then chose the
    /// level tab.
    /// </summary>
    private void GotoStar()
    {
        if (m_open_type == RolePanelChildType.E_Star && m_now_child_type == RolePanelChildType.E_LvUp)
        {
            return;
        }

        Assets.Game.Proxy.Player.PartnerInfo t_partner = Proxy<PlayerProxy>.Instance.GetPartnerInfo(
            m_base_partner_id);
        if (t_partner.star == m_star_max)
        {
            return;
        }
        int t_limit_lv = PartnerStarLimitLvConfig.instance.Get(t_partner.star);
        if (t_partner.Level >= t_limit_lv)
        {
            m_now_child_type = RolePanelChildType.E_Star;
            SetPanelData();
            // Runs after SetPanelData because the blue bar belongs to the level tab and would
            // otherwise keep its preview fill.
            b_blueBar.fillAmount = 0;
        }
    }

    #endregion

    #region star
    /// <summary>
    /// Checks in order that a partner is picked (message 1245), that there is enough lingshi
    /// (message 132) and that the target has reached its level cap for the current star (message
    /// 1246). Then it sends the star-up request.
    /// </summary>
    private void OnClickStarSure()
    {
        if (m_list_choose_partner.Count == 0)
        {
            GlobalFunction.ShowTipsWords(CommonMsgConfig.instance.GetString(1245));
            return;
        }
        if (lingshi_not_enough)
        {
            GlobalFunction.ShowTipsWords(CommonMsgConfig.instance.GetString(132));
            return;
        }

        Assets.Game.Proxy.Player.PartnerInfo t_partner = Proxy<PlayerProxy>.Instance.GetPartnerInfo(m_base_partner_id);
        if (t_partner != null)
        {
            int t_limit_lv = PartnerStarLimitLvConfig.instance.Get(t_partner.star);
            if (t_partner.Level < t_limit_lv)
            {
                GlobalFunction.ShowTipsWords(CommonMsgConfig.instance.GetString(1246));
                return;
            }
        }

        Proxy<PlayerProxy>.Instance.c2s_partner_up_star(m_base_partner_id, m_list_choose_partner);
    }

    /// <summary>
    /// Closes the star popup and moves the star particle back under the template node, out of the
    /// star slot it was attached to, so the next SetStarTips can attach it again. The skill
    /// comparison then works like the level close, with message 133 on a length mismatch.
    /// </summary>
    private void OnClickStarSureClose()
    {
        b_star_tips.gameObject.SetActive(false);
        b_t_xingxing.transform.SetParent(this.transform.Find("template"));

        Assets.Game.Proxy.Player.PartnerInfo t_partner = Proxy<PlayerProxy>.Instance.GetPartnerInfo(
            m_base_partner_id);
        if (t_partner == null)
        {
            return;
        }

        m_change_skills.Clear();

        if (t_partner.SkillList.Count != m_partner_starup_cache._skill_before.Count)
        {
            string str = CommonMsgConfig.instance.GetString(133);
            Debug.LogError(str);
            GlobalFunction.ShowTipsWords(str);
            return;
        }
        else
        {
            for (int i = 0; i < t_partner.SkillList.Count; ++i)
            {
                if (m_partner_starup_cache._skill_before[i] == t_partner.SkillList[i])
                {
                    continue;
                }
                m_change_skills.Add(m_partner_starup_cache._skill_before[i]);
                m_change_skills.Add(t_partner.SkillList[i]);
            }
        }

        if (m_change_skills.Count > 1)
        {
            ShowSkillChange(m_change_skills[0], m_change_skills[1]);
            m_change_skills.Remove(m_change_skills[0]);
            m_change_skills.Remove(m_change_skills[0]);
        }
        else
        {
            // With no skill changes the star tab is rebuilt, which also reloads the pick cap for
            // the new star count.
            ShowChooseItem();
        }
    }

    #endregion

    #region skill

    /// <summary>
    /// Shared close handler for the skill popup in both flows. Each click shows the next pair. When
    /// no pair is left, the popup closes and the flow returns to the tab it came from: the star tab
    /// is rebuilt, while the level tab is refreshed and checked with GotoStar.
    /// </summary>
    private void OnClickSkillUpClose()
    {
        if (m_change_skills.Count > 1)
        {
            ShowSkillChange(m_change_skills[0], m_change_skills[1]);
            m_change_skills.Remove(m_change_skills[0]);
            m_change_skills.Remove(m_change_skills[0]);
        }
        else
        {
            SetLvUpPartnerInfo();
            b_skill_change.gameObject.SetActive(false);
            if (m_now_child_type == RolePanelChildType.E_Star)
            {
                ShowChooseItem();
                return;
            }
            GotoStar();
        }
    }

    #endregion

    #region mat

    /// <summary>
    /// Removes a picked partner when its slot is clicked. Clicks are ignored while a guide is
    /// running. An id that is not in the list leaves the list unchanged, but the views are still
    /// redrawn.
    /// </summary>
    private void OnClickMatItem(Button p_bt)
    {
        if (Proxy<GuideProxy>.Instance.Is_guiding) return;

        if (p_bt == null)
        {
            return;
        }

        mat_item t_partner_item = p_bt.transform.parent.GetComponent<mat_item>();
        if (t_partner_item == null)
        {
            return;
        }

        if (m_list_choose_partner.Contains(t_partner_item.m_partner_id))
        {
            m_list_choose_partner.Remove(t_partner_item.m_partner_id);
        }

        SetLeftList();

        if (m_now_child_type == RolePanelChildType.E_LvUp)
        {
            SetLvUpMatGrid();
            SetLvUpPartnerInfo();
        }
        else if (m_now_child_type == RolePanelChildType.E_Star)
        {
            SetStarMatGrid();
            SetStarPartnerInfo();
        }
    }

    #endregion

    #region private method

    /// <summary>
    /// Pool of material slots for the level tab. The star tab builds its slots with Instantiate
    /// instead.
    /// </summary>
    private PoolGroup m_mat_pool_group;
    private PrefabPool m_mat_pool;

    /// <summary>
    /// Pool of attribute rows, shared by the level and the star result popups. Each popup despawns
    /// all rows before filling its own.
    /// </summary>
    private PoolGroup m_lvup_pool_group;
    private PrefabPool m_lvup_pool;

    /// <summary>
    /// Builds one pool group per template, named "mat_item" and "lv_up_item", with logging off.
    /// This must run before anything calls Spawn or DespawnAll on these groups.
    /// </summary>
    private void PoolLogic()
    {
        //mat_item
        m_mat_pool_group = PoolManager.PoolManager.groups.Create("mat_item");
        m_mat_pool = new PrefabPool();
        m_mat_pool.logMessages = false;
        m_mat_pool.prefab = b_t_mat_item.transform;
        m_mat_pool_group.CreatePool(m_mat_pool);

        //lvup_item
        m_lvup_pool_group = PoolManager.PoolManager.groups.Create("lv_up_item");
        m_lvup_pool = new PrefabPool();
        m_lvup_pool.logMessages = false;
        m_lvup_pool.prefab = b_t_lvup_item.transform;
        m_lvup_pool_group.CreatePool(m_lvup_pool);
    }

    /// <summary>
    /// Destroys the groups created by PoolLogic and skips any that were never created.
    /// </summary>
    private void PoolDestoryLogic()
    {
        //mat_item
        if (m_mat_pool_group != null)
        {
            m_mat_pool_group.Destroy();
        }

        //lvup_item
        if (m_lvup_pool_group != null)
        {
            m_lvup_pool_group.Destroy();
        }
    }

    /// <summary>
    /// Loads the partner's 3D model only when the skin's Image3d differs from the last one
    /// requested, then draws the current tab. GotoStar calls this again for the same partner, and
    /// in that case the model is kept.
    /// </summary>
    private void SetPanelData()
    {
        Assets.Game.Proxy.Player.PartnerInfo t_partner = Proxy<PlayerProxy>.Instance.GetPartnerInfo(
            m_base_partner_id);
        if (t_partner == null)
        {
            return;
        }
        TDStruct.PartnerSkin t_skin = PartnerSkinConfig.instance.Get(t_partner.SkinCfg.Skin_id);
        if (t_skin == null)
        {
            return;
        }
        if (m_cur_lihui_name != t_skin.Image3d)
        {
            m_cur_lihui_name = t_skin.Image3d;
            DesotryRoleLihui();
            Proxy<GameStoryProxy>.Instance.LoadGameObject(t_skin.Image3d, load_call_back, null);
        }
        ShowChooseItem();
    }

    /// <summary>
    /// Name of the last model requested. It starts empty so the first SetPanelData always loads.
    /// </summary>
    private string m_cur_lihui_name = string.Empty;

    /// <summary>
    /// Async load callback. The new object is discarded when the host transform is gone or already
    /// holds a child, for example when an earlier load finished first. Otherwise it takes the
    /// host's layer and is attached with worldPositionStays false, so it sits at the host's local
    /// origin.
    /// </summary>
    private void load_call_back(string p_name, GameObject p_obj)
    {
        if (b_role_3d == null)
        {
            UnityEngine.Object.DestroyImmediate(p_obj);
            return;
        }

        if (b_role_3d.transform.childCount > 0)
        {
            UnityEngine.Object.DestroyImmediate(p_obj);
            return;
        }

        b_role_3d.gameObject.SetActive(true);
        ui_story.set_layer(p_obj, b_role_3d.gameObject.layer);
        p_obj.transform.SetParent(b_role_3d.transform, false);
    }

    /// <summary>
    /// Removes the current model immediately rather than at the end of the frame, so the childCount
    /// check in load_call_back sees an empty host.
    /// </summary>
    private void DesotryRoleLihui()
    {
        if (b_role_3d.transform.childCount > 0)
        {
            UnityEngine.Object.DestroyImmediate(b_role_3d.transform.GetChild(0).gameObject);
        }
    }

    /// <summary>
    /// Highlights the matching tab button, where index 0 and 1 follow the order used in
    /// SetRightGrid, and sets the pick cap before drawing the tab. Example: if Partner_num is 3 for
    /// the current star, SetStarMatGrid shows three open slots and two locked ones.
    /// </summary>
    private void ShowChooseItem()
    {
        if (m_now_child_type == RolePanelChildType.E_LvUp)
        {
            ChooseRight(0);
            m_can_choose_num = 8;
            ShowLvUp();
        }
        else if (m_now_child_type == RolePanelChildType.E_Star)
        {
            ChooseRight(1);
            Assets.Game.Proxy.Player.PartnerInfo t_partner = Proxy<PlayerProxy>.Instance.GetPartnerInfo(
                m_base_partner_id);
            if (t_partner == null)
            {
                return;
            }
            TDStruct.PartnerUpStar star_cfg = PartnerUpStarConfig.instance.Get(t_partner.star);
            if (star_cfg == null)
            {
                m_can_choose_num = 0;
            }
            else
            {
                m_can_choose_num = star_cfg.Partner_num;
            }
            ShowStar();
        }
    }

    /// <summary>
    /// Sets the background texture. The callback shows the image and the panel once the texture has
    /// been applied.
    /// </summary>
    private void LoadBg()
    {
        GlobalFunction.ChangeRawImage(b_bg1, "bg/ui_background_1.png", (RawImage a) =>
        {
            if (a != null)
            {
                a.gameObject.SetActive(true);
            }

            if (this.gameObject != null)
            {
                this.gameObject.SetActive(true);
            }
        }, false, false);
    }

    /// <summary>
    /// Creates one tab button per type, in the order LvUp then Star. ChooseRight relies on that
    /// order when it picks a button by index. Each button starts with its normal sprite.
    /// </summary>
    private void SetRightGrid()
    {
        List<RolePanelChildType> t_type = null;

        t_type = new List<RolePanelChildType>()
        {
            RolePanelChildType.E_LvUp,
            RolePanelChildType.E_Star,
        };

        for (int i = 0; i < t_type.Count; ++i)
        {
            right_item t_item = Instantiate(b_t_right_item);
            t_item.transform.SetParent(b_right_Grid.transform, false);
            t_item.transform.SetAsLastSibling();
            t_item.m_type = t_type[i];
            t_item.m_normal = GetRightImage(t_item.m_type);
            t_item.m_choose = GetRightChooseImage(t_item.m_type);
            GlobalFunction.ChangeSprite(t_item.b_shengji.image, t_item.m_normal, null, false, true, null);
            Utility.SetButtonEvent(t_item.b_shengji, OnClickMenuItem);
        }
    }

    /// <summary>
    /// Sprite name for an unselected tab. Unknown types get an empty name.
    /// </summary>
    private string GetRightImage(RolePanelChildType p_type)
    {
        switch (p_type)
        {
            case RolePanelChildType.E_LvUp:
                return "ui_huoban_button_shengji2";
            case RolePanelChildType.E_Star:
                return "ui_huoban_button_shengxing2";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Sprite name for the selected tab. Unknown types get an empty name.
    /// </summary>
    private string GetRightChooseImage(RolePanelChildType p_type)
    {
        switch (p_type)
        {
            case RolePanelChildType.E_LvUp:
                return "ui_huoban_button_shengji";
            case RolePanelChildType.E_Star:
                return "ui_huoban_button_shengxing";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// The button at p_index gets its selected sprite and every other child of the grid gets its
    /// normal sprite.
    /// </summary>
    private void ChooseRight(int p_index)
    {
        for (int i = 0; i < b_right_Grid.transform.childCount; ++i)
        {
            Transform t_trans = b_right_Grid.transform.GetChild(i);
            right_item t_item = t_trans.GetComponent<right_item>();
            if (i == p_index)
            {
                GlobalFunction.ChangeSprite(t_item.b_shengji.image, t_item.m_choose, null, false, true, null);
            }
            else
            {
                GlobalFunction.ChangeSprite(t_item.b_shengji.image, t_item.m_normal, null, false, true, null);
            }
        }
    }

    #endregion

    #region lvup

    /// <summary>
    /// Draws the level preview. The exp the partner would have after the upgrade is its total exp
    /// plus the exp from the picked materials. That total is turned back into a level and clamped
    /// to the cap for the current star. The blue bar and the labels show this projected state, and
    /// the yellow bar shows the real one.
    /// </summary>
    private void SetLvUpPartnerInfo()
    {
        Assets.Game.Proxy.Player.PartnerInfo t_partner = Proxy<PlayerProxy>.Instance.GetPartnerInfo(
            m_base_partner_id);
        if (t_partner == null)
        {
            return;
        }
        int t_limit_lv = PartnerStarLimitLvConfig.instance.Get(t_partner.star);

        b_lv.text = t_partner.Level + "/" + t_limit_lv;
        GlobalFunction.SetPartnerStar(b_lvup_gou_yu, t_partner);

        b_lv1.text = t_partner.Level.ToString();
        int addExp = GetMatExp();
        int calTotalExp = t_partner.TotalExp + addExp;
        int calLv = Singleton<PartnerLvConfig>.instance.GetLevelByExp(calTotalExp);
        if (calLv > t_limit_lv)
        {
            calLv = t_limit_lv;
        }

        // Total exp at the cap level, used in the capped text as "X/X" or "0/X".
        int levelMaxExp = PartnerLvConfig.instance.GetLevelMaxExp(t_limit_lv);
        // At the cap, the level arrow is replaced by a tip. At star 6 the bar is shown full with
        // message 134. Below that the bar is empty with message 135, which points to raising the
        // star. The snapshot is taken with no level gain.
        if (t_partner.Level == t_limit_lv)
        {
            b_level_to_level.gameObject.SetActive(false);
            b_level_top_tip.gameObject.SetActive(true);

            if (t_partner.star == 6)
            {
                b_level_top_tip.text = CommonMsgConfig.instance.GetString(134);

                b_yellowBar.fillAmount = 1;
                b_valueTxt.text = String.Format("{0}/{0}", levelMaxExp);
            }
            else
            {
                b_level_top_tip.text = CommonMsgConfig.instance.GetString(135);

                b_yellowBar.fillAmount = 0;
                b_valueTxt.text = String.Format("0/{0}", levelMaxExp);
            }

            b_lv2.text = calLv.ToString();

            b_blueBar.transform.parent.gameObject.SetActive(false);
            SetCost();

            CachePartnerInfo(0);
        }
        else
        {
            b_blueBar.transform.parent.gameObject.SetActive(true);

            b_level_to_level.gameObject.SetActive(true);
            b_level_top_tip.gameObject.SetActive(false);

            // Projected progress within the projected level. Example: level 10 at 1200 exp with
            // 200 exp from materials gives 1400. If GetLevelByExp(1400) gives 10, GetLevelExp(10)
            // = 1000 and GetLevelExp(11) = 1500, then progress is 400/500 = 0.8 and the yellow bar
            // shows (1200-1000)/500 = 0.4.
            int addLevel = t_partner.Level;
            if (t_partner.Level != calLv)
            {
                addLevel = calLv;
            }
            b_lv2.text = addLevel.ToString();

            int t_cur_name_level_total_exp = PartnerLvConfig.instance.GetLevelExp(addLevel + 1);
            int t_last_level_total_exp = PartnerLvConfig.instance.GetLevelExp(addLevel);


            int t_cur_name__level_need_exp = calTotalExp - t_last_level_total_exp;
            int t_cur_level_need_exp = t_cur_name_level_total_exp - t_last_level_total_exp;

            float t_total_progress = (float) t_cur_name__level_need_exp / (float) t_cur_level_need_exp;

            // When the picks reach a new level, the blue bar tweens to full rather than to the
            // fraction within the new level.
            float blueValue = calLv > t_partner.Level ? 1f : t_total_progress;

            // is max level	
            if (addLevel == t_limit_lv)
            {
                b_valueTxt.text = String.Format("0/{0}", levelMaxExp);
            }
            else
            {
                b_valueTxt.text = String.Format("{0}/{1}", t_cur_name__level_need_exp, t_cur_level_need_exp);
            }

            int t_cur_name_level_total_exp1 = PartnerLvConfig.instance.GetLevelExp(t_partner.Level + 1);
            int t_last_level_total_exp1 = PartnerLvConfig.instance.GetLevelExp(t_partner.Level);
            int t_cur_name__level_need_exp1 = t_partner.TotalExp - t_last_level_total_exp1;
            b_yellowBar.fillAmount = (float) t_cur_name__level_need_exp1 / (t_cur_name_level_total_exp1 -
                                                                            t_last_level_total_exp1);

            // Kills the old tween first so two tweens never write the blue bar at the same time.
            if (tweener != null)
            {
                tweener.Kill();
            }

            tweener = DOTween.To(() => b_blueBar.fillAmount, delegate (float value)
            {
                b_blueBar.fillAmount = value;
            }, blueValue, 1.5f);
            SetCost();

            // CachePartnerInfo stores the yellow bar fill, the real progress, so it is replaced
            // afterwards with the projected fraction that the popup bar should end on.
            CachePartnerInfo(calLv - t_partner.Level);
            m_partner_lvup_cache._exp_bar = t_total_progress;
        }
    }

    /// <summary>
    /// Adds up the lingshi for all picks and shows it in red when the player has less. It also
    /// stores the shortfall flag that OnClickLvUpSure checks.
    /// </summary>
    private void SetCost()
    {
        int addResource = GetMatCost();
        string addColor = "<color=#ffffff>{0}</color>";
        string redColor = "<color=#ff0000>{0}</color>";
        if (Proxy<PlayerProxy>.Instance.PlayerInfo.Lingshi < addResource)
        {
            addColor = redColor;
        }
        lingshi_not_enough = Proxy<PlayerProxy>.Instance.PlayerInfo.Lingshi < addResource;
        b_lvup_cost.text = string.Format(addColor, addResource.ToString());
    }

    /// <summary>
    /// Builds the candidate list from the player's partners. It leaves out the target and locked
    /// partners, and on the star tab it also leaves out partners whose star differs from the
    /// required star. The count shown is the size of this list.
    /// </summary>
    private void SetLeftList()
    {
        partner_item item;
        List<Assets.Game.Proxy.Player.PartnerInfo> t_list = Proxy<PlayerProxy>.Instance.PlayerInfo.partnerList;
        List<Assets.Game.Proxy.Player.PartnerInfo> t_cur_list

        = new List<Assets.Game.Proxy.Player.PartnerInfo>();
        int t_partner_num = 0;

        for (int i = 0; i < t_list.Count; ++i)
        {
            if (m_base_partner_id == t_list[i].id)
            {
                continue;
            }
            if (t_list[i].isLock)
            {
                continue;
            }
            if (m_now_child_type == RolePanelChildType.E_Star && !GetPartnerCanBeMat(t_list[i]))
            {
                continue;
            }
            t_partner_num++;
            t_cur_list.Add(t_list[i]);
        }


        // The rotation picks the order. Below 90 degrees the comparator takes its parameters as
        // (b, a), which sorts descending. Above 90 it sorts ascending. Ties are broken by star,
        // then quality, then awake state, then config Partner_id.
        if (b_sotr_type.transform.localEulerAngles.z < 90.0f)
        {
            t_cur_list.Sort(delegate (Assets.Game.Proxy.Player.PartnerInfo b, Assets.Game.Proxy.Player.PartnerInfo a)
            {
                if (a.Level == b.Level)
                {
                    if (a.star == b.star)
                    {
                        if (a.cfg.Quality == b.cfg.Quality)
                        {
                            if (a.isAwake == b.isAwake)
                            {
                                return a.cfg.Partner_id - b.cfg.Partner_id;
                            }

                            return (a.isAwake ? 1 : 0) - (b.isAwake ? 1 : 0);
                        }

                        return a.cfg.Quality - b.cfg.Quality;
                    }

                    return a.star - b.star;
                }

                return a.Level - b.Level;
            });
        }
        else if (b_sotr_type.transform.localEulerAngles.z > 90.0f)
        {
            t_cur_list.Sort(delegate (Assets.Game.Proxy.Player.PartnerInfo a, Assets.Game.Proxy.Player.PartnerInfo b)
            {
                if (a.Level == b.Level)
                {
                    if (a.star == b.star)
                    {
                        if (a.cfg.Quality == b.cfg.Quality)
                        {
                            if (a.isAwake == b.isAwake)
                            {
                                return a.cfg.Partner_id - b.cfg.Partner_id;
                            }

                            return (a.isAwake ? 1 : 0) - (b.isAwake ? 1 : 0);
                        }

                        return a.cfg.Quality - b.cfg.Quality;
                    }
                    return a.star - b.star;
                }

                return a.Level - b.Level;
            });
        }

        // The warp content creates cells only when isNeedInit reports a change. Otherwise it keeps
        // its cells and refreshes the visible ones, so the per-cell callback below is the only
        // place where cell contents are set.
        YYUIWarpContent t_warp = b_partner_sv.GetComponent<YYUIWarpContent>();

        if (t_warp.isNeedInit(t_cur_list.Count))
        {
            Utility.RemoveAllChild(b_partner_Grid);
            t_warp.Init(t_cur_list.Count
                            , (obj, index) =>
                            {
                                item = obj.GetComponent<partner_item>();

                                Assets.Game.Proxy.Player.PartnerInfo t_partner = t_cur_list[index];

                                GlobalFunction.ChangeSprite(item.b_hb_bg
                                                                , GlobalFunction.GetQualityBg(
                                                                    t_partner.cfg.Quality), null, false, true, null);
                                int t_limit_lv = PartnerStarLimitLvConfig.instance.Get(t_partner.star);
                                item.b_hb_lv.text = t_partner.Level.ToString();
                                // Below the level cap the cell shows the level number. At or above
                                // the cap it shows the max badge instead.
                                item.b_hb_lv.gameObject.SetActive(t_partner.Level < t_limit_lv);
                                item.b_lv_max.gameObject.SetActive(t_partner.Level >= t_limit_lv);

                                TDStruct.PartnerSkin t_skin = PartnerSkinConfig.instance.Get(
                                    t_partner.SkinCfg.Skin_id);
                                GlobalFunction.ChangeRawImage(item.b_hb_icon
                                                                  , string.Format("lihui/{0}.png", t_skin.Imagehalf)
                                                                  , false, false);
                                GlobalFunction.ChangeSprite(item.b_hb_biankuang
                                                                , GlobalFunction.GetHeadQualityBg(
                                                                    t_partner.cfg.Quality), null, false, false, null);
                                // The highlight comes from the current picks, so redrawing the
                                // list after a pick changes is what updates the highlights.
                                item.b_hb_choose.gameObject.SetActive(IsChooseItem(t_partner.id));

                                GlobalFunction.SetPartnerStar(item.b_gou_yu, t_partner);

                                item.b_fight.gameObject.SetActive(false);

                                item.b_wake.gameObject.SetActive(t_partner.isAwake);
                                item.partner_id = t_partner.id;
                                Utility.SetButtonEvent(item.b_click, OnClickPartnerItem);
                            }
                            , null
                            , true);
        }
        else
        {
            t_warp.ForceReflush();
            t_warp.RefreshShowItems();
        }


        b_partner_num.text = t_partner_num.ToString();
    }

    private int curAnimLv;
    /// <summary>
    /// The level the popup bar animation is on. SetLvUpInfo sets it to the level before the
    /// upgrade, and DOProgressBarAnimation2 raises it by one each time it fills the bar once.
    /// </summary>
    private int curAnimLv2;
    /// <summary>
    /// Shows the level tab and hides the star tab and all popups. The model is drawn at canvas +2
    /// and the level canvas at +3. The picks are cleared before the preview is drawn, so the
    /// preview and cost start without materials.
    /// </summary>
    private void ShowLvUp()
    {
        b_lvup.gameObject.SetActive(true);
        b_lvup_tips.gameObject.SetActive(false);
        b_skill_change.gameObject.SetActive(false);
        b_star.gameObject.SetActive(false);
        b_star_tips.gameObject.SetActive(false);

        Canvas t_canvas = transform.GetComponent<Canvas>();
        b_lihui.GetComponent<SortingGroup>().sortingOrder = t_canvas.sortingOrder + 2;
        b_lvup.GetComponent<Canvas>().sortingOrder = t_canvas.sortingOrder + 3;

        m_list_choose_partner.Clear();
        SetLvUpPartnerInfo();
        // Sorts the proxy's shared partner list in place. SetLeftList then sorts its own filtered
        // copy again by the icon rotation.
        SortPartnerListLvDown();
        SetLeftList();
        SetLvUpMatGrid();
    }

    /// <summary>
    /// Returns all pooled slots and spawns one filled slot for each pick, then fills up to 8 slots
    /// with empty placeholders. Example: 3 picks give 3 filled and 5 empty slots.
    /// </summary>
    private void SetLvUpMatGrid()
    {
        m_mat_pool_group.DespawnAll();

        for (int i = 0; i < m_list_choose_partner.Count; ++i)
        {
            mat_item t_mat_item =
                        m_mat_pool_group.Spawn(b_t_mat_item.transform, b_lvup_mat_Grid.transform).GetComponent<mat_item>();
            t_mat_item.transform.SetParent(b_lvup_mat_Grid.transform, false);
            t_mat_item.transform.SetAsLastSibling();
            Assets.Game.Proxy.Player.PartnerInfo t_partner = Proxy<PlayerProxy>.Instance.GetPartnerInfo(
                m_list_choose_partner[i]);
            if (t_partner == null)
            {
                continue;
            }
            TDStruct.PartnerSkin t_skin = PartnerSkinConfig.instance.Get(t_partner.SkinCfg.Skin_id);
            if (t_skin == null)
            {
                continue;
            }
            t_mat_item.b_quality_bg.transform.parent.gameObject.SetActive(true);
            GlobalFunction.ChangeSprite(t_mat_item.b_quality_bg
                                            , GlobalFunction.GetHeadQualityBg(t_partner.cfg.Quality), null, false, false, null);
            GlobalFunction.ChangeRawImage(t_mat_item.b_icon
                                              , string.Format("headicon/{0}.png", t_skin.Icon)
                                              , false, false);

            t_mat_item.b_gou_yu.parent.gameObject.SetActive(true);

            GlobalFunction.SetPartnerStar(t_mat_item.b_gou_yu, t_partner);

            t_mat_item.b_hb_lv.transform.parent.gameObject.SetActive(true);
            t_mat_item.b_hb_lv.text = t_partner.Level.ToString();
            int t_limit_lv = PartnerStarLimitLvConfig.instance.Get(t_partner.star);
            t_mat_item.b_hb_lv.gameObject.SetActive(t_partner.Level < t_limit_lv);
            t_mat_item.b_lv_max.gameObject.SetActive(t_partner.Level >= t_limit_lv);

            t_mat_item.b_icon_none.gameObject.SetActive(false);
            t_mat_item.b_lock.gameObject.SetActive(false);
            t_mat_item.b_wake.gameObject.SetActive(t_partner.isAwake);
            t_mat_item.m_partner_id = m_list_choose_partner[i];
            Utility.SetButtonEvent(t_mat_item.b_pos, OnClickMatItem);
        }

        if (m_list_choose_partner.Count < 8)
        {
            for (int i = 0; i < 8 - m_list_choose_partner.Count; ++i)
            {
                mat_item t_mat_item =
                          m_mat_pool_group.Spawn(b_t_mat_item.transform, b_lvup_mat_Grid.transform).GetComponent<mat_item>();
                t_mat_item.transform.SetParent(b_lvup_mat_Grid.transform, false);
                t_mat_item.transform.SetAsLastSibling();
                t_mat_item.b_quality_bg.transform.parent.gameObject.SetActive(true);
                t_mat_item.b_quality_bg.gameObject.SetActive(false);
                GlobalFunction.ChangeRawImage(t_mat_item.b_icon
                                                  , string.Format("headicon/{0}.png", "ui_head_cailiaokuang")
                                                  , false, false);

                t_mat_item.b_gou_yu.parent.gameObject.SetActive(false);

                t_mat_item.b_hb_lv.transform.parent.gameObject.SetActive(false);
                t_mat_item.b_icon_none.gameObject.SetActive(false);
                t_mat_item.b_lock.gameObject.SetActive(false);
                t_mat_item.b_wake.gameObject.SetActive(false);
            }
        }

        // Three frames after the slots are spawned, sends guide_sub_ui_create with a fixed item
        // name.
        Singleton<TimerManager>.instance.AddFrameTimerAction(3, (a) =>
        {
            GlobalFunction.SendNotification(ENotificationIDs.guide_sub_ui_create, "b_t_mat_item001");
        });
    }

    /// <summary>
    /// Copies the level labels and the yellow bar fill set by SetLvUpPartnerInfo, so it has to run
    /// after those are updated. It also copies the skill list so the close handler can find changed
    /// skills after the reply.
    /// </summary>
    private void CachePartnerInfo(int deleta_lv)
    {
        Assets.Game.Proxy.Player.PartnerInfo t_partner = Proxy<PlayerProxy>.Instance.GetPartnerInfo(
            m_base_partner_id);
        if (t_partner == null)
        {
            return;
        }

        if (m_partner_lvup_cache == null)
        {
            m_partner_lvup_cache = new CPartnerCacheData();
        }

        m_partner_lvup_cache._lv_before = b_lv1.text;
        m_partner_lvup_cache._lv_after = b_lv2.text;
        m_partner_lvup_cache._exp_desc = b_valueTxt.text;
        m_partner_lvup_cache._exp_bar = b_yellowBar.fillAmount;
        m_partner_lvup_cache._attribute = GetPartnerInfo(deleta_lv);
        m_partner_lvup_cache._skill_before.Clear();
        m_partner_lvup_cache._skill_before.AddRange(t_partner.SkillList);
    }

    /// <summary>
    /// Fills the level result popup. The header shows the partner's new state, while the level
    /// change, the exp text and the bar end point come from the snapshot taken before the request.
    /// </summary>
    private void SetLvUpInfo()
    {
        Assets.Game.Proxy.Player.PartnerInfo t_partner = Proxy<PlayerProxy>.Instance.GetPartnerInfo(
            m_base_partner_id);
        if (t_partner == null)
        {
            return;
        }

        TDStruct.PartnerSkin t_skin = PartnerSkinConfig.instance.Get(t_partner.SkinCfg.Skin_id);
        if (t_skin == null)
        {
            return;
        }

        GlobalFunction.ChangeSprite(b_lvup_bg, GlobalFunction.GetHeadQualityBg(t_partner.cfg.Quality), null, false, false, null);
        GlobalFunction.ChangeRawImage(b_lvup_icon
                                          , string.Format("headicon/{0}.png", t_skin.Icon)
                                          , false, false);
        GlobalFunction.SetPartnerStar(b_lv_tips_gouyu, t_partner);
        b_lvup_lv.text = t_partner.Level.ToString();
        int t_limit_lv = PartnerStarLimitLvConfig.instance.Get(t_partner.star);
        b_lvup_lv.gameObject.SetActive(t_partner.Level < t_limit_lv);
        b_lvup_max.gameObject.SetActive(t_partner.Level >= t_limit_lv);
        b_lvup_wake.gameObject.SetActive(t_partner.isAwake);

        b_lvup_change.text = m_partner_lvup_cache._lv_before;
        b_lvup_change_after.text = m_partner_lvup_cache._lv_after;

        // The snapshot levels are stored as label text, so they are parsed back here. b_lv1 and
        // b_lv2 are always written from integers.
        curAnimLv2 = Convert.ToInt32(m_partner_lvup_cache._lv_before);

        if (tweener != null)
        {
            tweener.Kill();
        }

        DOProgressBarAnimation2(m_partner_lvup_cache._exp_bar, Convert.ToInt32(m_partner_lvup_cache._lv_after));

        b_lvup_valueTxt.text = m_partner_lvup_cache._exp_desc;

        // The grid is disabled while rows are added and enabled afterwards, so its layout runs
        // once over the full set of rows.
        b_lvup_Grid.enabled = false;

        m_lvup_pool_group.DespawnAll();
        // Each pass reads three entries: name, current and after. i is advanced twice inside the
        // loop and once by the loop itself. Example: six entries give two rows.
        for (int i = 0; i < m_partner_lvup_cache._attribute.Count; ++i)
        {
            lvup_item t_attr_value =
                m_lvup_pool_group.Spawn(b_t_lvup_item.transform, b_lvup_Grid.transform).GetComponent<lvup_item>();
            t_attr_value.transform.SetParent(b_lvup_Grid.transform, false);
            t_attr_value.transform.SetAsLastSibling();
            t_attr_value.b_attr.text = m_partner_lvup_cache._attribute[i];
            i++;
            t_attr_value.b_value1.text = m_partner_lvup_cache._attribute[i];

            i++;
            t_attr_value.b_value2.text = m_partner_lvup_cache._attribute[i];
            t_attr_value.transform.SetAsLastSibling();
        }

        b_lvup_Grid.enabled = true;
    }

    /// <summary>
    /// Animates the popup exp bar from the level before to cur_use_lv. Each whole level is one fill
    /// to 1 that lasts 1.5/(levels left + 1) seconds and is then reset. The last step fills to
    /// floatValue in 1.5 seconds. Example: from 10 to 12 ending at 0.3, the steps last 0.5 s and
    /// 0.75 s, then 1.5 s to 0.3.
    /// </summary>
    private void DOProgressBarAnimation2(float floatValue, int cur_use_lv)
    {
        RectTransform progressBarRT = b_lvup_yellowBar.transform.parent.GetComponent<RectTransform>();
        Transform effect = progressBarRT.Find("e_ui_jingyantiao_yidong");
        effect.gameObject.SetActive(true);
        float progressBarWidth = progressBarRT.rect.width;

        if (curAnimLv2 < cur_use_lv)
        {
            b_lvup_blueBar.fillAmount = 1;

            tweener = DOTween.To(() => b_lvup_yellowBar.fillAmount, delegate (float value)
            {
                Vector3 newPos = effect.transform.localPosition;
                // Keeps the effect at the bar's fill edge, measured from the middle of the bar: at
                // fill 0 it sits half a width to the left and at fill 1 half a width to the right.
                newPos.x = (value - 0.5f) * progressBarWidth;
                effect.transform.localPosition = newPos;
                b_lvup_yellowBar.fillAmount = value;
            }, 1, 1.5f / (cur_use_lv - curAnimLv2 + 1)).OnComplete(delegate ()
            {
                b_lvup_yellowBar.fillAmount = 0;
                curAnimLv2++;
                // Recursion stops once curAnimLv2 reaches cur_use_lv, and the next call runs the
                // final partial fill.
                DOProgressBarAnimation2(floatValue, cur_use_lv);
            });
        }
        else if (floatValue > 0)
        {
            b_lvup_blueBar.fillAmount = floatValue;
            tweener = DOTween.To(() => b_lvup_yellowBar.fillAmount, delegate (float value)
            {
                b_lvup_yellowBar.fillAmount = value;
                Vector3 newPos = effect.transform.localPosition;
                newPos.x = (value - 0.5f) * progressBarWidth;
                effect.transform.localPosition = newPos;
            }, floatValue, 1.5f).OnComplete(delegate ()
            {
                effect.gameObject.SetActive(false);
            });
        }
        else
        {
            // When the final fill is zero, both bars are cleared and the effect is hidden with no
            // tween.
            b_lvup_blueBar.fillAmount = b_lvup_yellowBar.fillAmount = 0;
            effect.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Each pick costs the Lingshi value from the level config at that pick's own level. Picks with
    /// no data are skipped. Example: picks at levels 1 and 5 cost the level 1 value plus the level
    /// 5 value.
    /// </summary>
    private int GetMatCost()
    {
        int t_cost = 0;

        for (int i = 0; i < m_list_choose_partner.Count; ++i)
        {
            Assets.Game.Proxy.Player.PartnerInfo t_partner =
                Proxy<PlayerProxy>.Instance.GetPartnerInfo(m_list_choose_partner[i]);
            if (t_partner == null)
            {
                continue;
            }

            TDStruct.PartnerLv t_partner_lv = PartnerLvConfig.instance.GetLevelInfo(t_partner.Level);
            if (t_partner_lv == null)
            {
                continue;
            }
            t_cost += t_partner_lv.Lingshi;
        }
        return t_cost;
    }

    /// <summary>
    /// Adds up the float exp each pick provides and rounds up once at the end. Example: 10.2 + 10.2
    /// = 20.4 gives 21, whereas rounding each pick first would give 22.
    /// </summary>
    private int GetMatExp()
    {
        float t_exp = 0;

        for (int i = 0; i < m_list_choose_partner.Count; ++i)
        {
            Assets.Game.Proxy.Player.PartnerInfo t_partner =
                Proxy<PlayerProxy>.Instance.GetPartnerInfo(m_list_choose_partner[i]);
            if (t_partner == null)
            {
                continue;
            }
            t_exp += t_partner.GetProvideExp();
        }
        return Mathf.CeilToInt(t_exp);
    }

    // 对比属性
    private List<string> GetPartnerInfo(int p_added_lv)
    {
        // Builds the name, current, after triples for the level popup. The after value adds the
        // grow value for the current star, times the levels gained, truncated to int. Example: 100
        // + (int)(2.5 × 3) = 107. If any config lookup fails the list comes back empty and the
        // popup shows no rows.
        List<string> t_attri = new List<string>();

        Assets.Game.Proxy.Player.PartnerInfo t_partner = Proxy<PlayerProxy>.Instance.GetPartnerInfo(
            m_base_partner_id);
        if (t_partner == null)
        {
            return t_attri;
        }

        PartnerStarGrow t_star = PartnerStarGrowConfig.instance.Get(t_partner.cfg.Partner_id, t_partner.star);
        if (t_star == null)
        {
            return t_attri;
        }

        GrowAttrTemplate t_grow = GrowAttrTemplateConfig.instance.Get(t_star.Grow_attr_template_id);
        if (t_grow == null)
        {
            return t_attri;
        }

        List<c_attr> t_all_attri = t_partner.GetAttribList(false);

        for (int i = 0; i < t_all_attri.Count; ++i)
        {
            t_attri.Add(BaseAttribInfo.typeNameDic[t_all_attri[i].attr_type]);
            t_attri.Add(ui_role.GetAttrPercentage(t_all_attri[i].attr_type, t_all_attri[i].attr_value));
            if (p_added_lv > 0)
            {
                t_attri.Add(ui_role.GetAttrPercentage(t_all_attri[i].attr_type
                                                          ,
                    t_all_attri[i].attr_value + (int) (t_grow.GetValueByType(t_all_attri[i].attr_type) * p_added_lv)));
            }
            else
            {
                t_attri.Add(ui_role.GetAttrPercentage(t_all_attri[i].attr_type, t_all_attri[i].attr_value));
            }
        }
        return t_attri;
    }

    #endregion

    #region star

    /// <summary>
    /// Shows the star tab and hides the level tab and all popups, with the same sorting orders as
    /// the level tab. The picks are cleared first. SetStarPartnerInfo runs last so the snapshot it
    /// takes sees the cleared picks.
    /// </summary>
    private void ShowStar()
    {
        b_lvup.gameObject.SetActive(false);
        b_lvup_tips.gameObject.SetActive(false);
        b_skill_change.gameObject.SetActive(false);
        b_star.gameObject.SetActive(true);
        b_star_tips.gameObject.SetActive(false);

        Canvas t_canvas = transform.GetComponent<Canvas>();
        b_lihui.GetComponent<SortingGroup>().sortingOrder = t_canvas.sortingOrder + 2;
        b_star.GetComponent<Canvas>().sortingOrder = t_canvas.sortingOrder + 3;

        m_list_choose_partner.Clear();

        SortPartnerListLvDown();
        SetLeftList();
        SetStarMatGrid();
        SetStarPartnerInfo();
    }

    /// <summary>
    /// Draws the star preview: cost and the shortfall flag, the level cap for the next star
    /// followed by text 1344, and the max-star state, which hides the confirm button and the cost.
    /// It then takes the star snapshot.
    /// </summary>
    private void SetStarPartnerInfo()
    {
        Assets.Game.Proxy.Player.PartnerInfo t_partner = Proxy<PlayerProxy>.Instance.GetPartnerInfo(
            m_base_partner_id);
        if (t_partner == null)
        {
            return;
        }
        int t_add = GetStarMatAdd();

        GlobalFunction.SetPartnerStar(b_star_gou_yu, t_partner);

        int t_star_cost = GetStarMatCost();
        string addColor = "<color=#ffffff>{0}</color>";
        string redColor = "<color=#ff0000>{0}</color>";
        if (Proxy<PlayerProxy>.Instance.PlayerInfo.Lingshi < t_star_cost)
        {
            addColor = redColor;
        }
        // OnClickStarSure checks this flag. It is shared with the level tab and holds whichever
        // tab computed it last.
        lingshi_not_enough = Proxy<PlayerProxy>.Instance.PlayerInfo.Lingshi < t_star_cost;
        b_star_cost.text = string.Format(addColor, t_star_cost.ToString());

        if (t_partner.star < m_star_max)
        {
            b_star_lv.gameObject.SetActive(true);
            int t_lv = PartnerStarLimitLvConfig.instance.Get(t_partner.star + 1);
            b_star_lv.text = t_lv + CommonMsgConfig.instance.GetString(1344);
        }
        else
        {
            b_star_lv.gameObject.SetActive(false);
        }
        b_star_max.gameObject.SetActive(t_partner.star >= m_star_max);
        b_star_sure.gameObject.SetActive(t_partner.star < m_star_max);
        b_star_cost.transform.parent.gameObject.SetActive(t_partner.star < m_star_max);

        CacheStarInfo();
    }

    /// <summary>
    /// Takes the snapshot SetStarTips needs after the reply: icon, quality, awake state, the star
    /// before and after, and the attributes at one star higher.
    /// </summary>
    private void CacheStarInfo()
    {
        if (m_partner_starup_cache == null)
        {
            m_partner_starup_cache = new CPartnerStar();
        }

        Assets.Game.Proxy.Player.PartnerInfo t_partner = Proxy<PlayerProxy>.Instance.GetPartnerInfo(m_base_partner_id);
        if (t_partner == null)
        {
            return;
        }

        TDStruct.PartnerSkin t_skin = PartnerSkinConfig.instance.Get(t_partner.SkinCfg.Skin_id);
        if (t_skin == null)
        {
            return;
        }

        m_partner_starup_cache.isWake = t_partner.isAwake;
        m_partner_starup_cache._lv = t_partner.Level;
        m_partner_starup_cache._icon = t_skin.Icon;
        m_partner_starup_cache._quality = t_partner.cfg.Quality;
        m_partner_starup_cache._star_after = t_partner.star + 1;
        m_partner_starup_cache._star_before = t_partner.star;
        m_partner_starup_cache._attribute = GetPartnerInfoStar(1);
        m_partner_starup_cache._skill_before.Clear();
        m_partner_starup_cache._skill_before.AddRange(t_partner.SkillList);
    }

    /// <summary>
    /// Fills the star result popup from the snapshot only. Both icons use the old quality and icon,
    /// and the level labels are hidden.
    /// </summary>
    private void SetStarTips()
    {
        GlobalFunction.ChangeSprite(b_before_bg
                                        , GlobalFunction.GetHeadQualityBg(m_partner_starup_cache._quality), null, false, false, null);
        GlobalFunction.ChangeRawImage(b_before_icon
                                          , string.Format("headicon/{0}.png", m_partner_starup_cache._icon)
                                          , false, false);
        GlobalFunction.SetPartnerStar(b_before_gou_yu, m_partner_starup_cache._star_before, m_partner_starup_cache.isWake);

        b_before_lv.transform.parent.gameObject.SetActive(false);

        b_star_wake_before.gameObject.SetActive(m_partner_starup_cache.isWake);

        GlobalFunction.ChangeSprite(b_after_bg
                                        , GlobalFunction.GetHeadQualityBg(m_partner_starup_cache._quality), null, false, false, null);

        GlobalFunction.ChangeRawImage(b_after_icon
                                          , string.Format("headicon/{0}.png", m_partner_starup_cache._icon)
                                          , false, false);

        GlobalFunction.SetPartnerStar(b_after_gouyu, m_partner_starup_cache._star_after, m_partner_starup_cache.isWake);

        // The star row under b_after_gouyu has a separate child group for awake partners, at child
        // 1 instead of child 0.
        int t_index = 0;
        if (m_partner_starup_cache.isWake)
        {
            t_index = 1;
        }

        // Example: with _star_after 4 and no awake state, the effect goes under
        // GetChild(0).GetChild(3), the slot of the star just gained.
        Transform xingxingRoot = b_after_gouyu.transform.GetChild(t_index).GetChild(m_partner_starup_cache._star_after - 1);
        b_t_xingxing.transform.SetParent(xingxingRoot, false);
        // After 0.8 s the first child of that star slot scales to 1.2 and back to 1 over 0.25 s
        // each. The this == null check uses Unity's destroyed-object equality, so nothing runs if
        // the panel was closed in the meantime.
        Singleton<TimerManager>.instance.AddTimerAction(0.8f, obj =>
        {
            if (this == null)
            {
                return;
            }
            RectTransform t_xingxing = xingxingRoot.GetChild(0).GetComponent<RectTransform>();

            tweener = t_xingxing.DOScale(1.2f, 0.25f).OnComplete(delegate ()
            {
                tweener = t_xingxing.DOScale(1f, 0.25f);
            });
        });

        b_after_lv.transform.parent.gameObject.SetActive(false);
        b_star_wake_after.gameObject.SetActive(m_partner_starup_cache.isWake);

        m_lvup_pool_group.DespawnAll();
        // Triples whose current and next values are equal are skipped (i += 2 plus the loop's own
        // step), so only attributes that change are listed.
        for (int i = 0; i < m_partner_starup_cache._attribute.Count; ++i)
        {
            if (m_partner_starup_cache._attribute[i + 1] == m_partner_starup_cache._attribute[i + 2])
            {
                i += 2;
                continue;
            }
            lvup_item t_attr_value =
                m_lvup_pool_group.Spawn(b_t_lvup_item.transform, b_star_Grid.transform).GetComponent<lvup_item>();
            t_attr_value.transform.SetParent(b_star_Grid.transform, false);
            t_attr_value.transform.SetAsLastSibling();
            t_attr_value.b_attr.text = m_partner_starup_cache._attribute[i];
            i++;
            t_attr_value.b_value1.text = m_partner_starup_cache._attribute[i];

            i++;
            t_attr_value.b_value2.text = m_partner_starup_cache._attribute[i];
        }
    }

    /// <summary>
    /// Builds the name, current, after triples for the star popup. With p_added_star &gt; 0, the
    /// grow value of the target star is added once to the current value and is not multiplied.
    /// Example: 500 + 40 = 540. Both the current and the next star configs must exist, or the list
    /// comes back empty.
    /// </summary>
    private List<string> GetPartnerInfoStar(int p_added_star)
    {
        List<string> t_star = new List<string>();
        Assets.Game.Proxy.Player.PartnerInfo t_partner = Proxy<PlayerProxy>.Instance.GetPartnerInfo(
            m_base_partner_id);
        if (t_partner == null)
        {
            return t_star;
        }

        PartnerStarGrow t_cur_star = PartnerStarGrowConfig.instance.Get(t_partner.cfg.Partner_id, t_partner.star);
        if (t_cur_star == null)
        {
            return t_star;
        }

        GrowAttrTemplate t_cur_grow = GrowAttrTemplateConfig.instance.Get(t_cur_star.Grow_attr_template_id);
        if (t_cur_grow == null)
        {
            return t_star;
        }

        PartnerStarGrow t_next_star = PartnerStarGrowConfig.instance.Get(t_partner.cfg.Partner_id
                                                                             , t_partner.star + p_added_star);
        if (t_next_star == null)
        {
            return t_star;
        }

        GrowAttrTemplate t_next_grow = GrowAttrTemplateConfig.instance.Get(t_next_star.Grow_attr_template_id);
        if (t_next_grow == null)
        {
            return t_star;
        }

        List<c_attr> t_all_star = t_partner.GetAttribList(false);

        for (int i = 0; i < t_all_star.Count; ++i)
        {
            t_star.Add(BaseAttribInfo.typeNameDic[t_all_star[i].attr_type]);
            t_star.Add(ui_role.GetAttrPercentage(t_all_star[i].attr_type, t_all_star[i].attr_value));
            if (p_added_star > 0)
            {
                t_star.Add(ui_role.GetAttrPercentage(t_all_star[i].attr_type,
                    t_all_star[i].attr_value + (int) t_next_grow.GetValueByType(t_all_star[i].attr_type)));
            }
            else
            {
                t_star.Add(ui_role.GetAttrPercentage(t_all_star[i].attr_type,
                    t_all_star[i].attr_value + (int) t_cur_grow.GetValueByType(t_all_star[i].attr_type)));
            }
        }
        return t_star;
    }

    /// <summary>
    /// Rebuilds the five fixed star slots. Each box loses its children and gets a fresh Instantiate
    /// copy of the template, not a pooled one. Slots below the pick count are filled, slots below
    /// the cap are empty, and the rest are locked. Example: cap 3 with 1 pick gives one filled, two
    /// empty and two locked slots.
    /// </summary>
    private void SetStarMatGrid()
    {
        for (int i = 0; i < 5; ++i)
        {
            Transform trans = GetTrans(i);
            Utility.RemoveAllChild(trans.gameObject);
            mat_item t_mat_item = Instantiate(b_t_mat_item);
            t_mat_item.transform.SetParent(trans, false);
            t_mat_item.transform.SetAsLastSibling();
            RectTransform t_pos_trans = t_mat_item.b_pos.GetComponent<RectTransform>();
            // The click area is reset to the centre of its box, since the template copy may carry
            // another position.
            t_pos_trans.anchoredPosition = Vector2.zero;
            if (i < m_list_choose_partner.Count)
            {

                Assets.Game.Proxy.Player.PartnerInfo t_partner =
                          Proxy<PlayerProxy>.Instance.GetPartnerInfo(m_list_choose_partner[i]);
                if (t_partner == null)
                {
                    continue;
                }
                TDStruct.PartnerSkin t_skin = PartnerSkinConfig.instance.Get(t_partner.SkinCfg.Skin_id);
                if (t_skin == null)
                {
                    continue;
                }
                t_mat_item.b_quality_bg.transform.parent.gameObject.SetActive(true);
                GlobalFunction.ChangeSprite(t_mat_item.b_quality_bg
                                                , GlobalFunction.GetHeadQualityBg(t_partner.cfg.Quality), null, false, false, null);

                GlobalFunction.ChangeRawImage(t_mat_item.b_icon
                                                  , string.Format("headicon/{0}.png", t_skin.Icon)
                                                  , false, false);

                t_mat_item.b_gou_yu.parent.gameObject.SetActive(true);
                GlobalFunction.SetPartnerStar(t_mat_item.b_gou_yu, t_partner);

                t_mat_item.b_hb_lv.transform.parent.gameObject.SetActive(true);
                t_mat_item.b_hb_lv.text = t_partner.Level.ToString();
                int t_limit_lv = PartnerStarLimitLvConfig.instance.Get(t_partner.star);
                t_mat_item.b_hb_lv.gameObject.SetActive(t_partner.Level < t_limit_lv);
                t_mat_item.b_lv_max.gameObject.SetActive(t_partner.Level >= t_limit_lv);
                
                t_mat_item.b_icon_none.gameObject.SetActive(false);
                t_mat_item.b_lock.gameObject.SetActive(false);
                t_mat_item.b_wake.gameObject.SetActive(t_partner.isAwake);
                t_mat_item.m_partner_id = m_list_choose_partner[i];
                Utility.SetButtonEvent(t_mat_item.b_pos, OnClickMatItem);
            }
            else if (i < m_can_choose_num)
            {
                t_mat_item.b_quality_bg.transform.parent.gameObject.SetActive(true);
                t_mat_item.b_quality_bg.gameObject.SetActive(false);
                GlobalFunction.ChangeRawImage(t_mat_item.b_icon
                                                  , string.Format("headicon/{0}.png", "ui_head_cailiaokuang")
                                                  , false, false);

                t_mat_item.b_gou_yu.parent.gameObject.SetActive(false);

                t_mat_item.b_hb_lv.transform.parent.gameObject.SetActive(false);
                t_mat_item.b_icon_none.gameObject.SetActive(false);
                t_mat_item.b_lock.gameObject.SetActive(false);
                t_mat_item.b_wake.gameObject.SetActive(false);
            }
            else
            {
                t_mat_item.b_quality_bg.transform.parent.gameObject.SetActive(true);
                t_mat_item.b_quality_bg.gameObject.SetActive(false);
                GlobalFunction.ChangeRawImage(t_mat_item.b_icon
                                                  , string.Format("headicon/{0}.png", "ui_head_cailiaokuang")
                                                  , false, false);

                t_mat_item.b_gou_yu.parent.gameObject.SetActive(false);

                t_mat_item.b_hb_lv.transform.parent.gameObject.SetActive(false);
                t_mat_item.b_lock.gameObject.SetActive(true);
                t_mat_item.b_icon_none.gameObject.SetActive(false);
                t_mat_item.b_wake.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Maps slot index 0 to 4 to the five star boxes. Any other index returns null.
    /// </summary>
    private Transform GetTrans(int p_index)
    {
        switch (p_index)
        {
            case 0:
                return b_box1.transform;
            case 1:
                return b_box2.transform;
            case 2:
                return b_box3.transform;
            case 3:
                return b_box4.transform;
            case 4:
                return b_box5.transform;
            default:
                return null;
        }
    }

    /// <summary>
    /// Set by SetCost on the level tab and by SetStarPartnerInfo on the star tab. Both confirm
    /// handlers read it.
    /// </summary>
    private bool lingshi_not_enough;

    /// <summary>
    /// Returns 0 with no picks. Otherwise it returns the flat Lingshi cost of the star config for
    /// the target's current star, whatever the number of picks.
    /// </summary>
    private int GetStarMatCost()
    {
        int t_cost = 0;

        if (m_list_choose_partner.Count == 0)
        {
            return 0;
        }

        Assets.Game.Proxy.Player.PartnerInfo t_partner = Proxy<PlayerProxy>.Instance.GetPartnerInfo(
            m_base_partner_id);
        if (t_partner == null)
        {
            return t_cost;
        }

        TDStruct.PartnerUpStar t_star = PartnerUpStarConfig.instance.Get(t_partner.star);
        if (t_star == null)
        {
            return t_cost;
        }
        t_cost = t_star.Lingshi;

        return t_cost;
    }

    /// <summary>
    /// Returns 1 only when the number of picks equals Partner_num for the current star exactly, and
    /// 0 otherwise, including when data is missing.
    /// </summary>
    private int GetStarMatAdd()
    {
        int t_add = 0;

        Assets.Game.Proxy.Player.PartnerInfo t_partner = Proxy<PlayerProxy>.Instance.GetPartnerInfo(
            m_base_partner_id);
        if (t_partner == null)
        {
            return t_add;
        }

        TDStruct.PartnerUpStar t_star = PartnerUpStarConfig.instance.Get(t_partner.star);
        if (t_star == null)
        {
            return t_add;
        }

        if (m_list_choose_partner.Count == t_star.Partner_num)
        {
            return 1;
        }

        return t_add;
    }
    
    /// <summary>
    /// A partner qualifies as star material only when its star equals Star_require from the star
    /// config for the target's current star. Missing data makes no partner qualify.
    /// </summary>
    private bool GetPartnerCanBeMat(Assets.Game.Proxy.Player.PartnerInfo p_part)
    {
        Assets.Game.Proxy.Player.PartnerInfo t_partner = Proxy<PlayerProxy>.Instance.GetPartnerInfo(m_base_partner_id);
        if (t_partner == null)
        {
            return false;
        }

        TDStruct.PartnerUpStar t_star = PartnerUpStarConfig.instance.Get(t_partner.star);
        if (t_star == null)
        {
            return false;
        }
        if (p_part.star == t_star.Star_require)
        {
            return true;
        }
        return false;
    }

    #endregion

    #region another

    /// <summary>
    /// Sorts the proxy's shared partner list in place, ascending by level, with the same tie-breaks
    /// as SetLeftList. Any other code that reads this list sees the new order.
    /// </summary>
    private void SortPartnerListLvUp()
    {
        Proxy<PlayerProxy>.Instance.PlayerInfo.partnerList.Sort(
            delegate (Assets.Game.Proxy.Player.PartnerInfo a, Assets.Game.Proxy.Player.PartnerInfo b)
            {
                if (a.Level == b.Level)
                {
                    if (a.star == b.star)
                    {
                        if (a.cfg.Quality == b.cfg.Quality)
                        {
                            if (a.isAwake == b.isAwake)
                            {
                                return a.cfg.Partner_id - b.cfg.Partner_id;
                            }

                            return (a.isAwake ? 1 : 0) - (b.isAwake ? 1 : 0);
                        }

                        return a.cfg.Quality - b.cfg.Quality;
                    }

                    return a.star - b.star;
                }
                return a.Level - b.Level;
            });
    }

    /// <summary>
    /// Same comparator as SortPartnerListLvUp, but the delegate takes its parameters as (b, a),
    /// which sorts descending.
    /// </summary>
    private void SortPartnerListLvDown()
    {
        Proxy<PlayerProxy>.Instance.PlayerInfo.partnerList.Sort(
            delegate (Assets.Game.Proxy.Player.PartnerInfo b, Assets.Game.Proxy.Player.PartnerInfo a)
            {
                if (a.Level == b.Level)
                {
                    if (a.star == b.star)
                    {
                        if (a.cfg.Quality == b.cfg.Quality)
                        {
                            if (a.isAwake == b.isAwake)
                            {
                                return a.cfg.Partner_id - b.cfg.Partner_id;
                            }

                            return (a.isAwake ? 1 : 0) - (b.isAwake ? 1 : 0);
                        }

                        return a.cfg.Quality - b.cfg.Quality;
                    }

                    return a.star - b.star;
                }

                return a.Level - b.Level;
            });
    }

    /// <summary>
    /// Linear scan of the picks, which hold at most 8 ids on the level tab.
    /// </summary>
    private bool IsChooseItem(long p_partner_id)
    {
        for (int i = 0; i < m_list_choose_partner.Count; ++i)
        {
            if (m_list_choose_partner[i] == p_partner_id)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns a fixed offset for each index from 0 to 7, and zero for any other index.
    /// </summary>
    private Vector2 GetMatPos(int p_index)
    {
        Vector2 t_pos = Vector2.zero;
        switch (p_index)
        {
            case 0:
                t_pos.x = -6.8f;
                break;
            case 1:
                t_pos.x = -7.6f;
                t_pos.y = 7.73f;
                break;
            case 2:
                t_pos.x = -7.4f;
                t_pos.y = 12.3f;
                break;
            case 3:
                t_pos.x = -9f;
                t_pos.y = 12f;
                break;
            case 4:
                t_pos.y = -20;
                break;
            case 5:
                t_pos.x = 5.4f;
                t_pos.y = -26.3f;
                break;
            case 6:
                t_pos.x = 5.65f;
                t_pos.y = -26.45f;
                break;
            case 7:
                t_pos.x = 3.5f;
                t_pos.y = -11.95f;
                break;
        }
        return t_pos;
    }

    #endregion

    #region skill
    /// <summary>
    /// Shows one old to new skill pair. The popup is activated before the lookups, so a missing
    /// skill config leaves the icon and level labels of the previous pair.
    /// </summary>
    private void ShowSkillChange(int skill_old, int skill_new)
    {
        b_skill_change.gameObject.SetActive(true);
        TDStruct.BattleSkill t_skill = BattleSkillConfig.instance.Get(skill_old);
        if (t_skill == null)
        {
            return;
        }
        GlobalFunction.ChangeRawImage(b_skill_icon_before
                                          , string.Format("skill/{0}.png", t_skill.Icon)
                                          , false, false);
        b_skill_lv_before.text = "lv." + t_skill.Skill_level_shoe;
        TDStruct.BattleSkill t_skill_new = BattleSkillConfig.instance.Get(skill_new);
        if (t_skill_new == null)
        {
            return;
        }

        GlobalFunction.ChangeRawImage(b_skill_icon_after
                                          , string.Format("skill/{0}.png", t_skill_new.Icon)
                                          , false, false);
        b_skill_lv_after.text = "lv." + t_skill_new.Skill_level_shoe;
    }
    #endregion
}
