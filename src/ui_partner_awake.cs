/*
 * Runs a partner wake (breakthrough) panel with two views. Before waking, it previews attributes
 * and skills and lists the materials needed. After waking, it shows a scrollable skin chooser.
 * ResetPanelState looks up the partner by id and draws one of the two views, refilling pooled UI
 * items each time. The pools are created by DoStart and removed by DoDestory, so DoStart must run
 * before any redraw. Server results come back as notifications that redraw the panel. The data
 * collected during the last pre-wake redraw is passed to a separate show panel once a wake
 * succeeds.
 */
using System.Collections.Generic;
using UnityEngine;
using TDStruct;
using System.Text;
using Assets.Game.Proxy.Player;
using NetProtocal;
using UnityEngine.UI;
using UnityEngine.Events;

using TMPro;

/// <summary>
/// PoolLogic reads the four template items and AddComponentEvents reads the buttons, so all of
/// these references must be set before DoStart is called.
/// </summary>
class ui_partner_awake : MonoBehaviour
{
    Transform           b_awake_1;              // 突破一节点
    Transform           b_before;               // 唤醒之前
    Transform           b_after;                // 唤醒之后

    Button              b_awake;                // 唤醒按钮
    GridLayoutGroup     b_mat_Grid;             // 唤醒材料
    TextMeshProUGUI     b_no_attr;              // 无属性加成
    GridLayoutGroup     b_effect_Grid;          // 预览属性

    Transform           b_awake_2;              // 突破二节点
    GridLayoutGroup     b_awake_Grid;           // 皮肤选择

    Button              b_equip;                // 切换皮肤
    Text                b_get_type;             // 皮肤获取方式
    Button              b_go;                   // 皮肤去获得
    Transform           b_skin_info;            // 皮肤信息
    Text                b_skin_desc;            // 描述
    GridLayoutGroup     b_info_Grid;            // 属性加成
    Transform           b_no;                   // "无属性加成"

    /// <summary>
    /// One cost-material cell. _item_id holds the goods config id, which the long-press tooltip
    /// reads back.
    /// </summary>
    public class mat_item : MonoBehaviour
    {
        public YYRawImage       b_icon;
        public Image            b_border;
        public Text             b_have;
        public Image            b_mat_bar;
        public Button           b_click;

        public int              _item_id;
    }
    
    /// <summary>
    /// One skin card. _skin_id and _index let the click and centring callbacks map a card back to
    /// its skin and to its position in the sorted skin list.
    /// </summary>
    public class awake_item : MonoBehaviour
    {
        public Image            b_hb_bg;
        public YYRawImage       b_hb_icon;
        public Image            b_hb_bk;
        public Image            b_hb_choose;
        public TextMeshProUGUI  b_hb_lv;
        public Image            b_lv_max;
        public Image            b_lock;
        public TextMeshProUGUI  b_not_get;
        public TextMeshProUGUI  b_get_type;
        public Button           b_click;

        public int              _skin_id;
        public int              _index;
    }

    /// <summary>
    /// One line of skin attribute bonus text in the awake view.
    /// </summary>
    public class info_item : MonoBehaviour
    {
        public Text             b_info;
    }
    
    /// <summary>
    /// A preview row that SetNoWakePartnerInfo uses in one of two modes: b_attr shows the attribute
    /// summary, or b_skill shows a skill icon, label and energy cost.
    /// </summary>
    public class effect_item : MonoBehaviour
    {
        public Transform        b_attr;
        public Transform        b_skill;
        public Text             b_desc;
        public YYRawImage       b_skill_icon;
        public Text             b_fire_num;
    }

    /// <summary>
    /// Templates for the four prefab pools; each pool spawns copies of one of these.
    /// </summary>
    awake_item              b_t_awake_item;         // 伙伴皮肤
    effect_item             b_t_effect_item;        // 属性or技能提升
    mat_item                b_t_mat_item;           // 材料
    info_item               b_t_info_item;          // 属性信息

    /// <summary>
    /// Zero means no partner. ResetPanelState and ArrowLogic stop early on it, and OnClickaWake
    /// will not send a request with it.
    /// </summary>
    long                    m_cur_partner_id;       // 伙伴id
    /// <summary>
    /// The skin being previewed, which may differ from the equipped skin held in _curSkin. It
    /// drives the highlight, centring, bonus list and buttons in the awake view.
    /// </summary>
    private int             m_cur_choose_skin;      // 当前选择皮肤
    public int Cur_choose_skin
    {
        get { return m_cur_choose_skin; }
        set { m_cur_choose_skin = value; }
    }
    /// <summary>
    /// Created on first need in SetNoWakePartnerInfo and reused afterwards. AwakeShow hands it to
    /// the show panel, and DoDestory drops the reference.
    /// </summary>
    CWakeShowData           m_wake_data;
	
    /// <summary>
    /// Each group and prefab pool pair is created in PoolLogic under a fixed group name and
    /// destroyed as a group in PoolDelete.
    /// </summary>
    private PoolManager.PoolGroup       m_awake_info_pool_group;
    private PoolManager.PrefabPool      m_awake_info_pool;
    private PoolManager.PoolGroup       m_awake_mat_pool_group;
    private PoolManager.PrefabPool      m_awake_mat_pool;
    private PoolManager.PoolGroup       m_awake_skin_pool_group;
    private PoolManager.PrefabPool      m_awake_skin_pool;
    private PoolManager.PoolGroup       m_skin_attr_pool_group;
    private PoolManager.PrefabPool      m_skin_attr_pool;
    
    /// <summary>
    /// The order matters: button and scroll events are wired first, then observers, then pools. Any
    /// notification that triggers a redraw needs the pools, and both draw methods call DespawnAll
    /// on them.
    /// </summary>
    public void DoStart()
    {
        AddComponentEvents();
        RegNotifacationAndHandler();

        PoolLogic();
    }

    // 重置界面状态
    public void ResetPanelState(long p_partner_id)
    {
        // The id is stored before the checks, so later clicks and notifications use it even when
        // the partner turns out to be missing.
        m_cur_partner_id = p_partner_id;

        if (m_cur_partner_id == 0)
        {
            return;
        }

        PartnerInfo t_partner = Proxy<PlayerProxy>.Instance.GetPartnerInfo(m_cur_partner_id);
        if (t_partner == null)
        {
            return;
        }

        // 判断是否突破
        b_awake_1.gameObject.SetActive(!t_partner.isAwake);
        // The two sections are mutually exclusive and are switched by the same isAwake flag that
        // picks the draw method below.
        b_awake_2.gameObject.SetActive(t_partner.isAwake);

        if (!t_partner.isAwake)
        {
            // 突破界面1
            SetNoWakePartnerInfo(t_partner);
        }
        else
        {
            // 突破界面2
            SetWakePartnerInfo(t_partner);
        }
    }

    public void ArrowLogic(long p_partner_id)
    {
        // Unlike ResetPanelState, this method only resets the selection to the equipped skin and
        // draws nothing, so the change shows on the next redraw.
        m_cur_partner_id = p_partner_id;

        if (m_cur_partner_id == 0)
        {
            return;
        }

        PartnerInfo t_partner = Proxy<PlayerProxy>.Instance.GetPartnerInfo(m_cur_partner_id);
        if (t_partner == null)
        {
            return;
        }

        m_cur_choose_skin = t_partner._curSkin;
    }

    private void AddComponentEvents()
    {
        Utility.SetButtonEvent(b_awake, OnClickaWake);
        Utility.SetButtonEvent(b_equip, OnClickChangeSkin);

        Utility.SetButtonEvent(b_go, OnClickaJump);

        // The CenterOnChild component sits two transforms above the skin grid. Its onCenter event
        // reports whichever card ends up centred after a swipe.
        if (b_awake_Grid != null)
        {
            CenterOnChild t_center = b_awake_Grid.transform.parent.parent.GetComponent<CenterOnChild>();
            if (t_center != null)
            {
                t_center.onCenter += OnSkinSelect;
            }
        }
    }

    public void DoDestory()
    {
        //Log to make sure memory release
        Debug.Log("Log To Make Sure Memory Release.");

        // Observers are removed before the pools are destroyed, so no late notification can try to
        // redraw into pools that are gone.
        RemoveNotifacationAndHandler();

        PoolDelete();

        if (m_wake_data != null)
        {
            m_wake_data = null;
        }
    }

    private void SetCenterOnChild(int p_center_index)
    {
        // Enabled is switched off before center_index is written and back on afterwards. The new
        // index therefore goes through the component's disable and enable cycle rather than being
        // only a field write.
        CenterOnChild t_center = b_awake_Grid.transform.parent.parent.GetComponent<CenterOnChild>();
        if(t_center != null)
        {
            t_center.enabled = false;
            t_center.center_index = p_center_index;
            t_center.enabled = true;
        }
    }

    #region Notification

    public void RegNotifacationAndHandler()
    {
        // Wake success has its own handler. Skin-change success and ALL_INFO_UPDATE share
        // ChangeSkinSuccess, which just redraws the current partner.
        Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.partner_wake_success, AwakeShow, null);
        Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.partner_change_skin_success, ChangeSkinSuccess, null);
        Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.ALL_INFO_UPDATE, ChangeSkinSuccess, null);
    }

    public void RemoveNotifacationAndHandler()
    {
        // Removes every observer registered with this object as owner, which covers all three
        // registered above.
        Singleton<NotificationCenter>.instance.RemoveObserver(this);
    }

    //突破 展示
    private void AwakeShow(INotification notification)
    {
        // m_wake_data still holds what the last pre-wake redraw collected (attributes before
        // waking, added attributes, new and changed skills). Only the partner id is set here
        // before the show panel opens.
        m_wake_data.wake_partner_id = m_cur_partner_id;
        GlobalFunction.OpenPanel("ui_partner_awake_show", m_wake_data);

        PartnerInfo t_partner = Proxy<PlayerProxy>.Instance.GetPartnerInfo(m_cur_partner_id);
        // The selection is reset to the equipped skin before the redraw, so the awake view opens
        // highlighted and centred on the skin the partner is wearing.
        m_cur_choose_skin = t_partner._curSkin;

        ResetPanelState(m_cur_partner_id);
    }

    //更换换肤
    private void ChangeSkinSuccess(INotification notification)
    {
        ResetPanelState(m_cur_partner_id);
    }

    #endregion

    #region Show

    private void PoolLogic()
    {
        // Each group gets a single prefab pool whose prefab is one template item, and logMessages
        // is turned off for each. The draw methods spawn from these groups by passing the same
        // template transform.
        m_awake_info_pool_group = PoolManager.PoolManager.groups.Create("awake_info");

        m_awake_info_pool = new PoolManager.PrefabPool();
        m_awake_info_pool.logMessages = false;
        m_awake_info_pool.prefab = b_t_effect_item.transform;
        m_awake_info_pool_group.CreatePool(m_awake_info_pool);

        m_awake_mat_pool_group = PoolManager.PoolManager.groups.Create("awake_mat");

        m_awake_mat_pool = new PoolManager.PrefabPool();
        m_awake_mat_pool.logMessages = false;
        m_awake_mat_pool.prefab = b_t_mat_item.transform;
        m_awake_mat_pool_group.CreatePool(m_awake_mat_pool);

        m_awake_skin_pool_group = PoolManager.PoolManager.groups.Create("awake_skin");

        m_awake_skin_pool = new PoolManager.PrefabPool();
        m_awake_skin_pool.logMessages = false;
        m_awake_skin_pool.prefab = b_t_awake_item.transform;
        m_awake_skin_pool_group.CreatePool(m_awake_skin_pool);
        
        m_skin_attr_pool_group = PoolManager.PoolManager.groups.Create("skin_attr");

        m_skin_attr_pool = new PoolManager.PrefabPool();
        m_skin_attr_pool.logMessages = false;
        m_skin_attr_pool.prefab = b_t_info_item.transform;
        m_skin_attr_pool_group.CreatePool(m_skin_attr_pool);
    }

    private void PoolDelete()
    {
        // The null checks let DoDestory run even if DoStart never created the pools.
        if (m_awake_info_pool_group != null)
        {
            m_awake_info_pool_group.Destroy();
        }
        if (m_awake_mat_pool_group != null)
        {
            m_awake_mat_pool_group.Destroy();
        }
        if (m_awake_skin_pool_group != null)
        {
            m_awake_skin_pool_group.Destroy();
        }
        if (m_skin_attr_pool_group != null)
        {
            m_skin_attr_pool_group.Destroy();
        }
    }
	
    /// <summary>
    /// Starts true and is recomputed on each pre-wake redraw; any material below its required count
    /// clears it. OnClickaWake reads it to block the wake request.
    /// </summary>
    bool            m_wake_mat_enough = true;   // 唤醒材料足够

    // 未突破状态
    private void SetNoWakePartnerInfo(PartnerInfo p_partner)
    {
        // Without the current skin config, nothing in the pre-wake view is touched, including
        // m_wake_data and the material state.
        PartnerSkin t_skin_cfg = p_partner.SkinCfg;
        if (t_skin_cfg == null)
        {
            return;
        }

        int t_star_lim = Singleton<PartnerStarLimitLvConfig>.instance.Get(p_partner.star);

        if (m_wake_data == null)
        {
            m_wake_data = new CWakeShowData();
        }

        // before
        m_wake_data.wake_before = p_partner.GetAttribList(false);
        // add
        var wake_attr = p_partner.GetWakeAttrib();
        // wake_before is the partner's current attribute list, and wake_add is the list built from
        // GetWakeAttrib; both are kept only for the show panel.
        m_wake_data.wake_add = wake_attr.GetAttribList(false);
        // new
        m_wake_data.wake_skill_new.Clear();
        // wake_skill_new gets the raw config array, including any zero entries that the display
        // loop below skips. wake_skill_change is emptied here and refilled by the upgraded-skill
        // loop further down.
        m_wake_data.wake_skill_new.AddRange(p_partner.cfg.Wake_skills);
        m_wake_data.wake_skill_change.Clear();

        GlobalFunction.ChangeSprite(b_before.Find("hb_bg").GetComponent<Image>(),
            GlobalFunction.GetHeadQualityBg(p_partner.cfg.Quality));
        GlobalFunction.ChangeRawImage(b_before.Find("hb_icon").GetComponent<YYRawImage>(),
            string.Format("headicon/{0}.png", t_skin_cfg.Icon));

        GlobalFunction.ChangeSprite(b_after.Find("hb_bg").GetComponent<Image>(), 
            GlobalFunction.GetHeadQualityBg(p_partner.cfg.Quality));
        // The before icon uses the current skin, the after icon the configured wake skin. If the
        // wake skin config is missing, the after icon keeps whatever image it already had.
        PartnerSkin t_wake_skin_cfg = Singleton<PartnerSkinConfig>.instance.Get(p_partner.cfg.Wake_skin_id);
        if (t_wake_skin_cfg != null)
        {
            GlobalFunction.ChangeRawImage(b_after.Find("hb_icon").GetComponent<YYRawImage>(),
            string.Format("headicon/{0}.png", t_wake_skin_cfg.Icon));
        }

        // 预览属性和技能
        m_awake_info_pool_group.DespawnAll();
        // The first preview row is always the attribute summary. Skill rows are appended after it
        // in spawn order through SetAsLastSibling.
        effect_item t_item = m_awake_info_pool_group.Spawn(b_t_effect_item.transform, b_effect_Grid.transform).GetComponent<effect_item>();
        // Reparenting with worldPositionStays false keeps the spawned row's local layout values,
        // so the grid positions it like the template.
        t_item.transform.SetParent(b_effect_Grid.transform, false);
        t_item.transform.SetAsLastSibling();
        t_item.b_attr.gameObject.SetActive(true);
        t_item.b_skill.gameObject.SetActive(false);

        string t_info = GetPartnerWakeInfo(p_partner);
        t_item.b_attr.Find("hb_lv").GetComponent<TextMeshProUGUI>().text = t_info;

        // Skills gained on waking: zero ids and ids with no BattleSkill config are skipped. Each
        // remaining skill gets a row labelled with message 113 plus its icon and energy cost.
        if (p_partner.cfg.Wake_skills != null)
        {
            for (int i = 0; i < p_partner.cfg.Wake_skills.Length; i++)
            {
                if (p_partner.cfg.Wake_skills[i] == 0)
                {
                    continue;
                }

                BattleSkill t_skill = Singleton<BattleSkillConfig>.instance.Get(p_partner.cfg.Wake_skills[i]);
                if (t_skill == null)
                {
                    continue;
                }

                effect_item t_item_skill = m_awake_info_pool_group.Spawn(b_t_effect_item.transform, b_effect_Grid.transform).GetComponent<effect_item>();
                t_item_skill.transform.SetParent(b_effect_Grid.transform, false);
                t_item_skill.transform.SetAsLastSibling();
                t_item_skill.b_attr.gameObject.SetActive(false);
                t_item_skill.b_skill.gameObject.SetActive(true);

                t_item_skill.b_desc.text = Singleton<CommonMsgConfig>.instance.GetString(113);
                GlobalFunction.ChangeRawImage(t_item_skill.b_skill_icon, string.Format("skill/{0}.png", t_skill.Icon));
                t_item_skill.b_fire_num.text = t_skill.Energy.ToString();
            }
        }

        // Existing skills whose config has a nonzero Wake_skill count as upgraded on waking. Each
        // gets a row labelled with message 114 and is recorded in wake_skill_change.
        for (int i = 0; i < p_partner.SkillList.Count; i++)
        {
            BattleSkill t_skill = Singleton<BattleSkillConfig>.instance.Get(p_partner.SkillList[i]);
            if (t_skill == null)
            {
                continue;
            }
            if (t_skill.Wake_skill == 0)
            {
                continue;
            }

            effect_item t_item_skill = m_awake_info_pool_group.Spawn(b_t_effect_item.transform, b_effect_Grid.transform).GetComponent<effect_item>();
            t_item_skill.transform.SetParent(b_effect_Grid.transform, false);
            t_item_skill.transform.SetAsLastSibling();
            t_item_skill.b_attr.gameObject.SetActive(false);
            t_item_skill.b_skill.gameObject.SetActive(true);

            t_item_skill.b_desc.text = Singleton<CommonMsgConfig>.instance.GetString(114);
            GlobalFunction.ChangeRawImage(t_item_skill.b_skill_icon, string.Format("skill/{0}.png", t_skill.Icon));
            t_item_skill.b_fire_num.text = t_skill.Energy.ToString();

            m_wake_data.wake_skill_change.Add(p_partner.SkillList[i]);
        }

        // The "no attribute" text shows only when nothing is parented under the effect grid after
        // the spawns above.
        b_no_attr.gameObject.SetActive(b_effect_Grid.transform.childCount == 0);

        // 突破材料
        m_wake_mat_enough = true;
        // One cell is spawned per cost entry (goods id to count). Example: own 3 of 5 gives "3/5"
        // in red, a fill of 0.6 and the flag cleared. Own 7 of 5 gives "7/5", which Image clamps
        // to a full bar.
        m_awake_mat_pool_group.DespawnAll();
        if (p_partner.cfg.Wake_cost_goods != null)
        {
            foreach (KeyValuePair<int, int> pair in p_partner.cfg.Wake_cost_goods)
            {
                mat_item t_mat_item = m_awake_mat_pool_group.Spawn(b_t_mat_item.transform, b_mat_Grid.transform).GetComponent<mat_item>();
                t_mat_item.transform.SetParent(b_mat_Grid.transform, false);
                t_mat_item.transform.SetAsLastSibling();

                Goods t_goods_cfg = Singleton<GoodsConfig>.instance.Get(pair.Key);
                if (t_goods_cfg == null)
                {
                    continue;
                }

                GlobalFunction.ChangeRawImage(t_mat_item.b_icon, string.Format("item/{0}", t_goods_cfg.Icon));
                GlobalFunction.ChangeSprite(t_mat_item.b_border, GlobalFunction.GetHeadQualityBg(t_goods_cfg.Quaily));

                int t_own_num = Proxy<BagProxy>.Instance.GetItemCountByCfgId(t_goods_cfg.Goods_id);

                t_mat_item.b_have.text = t_own_num + "/" + pair.Value;

                if (t_own_num < pair.Value)
                {
                    t_mat_item.b_have.text = string.Format("<color=#ff0000>{0}</color>", t_mat_item.b_have.text);
                }
                
                // A required count of zero leaves the bar unchanged and avoids dividing by zero.
                if(pair.Value > 0)
                {
                    t_mat_item.b_mat_bar.fillAmount = (float)t_own_num / (float)pair.Value;
                }

                if (t_own_num < pair.Value)
                {
                    m_wake_mat_enough = false;
                }

                t_mat_item._item_id = t_goods_cfg.Goods_id;

                // The long-press handler is attached each time a cell is spawned or reused.
                GlobalFunction.AddLongPress(t_mat_item.b_click.gameObject, OnPressMatItem);
            }
        }
    }

    /// <summary>
    /// Builds the attribute summary two entries per line. Only positive values are listed, each
    /// padded with spaces to 11 characters. Example: "ATK  5%" is 7 long, so it gets 4 spaces. A
    /// newline follows every second entry, so an odd count ends without one, and entries already 11
    /// or longer are appended as they are.
    /// </summary>
    private string GetPartnerWakeInfo(PartnerInfo p_partner)
    {
        StringBuilder sb = new StringBuilder();

        int t_count = 0;

        var wake_attr = p_partner.GetWakeAttrib();
        Dictionary<e_attr_type, System.Func<double>> t_dic = wake_attr.GetAttrDic();
        if (t_dic != null)
        {
            foreach (KeyValuePair<e_attr_type, System.Func<double>> pair in t_dic)
            {
                double t_value = pair.Value();
                if (t_value > 0)
                {
                    // The value is truncated to int before formatting, so any fractional part is
                    // dropped.
                    string str = BaseAttribInfo.typeNameDic[pair.Key] + "  " + ui_role.GetAttrPercentage(pair.Key, (int)t_value);
                    if (str.Length < 11)
                    {
                        for (int i = 0, n = 11 - str.Length; i < n; i++, str += " ") { }
                    }
                    sb.Append(str);
                    t_count++;

                    if (t_count % 2 == 0)
                    {
                        sb.Append("\n");
                    }
                }
            }
        }

        return sb.ToString();
    }

    // 已突破
    private void SetWakePartnerInfo(PartnerInfo p_partner)
    {
        // 根据获得方式 重排下list
        List<PartnerSkin> t_list = Singleton<PartnerSkinConfig>.instance.GetPartnerSkinList(p_partner.cfg.Partner_id);
        if (t_list == null)
        {
            return;
        }
        t_list.Sort((a, b) =>
        {
            if (a.Des1 == b.Des1)
            {
                return a.Partner_id - b.Partner_id;
            }

            return a.Des1 - b.Des1;
        });

        // 皮肤列表
        int t_cur_index = 0;

        // Every redraw rebuilds the cards from scratch, one per skin in sorted order.
        m_awake_skin_pool_group.DespawnAll();

        for (int i = 0; i < t_list.Count; i++)
        {
            awake_item t_item = m_awake_skin_pool_group.Spawn(b_t_awake_item.transform, b_awake_Grid.transform).GetComponent<awake_item>();
            t_item.transform.SetParent(b_awake_Grid.transform, false);
            t_item.transform.SetAsLastSibling();

            // Ownership decides both the lock icon and the trailing flag passed to the image
            // calls, so owned and unowned skins are drawn differently.
            bool t_have_skin = GetHaveSkin(p_partner.cfg.Partner_id, t_list[i].Skin_id);

            GlobalFunction.ChangeSprite(t_item.b_hb_bg, GlobalFunction.GetQualityBg(p_partner.cfg.Quality), null, !t_have_skin, true);
            GlobalFunction.ChangeSprite(t_item.b_hb_bk, GlobalFunction.GetHeadQualityBg(p_partner.cfg.Quality), null, !t_have_skin);
            GlobalFunction.ChangeRawImage(t_item.b_hb_icon, string.Format("lihui/{0}.png", t_list[i].Imagehalf), !t_have_skin);

            t_item.b_hb_choose.gameObject.SetActive(t_list[i].Skin_id == m_cur_choose_skin);

            t_item.b_hb_lv.transform.parent.gameObject.SetActive(false);
            t_item.b_lock.gameObject.SetActive(!t_have_skin);

            t_item.b_get_type.text = GetSkinFrom(t_list[i].Des1);

            // If the selected skin is not in the list, t_cur_index stays 0 and the scroll centres
            // on the first card.
            if (t_list[i].Skin_id == m_cur_choose_skin)
            {
                t_cur_index = i;
            }

            t_item._skin_id = t_list[i].Skin_id;
            t_item._index = i;

            Utility.SetButtonEvent(t_item.b_click, OnClickSkinItem);
        }

        SetCenterOnChild(t_cur_index);

        // 属性加成
        List<string> t_list_attr = GetSkinAttrList(m_cur_choose_skin);
        // The bonus lines come from the selected skin, not the equipped one, so they change with
        // the preview.
        m_skin_attr_pool_group.DespawnAll();
        for (int i = 0; i < t_list_attr.Count; i++)
        {
            info_item t_item = m_skin_attr_pool_group.Spawn(b_t_info_item.transform, b_info_Grid.transform).GetComponent<info_item>();
            t_item.transform.SetParent(b_info_Grid.transform, false);
            t_item.transform.SetAsLastSibling();

            t_item.b_info.text = t_list_attr[i];
        }

        b_no.gameObject.SetActive(t_list_attr.Count == 0);

        // 切换皮肤 未获得 前往获得
        bool t_have_cur_skin = GetHaveSkin(p_partner.cfg.Partner_id, m_cur_choose_skin);

        // Equip appears only for a skin that is owned and not already worn.
        b_equip.gameObject.SetActive(t_have_cur_skin && m_cur_choose_skin != p_partner._curSkin);

        PartnerSkin t_skin = Singleton<PartnerSkinConfig>.instance.Get(m_cur_choose_skin);
        // The owned check sets the source text first. The equipped check after it overrides with
        // message 115 and forces the text visible, so the equipped case always wins.
        b_get_type.text = Singleton<CommonMsgConfig>.instance.GetString(1243) + GetSkinFrom(t_skin.Des1);
        b_get_type.gameObject.SetActive(!t_have_cur_skin);

        if (m_cur_choose_skin == p_partner._curSkin)
        {
            b_get_type.gameObject.SetActive(true);
            b_get_type.text = Singleton<CommonMsgConfig>.instance.GetString(115);
        }

        // The go button appears only for unowned skins of source type 3. Its handler sends the
        // selected skin id to the skin shop jump.
        b_go.gameObject.SetActive(!t_have_cur_skin && t_skin.Des1 == 3);

        // 描述
        b_skin_desc.text = t_skin.Desc;
    }

    // 是否拥有当前皮肤
    public static bool GetHaveSkin(int p_cfg_id, int skin_id)
    {
        // The owned-skin list is looked up by partner config id, not by the instance id. A missing
        // list counts as not owned.
        List<int> t_skin_list = Proxy<PlayerProxy>.Instance.GetPartnerSkinList(p_cfg_id);
        if (t_skin_list == null)
        {
            return false;
        }

        return t_skin_list.Contains(skin_id);
    }

    // 皮肤来源
    private string GetSkinFrom(int p_type)
    {
        // Unknown source types return an empty string, leaving only the 1243 prefix in b_get_type.
        switch (p_type)
        {
            case 1:
                return Singleton<CommonMsgConfig>.instance.GetString(116);
            case 2:
                return Singleton<CommonMsgConfig>.instance.GetString(117);
            case 3:
                return Singleton<CommonMsgConfig>.instance.GetString(118);
            default:
                break;
        }

        return string.Empty;
    }

    // 皮肤提供加成列表
    public static List<string> GetSkinAttrList(int p_skin_id)
    {
        // Unlike GetPartnerWakeInfo, this method returns one unpadded string per positive
        // attribute with no line breaks. When the skin has no attribute data, it returns an empty
        // list, and the caller then shows b_no.
        List<string> t_list = new List<string>();

        var skin = PartnerInfo.GetSkinAttrib(p_skin_id);
        if (skin == null)
        {
            return t_list;
        }

        Dictionary<e_attr_type, System.Func<double>> t_dic = skin.GetAttrDic();
        if(t_dic != null)
        {
            foreach(KeyValuePair<e_attr_type, System.Func<double>> pair in t_dic)
            {
                double t_value = pair.Value();
                if (t_value > 0)
                {
                    string str = BaseAttribInfo.typeNameDic[pair.Key] + "  " + ui_role.GetAttrPercentage(pair.Key, (int)t_value);
                    t_list.Add(str);
                }
            }
        }

        return t_list;
    }

    // 点击选择皮肤
    private void OnClickSkinItem(Button p_bt)
    {
        if (p_bt == null)
        {
            return;
        }

        // The Button sits on a child of the card, so the card component is read from its parent.
        awake_item t_item = p_bt.transform.parent.GetComponent<awake_item>();
        if (t_item == null)
        {
            return;
        }

        // Clicking the card that is already selected does nothing.
        if (t_item._skin_id == m_cur_choose_skin)
        {
            return;
        }

        CenterOnChild t_center = b_awake_Grid.transform.parent.parent.GetComponent<CenterOnChild>();
        if (t_center != null)
        {
            // The scroll is moved to the card's sorted index before the selection changes. This
            // view is not redrawn here directly; the method only sends role_update.
            t_center.SetCenterIndex(t_item._index);
        }

        m_cur_choose_skin = t_item._skin_id;
        GlobalFunction.SendNotification(ENotificationIDs.role_update, null);
    }

    // 长按材料
    float           m_press_time;               // 按下时间
    /// <summary>
    /// Nonzero means a tooltip timer is pending. It is zeroed when the timer fires or is cancelled,
    /// which tells a release which case it is in.
    /// </summary>
    int             m_press_timer;              // 按下timer
    private void OnPressMatItem(GameObject obj, bool isDown)
    {
        // The press target is a child of the material cell, so the cell component is read from its
        // parent.
        mat_item t_item = obj.transform.parent.GetComponent<mat_item>();
        if (t_item == null)
        {
            return;
        }

        if (isDown)
        {
            m_press_time = Time.fixedTime;

            // A 0.5 second timer opens the tooltip. Example: a release at 0.3s finds the timer
            // still set and cancels it, so no tooltip opens. A release at 0.8s finds it zeroed and
            // closes the open tooltip.
            m_press_timer = Singleton<TimerManager>.instance.AddTimerAction(0.5f,
                delegate (object id) 
                {
                    m_press_timer = 0;

                    ui_item_tips.TipsInfo t_info = new ui_item_tips.TipsInfo();
                    t_info._id = t_item._item_id;
                    // The cell's world position is projected through the UI root camera to a
                    // screen point where the tooltip is placed.
                    t_info._pos = Main.UIRootCamera().WorldToScreenPoint(obj.transform.position);

                    GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL, 
                        new OpenPanelMsg("ui_item_tips", true, null, t_info));
                }, t_item._item_id);
        }
        else
        {
            if(m_press_timer > 0)
            {
                Singleton<TimerManager>.instance.RemoveTimer(m_press_timer);
                m_press_timer = 0;
            }
            else
            {
                GlobalFunction.ClosePanel("ui_item_tips");
            }
        }
    }

    // 左右滑动选择皮肤
    private void OnSkinSelect(GameObject p_obj)
    {
        if (p_obj == null)
        {
            return;
        }

        // The centred object is the card itself, unlike the click path, which goes through the
        // button's parent.
        awake_item t_item = p_obj.GetComponent<awake_item>();
        if (t_item == null)
        {
            return;
        }

        if (t_item._skin_id == m_cur_choose_skin)
        {
            return;
        }

        // A swipe only changes the selection and sends role_update. The card is already centred,
        // so no SetCenterIndex call is needed.
        m_cur_choose_skin = t_item._skin_id;

        GlobalFunction.SendNotification(ENotificationIDs.role_update, null);
    }

    // 突破
    private void OnClickaWake()
    {
        // The material check runs before the id check and uses the result of the last pre-wake
        // redraw; a shortfall shows message 1244.
        if (!m_wake_mat_enough)
        {
            GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(1244));
            return;
        }

        if (m_cur_partner_id == 0)
        {
            return;
        }

        // Only the request is sent here. The panel changes when partner_wake_success arrives and
        // AwakeShow runs.
        Proxy<PlayerProxy>.Instance.c2s_partner_wake(m_cur_partner_id);
    }

    // 切换皮肤
    private void OnClickChangeSkin()
    {
        if (m_cur_choose_skin == 0)
        {
            return;
        }

        PartnerInfo t_partner = Proxy<PlayerProxy>.Instance.GetPartnerInfo(m_cur_partner_id);
        if (t_partner == null)
        {
            return;
        }

        // Ownership is checked again against the proxy before sending, so an unowned selection
        // never reaches the switch request. The redraw follows partner_change_skin_success.
        bool t_have = GetHaveSkin(t_partner.cfg.Partner_id, m_cur_choose_skin);
        if (!t_have)
        {
            return;
        }

        Proxy<PlayerProxy>.Instance.c2s_partner_switch_skin(m_cur_partner_id, m_cur_choose_skin);
    }

    // 跳转到皮肤商店
    private void OnClickaJump()
    {
        // The jump passes the currently selected skin id.
        Singleton<UIJumpManager>.instance.UIJump(UIJumpType.e_shop_skin, m_cur_choose_skin);
    }

    #endregion

    /// <summary>
    /// Carries pre-wake data to the show panel. The constructor creates all four lists, so the
    /// Clear and AddRange calls in SetNoWakePartnerInfo never meet a null list.
    /// </summary>
    public class CWakeShowData
    {
        public long                 wake_partner_id;
        public List<c_attr>         wake_before;
        public List<c_attr>         wake_add;
        public List<int>            wake_skill_new;
        public List<int>            wake_skill_change;

        public CWakeShowData()
        {
            wake_before = new List<c_attr>();
            wake_add = new List<c_attr>();
            wake_skill_new = new List<int>();
            wake_skill_change = new List<int>();
        }
    }
}
