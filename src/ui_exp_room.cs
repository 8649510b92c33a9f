/*
 * Runs the experience training room screen, where partners placed in numbered positions build up
 * experience over time. It reads the position list from the ExpRoomProxy cache and builds three
 * views of it: side cards with level bars, middle slots with timers and buttons, and a popup for
 * choosing a partner. A one-second loop timer recomputes each occupied position's projected
 * experience and redraws what changed. Button handlers send collect, put-on, unlock and
 * double-time requests, and the server's replies come back as notifications that rebuild the
 * panel. The static m_dic_exp (position to projected experience) links the side cards to the
 * one-key collect button. OnRefreshPanel must create the lists, pools and animation cache before
 * InitPanel runs.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections.Generic;
using System;
using Assets.Game.Proxy.Player;
using Newtonsoft.Json;
using Assets.Game.Proxy;
using DG.Tweening;
using UnityEngine.Rendering;
using UnityEngine.Events;
using NetProtocal;
using PoolManager;

/// <summary>
/// Panel controller; the nested MonoBehaviours below are the pooled row and slot widgets it spawns
/// and fills.
/// </summary>
class ui_exp_room : BaseUIPanel
{
    //组件
    private YYRawImage b_bg;
    /// <summary>
    /// Second background, loaded from its own texture in OnRefreshPanel next to b_bg.
    /// </summary>
    private YYRawImage b_bg1;
    private Button b_back;
    private Image b_tips;
    private TextMeshProUGUI b_exp_now;
    private TextMeshProUGUI b_exp_tips_desc;
    private TextMeshProUGUI b_exp_tips;
    private Image b_double;
    private TextMeshProUGUI b_double_time;
    /// <summary>
    /// Opens the purchase confirmation for double-experience time.
    /// </summary>
    private Button b_double_click;
    /// <summary>
    /// One-key collect button; it is visible only while some position has projected experience
    /// above zero.
    /// </summary>
    private Button b_one_key;
    /// <summary>
    /// Odd positions are spawned into this grid and even positions into b_partner_right_grid.
    /// </summary>
    private GridLayoutGroup b_partner_left_grid;
    private GridLayoutGroup b_partner_right_grid;
    private GridLayoutGroup b_middle_grid;
    private Image b_desc;
    private Button b_desc_click;
    private Button b_btn_detect;
    /// <summary>
    /// Full-screen backdrop shown and hidden together with the choose popup.
    /// </summary>
    private Transform b_click_bg;
    /// <summary>
    /// Root of the choose popup; its Canvas is sorted three above the panel's canvas.
    /// </summary>
    private Transform b_choose;
    /// <summary>
    /// Highlight frame that SetMidChoose moves over the middle slot being filled.
    /// </summary>
    private Button b_choose_bg;
    /// <summary>
    /// Recycling scroll view that creates only visible rows of choose_item.
    /// </summary>
    private YYUIWarpContent b_ScrollView;
    private GridLayoutGroup b_choose_grid;
    private Button b_close_cloose;
    private TextMeshProUGUI b_bottom_desc;
    private Button b_filterBtn;
    private GridLayoutGroup b_shaixuan_grid;
    /// <summary>
    /// Template for right-side cards; AddComponentEvents binds a partner_item script onto it.
    /// </summary>
    private Transform b_partner_item_right;
    private Transform b_item;
    private Image b_hb_bg;
    private Mask b_mask;
    private YYRawImage b_hb_icon;
    private Transform b_gou_yu;
    private GridLayoutGroup b_unawake;
    private GridLayoutGroup b_awake;
    private TextMeshProUGUI b_hb_lv;
    private TextMeshProUGUI b_exp_desc;
    private Image b_exp_up;
    private Image b_exp_bar;
    private TextMeshProUGUI b_added_desc;
    private TextMeshProUGUI b_name;
    /// <summary>
    /// Template row for the choose popup list.
    /// </summary>
    private choose_item b_t_choose_item;
    /// <summary>
    /// Template card for left-side (odd) positions.
    /// </summary>
    private partner_item b_t_partner_item;
    /// <summary>
    /// Template middle slot; SetCanvasLayer adjusts its card sorting groups before the pool clones
    /// it.
    /// </summary>
    private middle_item b_t_middle_item;
    /// <summary>
    /// Template tab for the quality filter.
    /// </summary>
    private filter b_t_filter;

    //变量
    private bool m_is_show_choos_list;
    /// <summary>
    /// Mirrors whether the one-key button is shown; SetOnKeyState rewrites it on every timer tick.
    /// </summary>
    private bool m_is_show_one_key;
    /// <summary>
    /// Pool of animation ids 1 to 6, shuffled once per refresh; middle slot child i+1 is shown for
    /// id i+1.
    /// </summary>
    private List<int> t_all = new List<int>() { 1, 2, 3, 4, 5, 6 };
    /// <summary>
    /// Side cards in the order of train_info, rebuilt by InitLeftRightGrid; the timer and OnCollect
    /// walk it.
    /// </summary>
    private List<partner_item> m_room_list;
    /// <summary>
    /// Middle slots in train_info order, rebuilt by InitMidGrid.
    /// </summary>
    private List<middle_item> m_middle_list;
    /// <summary>
    /// One cache entry per train_info index (six in all) recording which partner a slot last showed
    /// and which animation id it got.
    /// </summary>
    private List<person_anima> m_show_list;
    /// <summary>
    /// One-based position the choose popup is filling; SetMidChoose uses m_choose_pos - 1 as the
    /// middle grid child index.
    /// </summary>
    private int m_choose_pos;
    private long m_choose_partner_id;
    /// <summary>
    /// Quality currently filtering the choose list; 0 means every quality.
    /// </summary>
    private int m_filter_quality;
    /// <summary>
    /// Labels for the five filter tabs, taken in order for qualities 1 to 5.
    /// </summary>
    private string[] filter_desc = new string[] { Singleton<CommonMsgConfig>.instance.GetString(1214), Singleton<CommonMsgConfig>.instance.GetString(1215), Singleton<CommonMsgConfig>.instance.GetString(1216), Singleton<CommonMsgConfig>.instance.GetString(1217), Singleton<CommonMsgConfig>.instance.GetString(1218) };
    PoolGroup m_exp_left_group;
    PrefabPool m_exp_left_pool;
    PoolGroup m_exp_right_group;
    PrefabPool m_exp_right_pool;
    PoolGroup m_mid_group;
    PrefabPool m_mid_pool;
    PoolGroup m_filter_group;
    PrefabPool m_filter_pool;
    /// <summary>
    /// Handle of the loop timer; 0 means no timer is running.
    /// </summary>
    private int m_timer = 0;
    private int m_double_time;
    /// <summary>
    /// Position to partner id for which the card's entry animation last played, so it replays only
    /// when the partner at that position changes; created lazily on first use.
    /// </summary>
    private Dictionary<int, long> m_init_animation;
    /// <summary>
    /// Static so partner_item.SetTimeInfo and EffectFinish can write to it; keyed by position, its
    /// values decide whether one-key collect is offered.
    /// </summary>
    public static Dictionary<int, int> m_dic_exp;

    public ui_exp_room()
    {

    }

    /**OpenPanel*/
    public static void OpenPanel(Action<GameObject, object> openedHandle = null, object body = null)
    {
        // Used both as the asset bundle name and as the panel name.
        string panelName = "ui_exp_room";
        OpenPanelMsg resMsg = new OpenPanelMsg
        {
            Depth = 0,
            IsFullScreen = false,
            ABName = panelName,
            PanelName = panelName,
            OpenedHandle = openedHandle,
            Body = body,
            IsInStack = true
        };
        // The info request and the panel open run inside the callback given to
        // LoginProxy.DoNetworkAction.
        Proxy<LoginProxy>.Instance.DoNetworkAction(
            (object obj) =>
            {
                // The train info request is sent before the panel opens; the panel builds from
                // the proxy cache, or from the reply's refresh while the cache is still empty.
                Proxy<ExpRoomProxy>.Instance.c2s_get_exp_train_info();
                // InitPanel runs during this open and does nothing until the cache holds data.
                GlobalFunction.OpenPanel(resMsg);
            }
        );
    }

    /// <summary>
    /// Wires the fixed buttons once; per-item buttons are bound each time their items are rebuilt.
    /// </summary>
    public override void AddComponentEvents()
    {
        Utility.AddButtonEvent(b_back, OnClickClose);
        Utility.AddButtonEvent(b_double_click, OnClickDouble);
        Utility.AddButtonEvent(b_one_key, OnClickOneKey);
        Utility.AddButtonEvent(b_close_cloose, OnClickCloseChoose);
        Utility.AddButtonEvent(b_btn_detect, OnClickDesc);
        Utility.AddButtonEvent(b_desc_click, OnHideDesc);
        Utility.AddButtonEvent(b_filterBtn, OnOpenFilter);
        // Binds a partner_item component onto the right-side template, so clones spawned from it
        // in InitLeftRightGrid can be read with GetComponent<partner_item>.
        Component _path = ScriptTools.AutoBindScriptAndField(b_partner_item_right.gameObject, typeof(partner_item), true);
    }

    /// <summary>
    /// Builds the panel each time it is shown. The order matters: sorting first, then lists and
    /// pools, then data.
    /// </summary>
    public override void OnRefreshPanel(System.Object obj)
    {
        // The panel depth is raised by three, matching the +1, +2 and +3 sortingOrder offsets used
        // for the cards, the middle slots and the choose popup.
        Singleton<ViewControl>.instance.PanelDepth += 3;
        // Kept hidden until the b_bg texture finishes loading in the callback below.
        gameObject.SetActive(false);
        // Runs before PoolCreate, so middle slot clones copy the template's adjusted card sorting
        // orders.
        SetCanvasLayer();
        // Shuffles the animation ids before InitMidGrid asks for any.
        RandomPosAnima();
        // Reset before InitPanel so the side cards' SetTimeInfo writes into a fresh map.
        m_dic_exp = new Dictionary<int, int>();
        m_room_list = new List<partner_item>();
        m_middle_list = new List<middle_item>();
        m_show_list = new List<person_anima>();
        // Six entries are needed because InitMidGrid and SetAnimaState index m_show_list by
        // train_info index.
        for (int i = 0; i < 6; i++)
        {
            m_show_list.Add(new person_anima());
        }
        // Pools must exist before InitPanel despawns and spawns items from them.
        PoolCreate();
        // Adds the loop timer only if none is running.
        TimerPanel();
        InitPanel();
        GlobalFunction.ChangeRawImage(b_bg1, "bg/ui_liangongfang_jiemian_bg.png");
        GlobalFunction.ChangeRawImage(b_bg, "bg/ui_liangongfang_jiemian_bg2.png", (RawImage p_image) =>
        {
            gameObject.SetActive(true);
        });
        // Advances guide group 14 while it is not yet finished.
        int guide_group = 14;
        if (!Proxy<GuideProxy>.Instance.IsGuideGroupFinish(guide_group, 0))
        {
            Proxy<GuideProxy>.Instance.SetGuideProgress(guide_group);
        }
    }

    /// <summary>
    /// Stops the timer before the pools are destroyed, so no tick touches despawned items.
    /// </summary>
    public override void OnDestroy()
    {
        StopTimer();
        m_room_list.Clear();
        m_middle_list.Clear();
        PoolDelete();
        base.OnDestroy();
    }

	/// <summary>
	/// Registers the notifications the proxy and the cards send.
	/// </summary>
	public override void RegNotifacationAndHandler()
	{      
        // Sent after a server change and by EffectFinish; it rebuilds every view from the cache.
        RegNotifacationAndHandler(ENotificationIDs.ui_exp_room_refresh, OnRefresh);
        // The body is the list of collected positions, which starts the card effect.
        RegNotifacationAndHandler(ENotificationIDs.ui_exp_room_collect, OnCollect);
        // After an all-info update the train info is asked for again, and its reply's refresh
        // rebuilds the panel.
        RegNotifacationAndHandler(ENotificationIDs.ALL_INFO_UPDATE, OnReconnect);
    }

    #region{复用机制}
    /// <summary>
    /// Creates one pool group per widget kind, each holding a single prefab pool on its template.
    /// </summary>
    private void PoolCreate()
    {
        m_exp_left_group = PoolManager.PoolManager.groups.Create("exp_left");
        m_exp_left_pool = new PrefabPool();
        m_exp_left_pool.logMessages = false;
        m_exp_left_pool.prefab = b_t_partner_item.transform;
        m_exp_left_group.CreatePool(m_exp_left_pool);

        m_exp_right_group = PoolManager.PoolManager.groups.Create("exp_right");
        m_exp_right_pool = new PrefabPool();
        m_exp_right_pool.logMessages = false;
        m_exp_right_pool.prefab = b_partner_item_right.transform;
        m_exp_right_group.CreatePool(m_exp_right_pool);

        m_mid_group = PoolManager.PoolManager.groups.Create("exp_mid");
        m_mid_pool = new PrefabPool();
        m_mid_pool.logMessages = false;
        m_mid_pool.prefab = b_t_middle_item.transform;
        m_mid_group.CreatePool(m_mid_pool);

        m_filter_group = PoolManager.PoolManager.groups.Create("exp_filter");
        m_filter_pool = new PrefabPool();
        m_filter_pool.logMessages = false;
        m_filter_pool.prefab = b_t_filter.transform;
        m_filter_group.CreatePool(m_filter_pool);
    }

    /// <summary>
    /// Each group is destroyed only if PoolCreate made it.
    /// </summary>
    private void PoolDelete()
    {
        if (m_exp_left_group != null)
        {
            m_exp_left_group.Destroy();
        }
        if (m_exp_right_group != null)
        {
            m_exp_right_group.Destroy();
        }
        if (m_mid_group != null)
        {
            m_mid_group.Destroy();
        }
        if (m_filter_group != null)
        {
            m_filter_group.Destroy();
        }
    }
    #endregion

    #region{信令回调}
    private void OnRefresh(INotification noti)
    {
        InitPanel();
    }

    /// <summary>
    /// Plays the collection effect on the first card, in m_room_list order, whose position is in
    /// the notification body, then stops; a collection of several positions animates one card.
    /// </summary>
    private void OnCollect(INotification noti)
    {
        List<int> t_pos_list = noti.Body as List<int>;
        for (int i = 0; i < m_room_list.Count; i++)
        {
            partner_item t_room_item = m_room_list[i];
            if (t_pos_list.Contains(t_room_item._pos))
            {
                // Only logs a configured message; nothing else is done with it.
                Debug.Log(Singleton<CommonMsgConfig>.instance.GetString(1211));
                t_room_item.ShowEffect();
                break;
            }
        }
    }

    private void OnReconnect(INotification notification)
    {
        Proxy<ExpRoomProxy>.Instance.c2s_get_exp_train_info();
    }
    #endregion

    #region{基础界面信息处理}
    /// <summary>
    /// Stacks the layers above the panel's own canvas: the choose popup at +3 and the template's
    /// card sorting groups at +1. InitMidGrid puts the occupied slots at +2, so the popup draws
    /// over the cards.
    /// </summary>
    private void SetCanvasLayer()
    {
        Canvas t_choose_canvas = b_choose.gameObject.GetComponent<Canvas>();
        Canvas t_cur_canvas = gameObject.GetComponent<Canvas>();
        // If either canvas is missing the method returns, and the card sorting groups keep their
        // template values.
        if (t_choose_canvas == null)
        {
            return;
        }
        if (t_cur_canvas == null)
        {
            return;
        }
        t_choose_canvas.sortingOrder = t_cur_canvas.sortingOrder + 3;

        // Each child of b_card is one animation card, chosen by SetCurAnima.
        Transform t_card_root = b_t_middle_item.b_card;
        for (int i = 0; i < t_card_root.childCount; i++)
        {
            SortingGroup t_card_group = t_card_root.GetChild(i).GetComponent<SortingGroup>();
            if (t_card_group != null && t_cur_canvas != null)
            {
                t_card_group.sortingOrder = t_cur_canvas.sortingOrder + 1;
            }
        }
    }
    #endregion

    #region{界面信息初始化}
    /// <summary>
    /// Builds the side cards first, because their SetTimeInfo fills m_dic_exp. SetPanelData then
    /// reads that map for the one-key state.
    /// </summary>
    private void InitPanel()
    {
        // The panel may open before the reply to the train info request fills the cache; the
        // reply's refresh then builds it.
        if (Proxy<ExpRoomProxy>.Instance.GetCacheData() == null)
        {
            return;
        }
        InitLeftRightGrid();
        InitMidGrid();
        SetPanelData();
    }

    /// <summary>
    /// 设置上下两侧信息
    /// </summary>
    private void SetPanelData()
    {
        // Base experience for one unlocked position, before the progress bonus.
        int t_one_base = Proxy<ExpRoomProxy>.Instance.GetOneUnLockPosBaseExp();
        int mainProgress = Proxy<TriggerProxy>.Instance.GetCurrentProgress(0);
        // Bonus row for the current main progress; it can be null when no row matches.
        TDStruct.ExpUp t_added = Singleton<ExpUpConfig>.instance.GetExpUpCfg(mainProgress);
        int t_max = Singleton<ExpUpConfig>.instance.GetMaxExpUpConfig();
        // Below the top bonus tier the tip shows the bonus; at or past it, the tip lines are
        // hidden but the total still includes the bonus.
        if (mainProgress < t_max)
        {
            if (t_added == null)
            {
                // With no bonus row, only the base value is shown and the tip is hidden.
                b_exp_now.text = t_one_base.ToString();
                b_tips.gameObject.SetActive(false);
            }
            else
            {
                b_tips.gameObject.SetActive(true);
                int t_exp = Singleton<ExpUpConfig>.instance.GetAddedExp(mainProgress);
                int t_percent = Singleton<ExpUpConfig>.instance.GetAddedPercent(mainProgress);
                float f_percent = t_percent / 100f;
                // Flat bonus plus the base raised by the percentage. For example base 100, flat 20
                // and 50 percent give 20 + (int)(1.5 * 100) = 170.
                t_exp += (int)((1 + f_percent) * t_one_base);
                b_exp_now.text = t_exp.ToString();
                // Shows the total followed by the tier's own bonus in green, formatted by
                // GetExpUpValue.
                b_exp_tips.text = t_exp.ToString() + string.Format("<color=#00ff00>+{0}</color>", GetExpUpValue(t_added));
                b_exp_tips_desc.text = string.Format(Singleton<CommonMsgConfig>.instance.GetString(1212), t_added.Desc);
            }
        }
        else
        {
            b_tips.gameObject.SetActive(true);
            int t_exp = Singleton<ExpUpConfig>.instance.GetAddedExp(mainProgress);
            int t_percent = Singleton<ExpUpConfig>.instance.GetAddedPercent(mainProgress);
            float f_percent = t_percent / 100f;
            t_exp += (int)((1 + f_percent) * t_one_base);
            b_exp_now.text = t_exp.ToString();
            b_exp_tips_desc.gameObject.SetActive(false);
            b_exp_tips.gameObject.SetActive(false);
        }

        SetDefultDoubleTime();
        SetChooseList();
        SetOnKeyState();
        // Runs one tick at once, so timers, experience and the one-key button are correct before
        // the first second passes.
        DoTimerLogic(null);
    }

    /// <summary>
    /// Formats a bonus: Acc_type 1 gives a flat number such as "20", and any other type gives
    /// "20%".
    /// </summary>
    private string GetExpUpValue(TDStruct.ExpUp p_data)
    {
        if (p_data.Acc_type == 1)
        {
            return p_data.Value.ToString();
        }
        else
        {
            return p_data.Value + "%";
        }
    }

    /// <summary>
    /// 设置备选弹出框
    /// </summary>
    private void SetChooseList()
    {
        // The backdrop and popup follow the flag; while shown, the list is rebuilt with the
        // current filter and the highlight is moved to the slot.
        b_click_bg.gameObject.SetActive(m_is_show_choos_list);
        b_choose.gameObject.SetActive(m_is_show_choos_list);
        if (m_is_show_choos_list)
        {
            InitChooseGrid(m_filter_quality);
            SetMidChoose();
        }
    }

    /// <summary>
    /// True when no position has positive projected experience, including when the map is empty.
    /// </summary>
    private bool IsAllRoomEmptyAndNoExp()
    {
        foreach (KeyValuePair<int, int> t_exp in m_dic_exp)
        {
            if (t_exp.Value > 0)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 设置一键领取按钮和一键领取经验状态
    /// </summary>
    private void SetOnKeyState()
    {
        m_is_show_one_key = !IsAllRoomEmptyAndNoExp();
        b_one_key.gameObject.SetActive(m_is_show_one_key);
    }
    #endregion

    #region{界面状态控制}
    /// <summary>
    /// The guard keeps a second loop timer from being added while one runs.
    /// </summary>
    private void TimerPanel()
    {
        if (m_timer != 0)
        {
            return;
        }
        m_timer = Singleton<TimerManager>.instance.AddLoopTimerAction(1f, DoTimerLogic, null);
    }

    private void StopTimer()
    {
        if (m_timer != 0)
        {
            // m_timer returns to 0 so a later TimerPanel call can start a new timer.
            Singleton<TimerManager>.instance.RemoveTimer(m_timer);
            m_timer = 0;
        }
    }

    /// <summary>
    /// Once per second: refreshes the double-time text, then recomputes every occupied card and
    /// slot (id not 0). The one-key button is updated last, from the m_dic_exp values the cards
    /// have just written.
    /// </summary>
    private void DoTimerLogic(System.Object obj)
    {
        SetDefultDoubleTime();
        for (int i = 0; i < m_room_list.Count; i++)
        {
            partner_item t_room_item = m_room_list[i];
            if (t_room_item._id != 0)
            {
                t_room_item.SetTimeInfo();
            }
        }
        for (int i = 0; i < m_middle_list.Count; i++)
        {
            middle_item t_room_item = m_middle_list[i];
            if (t_room_item._id != 0)
            {
                t_room_item.SetTimeInfo();
            }
        }
        SetOnKeyState();
    }

    /// <summary>
    /// Reads the remaining double time again from the proxy and shows it in red when it has run
    /// out.
    /// </summary>
    private void SetDefultDoubleTime()
    {
        m_double_time = Proxy<ExpRoomProxy>.Instance.GetDoubleTime();
        b_double_time.text = GlobalFunction.GetSecondString(m_double_time);
        if (m_double_time == 0)
        {
            b_double_time.text = string.Format("<color=#ff0000>{0}</color>", b_double_time.text);
        }
    }
    #endregion

    #region{九宫格布局}
    /// <summary>
    /// Rebuilds the side cards from the cache after despawning all previous ones. Pooled cards keep
    /// their old field values, so the per-partner fields are reset where the partner changed.
    /// </summary>
    private void InitLeftRightGrid()
    {
        s2c_get_exp_train_info t_data = Proxy<ExpRoomProxy>.Instance.GetCacheData();
        m_room_list.Clear();
        m_exp_left_group.DespawnAll();
        m_exp_right_group.DespawnAll();
        for (int i = 0; i < t_data.train_info.Count; i++)
        {
            p_train_pos t_pos_info = t_data.train_info[i];
            partner_item t_item = null;
            // Odd position ids go to the left grid with the left template and even ones to the
            // right grid with the right template. For example positions 1, 3 and 5 go left, and 2,
            // 4 and 6 go right.
            if (t_pos_info.pos_id % 2 != 0)
            {
                t_item = m_exp_left_group.Spawn(b_t_partner_item.transform, b_partner_left_grid.transform).GetComponent<partner_item>();
                // worldPositionStays false lets the layout group place the card; SetAsLastSibling
                // keeps train_info order within each grid.
                t_item.transform.SetParent(b_partner_left_grid.transform, false);
            }
            else
            {
                t_item = m_exp_left_group.Spawn(b_partner_item_right.transform, b_partner_right_grid.transform).GetComponent<partner_item>();
                t_item.transform.SetParent(b_partner_right_grid.transform, false);
            }
            t_item.transform.SetAsLastSibling();
            m_room_list.Add(t_item);
            t_item._pos = t_pos_info.pos_id;
            // Experience the server has already settled for this position, which SetTimeInfo adds
            // to the time-based projection.
            t_item._server_exp = t_pos_info.total_exp;
            t_item.b_item.gameObject.SetActive(t_pos_info.partner_unique_id > 0);
            // An empty position gets _now_exp -1, so its next SetTimeInfo redraws, and 0 in
            // m_dic_exp, so it never counts toward one-key collect.
            if (t_pos_info.partner_unique_id <= 0)//服务器数据表明该位置处于空置状态
            {
                t_item._id = t_pos_info.partner_unique_id;
                t_item._now_exp = -1;
                t_item._get_exp = 0;
                m_dic_exp[t_item._pos] = 0;
            }
            else
            {
                // A recycled card that held another partner has its cached values cleared, so
                // SetTimeInfo does not skip the redraw because the old projection matches.
                if (t_item._id != t_pos_info.partner_unique_id)
                {
                    t_item._now_exp = -1;
                    t_item._get_exp = 0;
                }

                t_item._id = t_pos_info.partner_unique_id;
                t_item._set_time = t_pos_info.set_time;
                t_item._server_time = t_pos_info.cal_time;
                PartnerInfo t_target_info = Proxy<PlayerProxy>.Instance.GetPartnerInfo(t_pos_info.partner_unique_id);
                // With missing partner info or skin the card stays in the list with its time
                // fields set, but its visuals are not filled.
                if (t_target_info == null)
                {
                    continue;
                }
                // Level at build time; ShowEffect compares against it to decide whether a level-up
                // animation plays.
                t_item._defult_level = t_target_info.Level;
                TDStruct.PartnerSkin t_partnet_skin = Singleton<PartnerSkinConfig>.instance.Get(t_target_info._curSkin);
                if (t_partnet_skin == null)
                {
                    continue;
                }
                GlobalFunction.ChangeSprite(t_item.b_hb_bg, GetQualityBg(t_target_info.cfg.Quality));
                GlobalFunction.ChangeRawImage(t_item.b_hb_icon, string.Format("lihui/{0}.png", t_partnet_skin.Imagehalf));
                GlobalFunction.SetPartnerStar(t_item.b_gou_yu.transform, t_target_info);
                t_item.b_name.text = t_target_info.cfg.Name;
                int t_lvlimit = Singleton<PartnerStarLimitLvConfig>.instance.Get(t_target_info.star);
                // At the level cap for the partner's star count the label shows "满" instead of a
                // number.
                if (t_target_info.Level >= t_lvlimit)
                {
                    t_item.b_hb_lv.text = "满";
                }
                else
                {
                    t_item.b_hb_lv.text = t_target_info.Level.ToString();
                }
                t_item.SetTimeInfo();
                if (m_init_animation == null)
                {
                    m_init_animation = new Dictionary<int, long>();
                }
                long _temp_id = 0;
                bool t_is_has = m_init_animation.TryGetValue(t_pos_info.pos_id, out _temp_id);
                // The entry animation plays the first time a position is seen, or when its partner
                // id differs from the one recorded.
                if ((t_is_has && _temp_id != t_pos_info.partner_unique_id) || (!t_is_has))
                {
                    Animation t_animation = t_item.b_item.gameObject.GetComponent<Animation>();
                    t_animation.Play();
                    m_init_animation[t_pos_info.pos_id] = t_pos_info.partner_unique_id;
                }
            }
        }
    }

    /// <summary>
    /// Builds the quality frame sprite name; quality 3 gives the base name followed by "3".
    /// </summary>
    private string GetQualityBg(int Quality)
    {
        return "ui_liangongfang_jiemian_renwushuxing" + Quality;
    }
    #endregion

    #region{处理中间状态栏}
    /// <summary>
    /// Rebuilds the middle slots from the cache. Each slot shows one of three layouts: locked,
    /// empty or occupied. SetAnimaState runs first so the animation ids of emptied positions are
    /// free before new ones are picked.
    /// </summary>
    private void InitMidGrid()
    {
        s2c_get_exp_train_info t_data = Proxy<ExpRoomProxy>.Instance.GetCacheData();
        SetAnimaState();
        m_middle_list.Clear();
        m_mid_group.DespawnAll();
        for (int i = 0; i < t_data.train_info.Count; i++)
        {
            p_train_pos t_pos_info = t_data.train_info[i];
            middle_item t_item = m_mid_group.Spawn(b_t_middle_item.transform, b_middle_grid.transform).GetComponent<middle_item>();
            t_item.transform.SetParent(b_middle_grid.transform, false);
            t_item.transform.SetAsLastSibling();
            m_middle_list.Add(t_item);
            t_item._pos = t_pos_info.pos_id;
            t_item._server_exp = t_pos_info.total_exp;
            // A locked slot shows the unlock level and the gold price from the position's ExpTrain
            // row, and binds the unlock button.
            if (t_pos_info.is_unlock == 0)//未解锁
            {
                t_item.b_partner_info.gameObject.SetActive(false);
                t_item.b_no_partner.gameObject.SetActive(false);
                t_item.b_unlock.gameObject.SetActive(true);
                TDStruct.ExpTrain t_train_cfg = Singleton<ExpTrainConfig>.instance.GetExpTrainCfg(t_pos_info.pos_id);
                t_item.b_lock_desc.text = string.Format(Singleton<CommonMsgConfig>.instance.GetString(1213), t_train_cfg.Unlock_lv);
                t_item.b_cash_num.text = t_train_cfg.Buy_cost.ToString();
                Utility.SetButtonEvent(t_item.b_deblocking, OnClickDebLockItem);
            }
            else
            {
                // An empty slot clears its timing and experience fields, so a click opens the
                // chooser instead of collecting. SetCurAnima(-1) hides every card.
                if (t_pos_info.partner_unique_id == 0)//无武将
                {
                    t_item.b_partner_info.gameObject.SetActive(false);
                    t_item.b_no_partner.gameObject.SetActive(true);
                    t_item.b_unlock.gameObject.SetActive(false);
                    t_item._id = 0;
                    t_item._set_time = 0;
                    t_item._server_time = 0;
                    t_item._get_exp = 0;
                    t_item.SetCurAnima(-1);
                    Utility.SetButtonEvent(t_item.b_put, OnClickMiddleItem);
                }
                else
                {
                    t_item.b_partner_info.gameObject.SetActive(true);
                    t_item.b_no_partner.gameObject.SetActive(false);
                    t_item.b_unlock.gameObject.SetActive(false);
                    t_item._id = t_pos_info.partner_unique_id;
                    t_item._set_time = t_pos_info.set_time;
                    t_item._server_time = t_pos_info.cal_time;
                    //设置层级关系
                    Canvas t_baseCanvas = gameObject.GetComponent<Canvas>();
                    // The slot's click root is sorted two above the panel, under the choose popup
                    // at +3.
                    Canvas t_itemRootCanvas = t_item.b_click.transform.parent.gameObject.GetComponent<Canvas>();
                    if (t_itemRootCanvas != null && t_baseCanvas != null)
                    {
                        t_itemRootCanvas.sortingOrder = t_baseCanvas.sortingOrder + 2;
                    }
                    // The animation cache is read by train_info index i, not by position id.
                    person_anima t_cur_show = m_show_list[i];
                    // A new animation is picked only when the partner differs from the cached one.
                    // If GetRandomAnimaId returns 0 because all ids are in use, the cached id
                    // stays and SetCurAnima(0) hides every card.
                    if (t_cur_show._partner_id != t_pos_info.partner_unique_id)
                    {
                        t_cur_show._partner_id = t_pos_info.partner_unique_id;
                        int t_new_anima = GetRandomAnimaId();
                        if (t_new_anima > 0)
                        {
                            t_cur_show._anima_id = t_new_anima;
                        }
                        t_item.SetCurAnima(t_new_anima);
                    }
                    t_item.SetTimeInfo();
                    Utility.SetButtonEvent(t_item.b_change, OnClickChangeItem);
                    Utility.SetButtonEvent(t_item.b_click, OnClickMiddleItem);
                }
            }
            // Guide support is added once per pooled slot and kept across reuse.
            GuideUICreateBind _path = t_item.gameObject.GetComponent<GuideUICreateBind>();
            if (_path == null)
            {
                t_item.gameObject.AddComponent<GuideUICreateBind>();
            }
        }
    }

    /// <summary>
    /// 清理数据缓存
    /// </summary>
    private void SetAnimaState()
    {
        // Clears the animation cache entries, by train_info index, for positions the server
        // reports as empty; it expects no more entries than m_show_list's six.
        s2c_get_exp_train_info t_data = Proxy<ExpRoomProxy>.Instance.GetCacheData();
        for (int i = 0; i < t_data.train_info.Count; i++)
        {
            if (t_data.train_info[i].partner_unique_id == 0)
            {
                person_anima _cache = m_show_list[i];
                _cache._partner_id = 0;
                _cache._anima_id = 0;
            }
        }
    }

    /// <summary>
    /// 存储随机动画的值
    /// </summary>
    private void RandomPosAnima()
    {
        // The comparer returns -1 or 0 at random, because the int overload of Random.Range
        // excludes its upper bound. List.Sort then leaves 1 to 6 in a scrambled order.
        t_all.Sort((int a, int b) =>
        {
            return UnityEngine.Random.Range(-1, 1);
        });
    }

    /// <summary>
    /// 获取随机动画
    /// </summary>
    private int GetRandomAnimaId()
    {
        // Collects the ids from t_all that no cache entry holds, keeping the shuffled order.
        List<int> t_allow = new List<int>();
        for (int i = 0; i < t_all.Count; i++)
        {
            //缓存数据中已经有了
            person_anima t_anima = m_show_list.Find((person_anima p_anima) =>
            {
                if (p_anima._anima_id == t_all[i])
                {
                    return true;
                }
                return false;
            });
            if (t_anima == null)
            {
                t_allow.Add(t_all[i]);
            }
        }
        // Returns 0 when every id is held, and returns the only free id directly when exactly one
        // is free.
        if (t_allow.Count < 1)
        {
            return 0;
        }
        else if (t_allow.Count == 1)
        {
            return t_allow[0];
        }
        // The int Random.Range excludes its upper bound, so the index runs from 0 to Count - 2.
        // For example, with four free ids one of the first three is returned.
        int t_pos = UnityEngine.Random.Range(0, t_allow.Count - 1);
        return t_allow[t_pos];
    }
    #endregion

    #region{数据和布局初始化处理}
    /// <summary>
    /// Stores the filter and sorts the player's partner list in place before the list is filtered.
    /// </summary>
    private void InitChooseGrid(int p_quality)
    {
        m_filter_quality = p_quality;
        List<PartnerInfo> t_datas = Proxy<PlayerProxy>.Instance.PlayerInfo.partnerList;
        //品阶 > 经验 > 武将id
        t_datas.Sort((PartnerInfo b, PartnerInfo a) =>
        {
            if (a.cfg.Quality == b.cfg.Quality)
            {
                if (a.TotalExp == b.TotalExp)
                {
                    if (a.cfg.Partner_id == b.cfg.Partner_id)
                    {
                        return (int)(a.id - b.id);
                    }
                    return a.cfg.Partner_id - b.cfg.Partner_id;
                }
                return a.TotalExp - b.TotalExp;
            }
            return a.cfg.Quality - b.cfg.Quality;
        });
        SetChooseListNew(p_quality);
    }

    /// <summary>
    /// Filters the sorted partner list for the chooser and hands the result to the recycling scroll
    /// view.
    /// </summary>
    private void SetChooseListNew(int p_quality = 0)
    {
        List<PartnerInfo> t_datas = Proxy<PlayerProxy>.Instance.PlayerInfo.partnerList;
        List<PartnerInfo> filterDatas = new List<PartnerInfo>();
        for (int i = 0; i < t_datas.Count; i++)
        {
            PartnerInfo t_info = t_datas[i];
            if (t_info == null)
            {
                continue;
            }
            // A quality of 0 keeps every quality; otherwise only that quality is kept.
            if (p_quality != 0 && t_info.cfg.Quality != p_quality)
            {
                continue;
            }
            bool t_is_exping_partner = Proxy<ExpRoomProxy>.Instance.GetContainsPartner(t_info.id);
            int t_star_to_max = Singleton<PartnerStarLimitLvConfig>.instance.Get(t_info.star);//突破后顶级
            // Partners at their star level cap are left out unless they are already training, so a
            // capped partner in a room still appears with its training mark.
            if (t_info.Level >= t_star_to_max && !t_is_exping_partner)
            {
                continue;
            }
            filterDatas.Add(t_info);
        }

        YYUIWarpContent content = this.b_ScrollView.GetComponent<YYUIWarpContent>();
        // Clears old rows from the grid before the scroll view creates rows for the new count.
        Utility.RemoveAllChild(this.b_choose_grid);
        // The callback fills whichever row object the view gives for data index index, so all
        // per-row state is set again on every call.
        content.Init(filterDatas.Count, ((GameObject obj, int index) =>
        {
            choose_item t_temp_item = obj.GetComponent<choose_item>();
            t_temp_item.SetItemInfo(filterDatas[index]);
            // Marks a row whose partner is already in some training position.
            t_temp_item.b_exping.gameObject.SetActive(Proxy<ExpRoomProxy>.Instance.GetContainsPartner(filterDatas[index].id));
            if (t_temp_item.b_exping.gameObject.activeSelf)
            {
                Debug.Log("#### " + filterDatas[index].id);
            }
            Utility.SetButtonEvent(t_temp_item.b_click.GetComponent<Button>(), OnClickBottomItem);
            GuideUICreateBind _path = t_temp_item.gameObject.GetComponent<GuideUICreateBind>();
            if (_path == null)
            {
                t_temp_item.gameObject.AddComponent<GuideUICreateBind>();
            }
        }), null, true);
    }

    /// <summary>
    /// 设置选中框在当前条目中心
    /// </summary>
    private void SetMidChoose()
    {
        // Converts the target slot's world position to a screen point with the UI camera, then to
        // a local point in the popup's rect, and moves the highlight frame there. It needs
        // m_choose_pos to be at least 1, and it assumes the middle grid children follow position
        // order: position 1 is child 0.
        Camera t_cur_cer = Main.UIRootCamera();
        Vector2 t_pos = new Vector2();
        t_pos = RectTransformUtility.WorldToScreenPoint(t_cur_cer, b_middle_grid.transform.GetChild(m_choose_pos - 1).transform.position);
        Vector2 t_vec = new Vector2();
        RectTransformUtility.ScreenPointToLocalPointInRectangle(b_choose.GetComponent<RectTransform>(), t_pos, t_cur_cer, out t_vec);
        b_choose_bg.transform.localPosition = t_vec;
    }

    /// <summary>
    /// Spawns the five quality tabs; tab i gets quality i + 1, so the tabs cover qualities 1 to 5.
    /// Both of a tab's buttons are bound to the same handler.
    /// </summary>
    private void InitFilterGrid()
    {
        m_filter_group.DespawnAll();
        for (int i = 0; i < 5; i++)
        {
            filter item = m_filter_group.Spawn(b_t_filter.transform, b_shaixuan_grid.transform).GetComponent<filter>();
            item.transform.SetParent(b_shaixuan_grid.transform, false);
            item.transform.SetAsLastSibling();
            item.b_sxchoosetext.text = filter_desc[i];
            item.b_sxtext.text = filter_desc[i];
            item.quality = i + 1;
            Utility.SetButtonEvent(item.b_choose, OnClickFilter);
            Utility.SetButtonEvent(item.b_normal, OnClickFilter);
        }
    }

    /// <summary>
    /// 选择对应切页
    /// </summary>
    private void ChooseFilter(int p_quality)
    {
        // Shows the selected state only on the tab whose quality matches. Passing 0 matches no
        // tab, so all tabs look unselected while the list shows every quality.
        for (int i = 0; i < b_shaixuan_grid.transform.childCount; i++)
        {
            filter t_temp = b_shaixuan_grid.transform.GetChild(i).GetComponent<filter>();
            t_temp.b_choose.gameObject.SetActive(t_temp.quality == p_quality);
            t_temp.b_normal.gameObject.SetActive(t_temp.quality != p_quality);
        }
        InitChooseGrid(p_quality);
    }
    #endregion

    #region{按钮回调}
    private void OnClickClose()
    {
        // Closes the network panel before the view stack goes back.
        Proxy<LoginProxy>.Instance.CloseNetworkPanel();
        Singleton<ViewControl>.instance.DoBack();
    }

    private void OnClickDouble()
    {
        // Double time is bought with config type 1; its Cost and Time go into the confirmation
        // text.
        int t_type_id = 1;
        TDStruct.ExpDouble t_double = Singleton<ExpDoubleConfig>.instance.GetExpDoubleCfg(t_type_id);
        GlobalFunction.ShowBox1(string.Format(Singleton<CommonMsgConfig>.instance.GetString(1219), t_double.Cost, t_double.Time), 2, false, (MsgBoxData msgData) =>
        {
            // Gold is checked at confirmation time. If it is short, a second box offers the
            // recharge page of the shop instead of sending the purchase.
            if (Proxy<PlayerProxy>.Instance.PlayerInfo.Gold < t_double.Cost)
            {
                GlobalFunction.ShowBox1(Singleton<CommonMsgConfig>.instance.GetString(1220), 2, false, (MsgBoxData msg) =>
                {
                    GlobalFunction.ClosePanel("ui_common_box");
                    ui_shop.OpenPanel(null, ui_shop.shop_type.e_chong_zhi);
                }, (MsgBoxData msg) =>
                {
                    GlobalFunction.ClosePanel("ui_common_box");
                }, Singleton<CommonMsgConfig>.instance.GetString(88), Singleton<CommonMsgConfig>.instance.GetString(89), null, false, 0);
            }
            else
            {
                Proxy<ExpRoomProxy>.Instance.c2s_buy_double_time(t_type_id);
                GlobalFunction.ClosePanel("ui_common_box");
            }
        }, (MsgBoxData msgData) =>
        {
            GlobalFunction.ClosePanel("ui_common_box");
        }, Singleton<CommonMsgConfig>.instance.GetString(90), Singleton<CommonMsgConfig>.instance.GetString(91), null, false, -1000);
    }

    /// <summary>
    /// Requests collection for positions 1 to 6 whenever any position has projected experience,
    /// whether or not each is occupied. The local list is separate from the shuffled field of the
    /// same name.
    /// </summary>
    private void OnClickOneKey()
    {
        bool t_any_has_exp = !IsAllRoomEmptyAndNoExp();
        if (t_any_has_exp)
        {
            List<int> t_all = new List<int>() { 1, 2, 3, 4, 5, 6 };
            Proxy<ExpRoomProxy>.Instance.c2s_collect_train(t_all);
        }
    }

    private void OnClickCloseChoose()
    {
        m_is_show_choos_list = false;
        SetChooseList();
    }

    private void OnClickDesc()
    {
        b_desc.gameObject.SetActive(!b_desc.gameObject.activeSelf);
    }

    private void OnHideDesc()
    {
        b_desc.gameObject.SetActive(false);
    }

    /// <summary>
    /// The first press creates the tabs and shows them. Later presses toggle the tab row, and
    /// hiding it also resets the filter to every quality and rebuilds the list.
    /// </summary>
    private void OnOpenFilter()
    {
        if (b_shaixuan_grid.transform.childCount == 0)//创建
        {
            b_shaixuan_grid.gameObject.SetActive(true);
            InitFilterGrid();
        }
        else
        {
            b_shaixuan_grid.gameObject.SetActive(!b_shaixuan_grid.gameObject.activeSelf);
            if (!b_shaixuan_grid.gameObject.activeSelf)
            {
                ChooseFilter(0);
            }
        }
    }

    /// <summary>
    /// A middle slot click either collects or opens the chooser. The slot is found by how deep the
    /// clicked button sits: b_click is three levels below the middle_item and b_put two.
    /// </summary>
    private void OnClickMiddleItem(Button p_bt)
    {
        if (p_bt == null)
        {
            return;
        }
        middle_item t_item = null;
        if (p_bt.gameObject.name == "b_click")
        {
            t_item = p_bt.transform.parent.parent.parent.GetComponent<middle_item>();
        }
        else
        {
            t_item = p_bt.transform.parent.parent.GetComponent<middle_item>();
        }
        if (t_item == null)
        {
            return;
        }
        // Positive projected experience means there is something to collect. Empty slots have
        // _get_exp 0 and fall through to the chooser.
        if (t_item._get_exp > 0)//可以领取
        {
            //判断要领取的数据是否会满级
            if (t_item.IsLvMaxAfterAddExp())
            {
                //非全突破
                PartnerInfo t_info = Proxy<PlayerProxy>.Instance.GetPartnerInfo(t_item._id);
                // When the collection would reach the cap and the partner is below five stars, a
                // two-option box asks first. Only its first option sends the collect request, and
                // the second closes the box and does nothing.
                if (t_info.star < 5)
                {
                    List<MsgBoxItem> t_items = new List<MsgBoxItem>();
                    MsgBoxItem t_item1 = new MsgBoxItem();
                    t_item1._name = Singleton<CommonMsgConfig>.instance.GetString(1221);
                    t_item1._call_back = new UnityAction<MsgBoxData>((MsgBoxData msgData) =>
                    {
                        Proxy<ExpRoomProxy>.Instance.c2s_collect_train(new List<int>() { t_item._pos });
                    });
                    t_items.Add(t_item1);
                    MsgBoxItem t_item2 = new MsgBoxItem();
                    t_item2._name = Singleton<CommonMsgConfig>.instance.GetString(1222);
                    t_item2._call_back = new UnityAction<MsgBoxData>((MsgBoxData msgData) =>
                    {

                    });
                    t_items.Add(t_item2);
                    GlobalFunction.ShowBox2(Singleton<CommonMsgConfig>.instance.GetString(1224), t_items, null);
                    return;
                }
            }
            //提交领取武将
            List<int> t_list = new List<int>() { t_item._pos };
            Proxy<ExpRoomProxy>.Instance.c2s_collect_train(t_list);
        }
        else//设置武将
        {
            // Remembers which position the chooser fills, then shows it.
            m_choose_pos = t_item._pos;
            m_is_show_choos_list = true;
            SetChooseList();
        }
    }

    /// <summary>
    /// The change button on an occupied slot opens the chooser for that position; the button is
    /// three levels below the middle_item.
    /// </summary>
    private void OnClickChangeItem(Button p_bt)
    {
        if (p_bt == null)
        {
            return;
        }
        middle_item t_item = p_bt.transform.parent.parent.parent.GetComponent<middle_item>();
        if (t_item == null)
        {
            return;
        }
        m_choose_pos = t_item._pos;
        m_is_show_choos_list = true;
        SetChooseList();
    }

    /// <summary>
    /// The unlock button is two levels below the middle_item. The price comes from the slot
    /// position's ExpTrain row, and gold is checked again at confirmation.
    /// </summary>
    private void OnClickDebLockItem(Button p_bt)
    {
        if (p_bt == null)
        {
            return;
        }
        middle_item t_item = p_bt.transform.parent.parent.GetComponent<middle_item>();
        if (t_item == null)
        {
            return;
        }
        TDStruct.ExpTrain t_lock_cfg = Singleton<ExpTrainConfig>.instance.GetExpTrainCfg(t_item._pos);
        GlobalFunction.ShowBox1(string.Format(Singleton<CommonMsgConfig>.instance.GetString(1225), t_lock_cfg.Buy_cost), 2, false, (MsgBoxData msgData) =>
        {
            if (Proxy<PlayerProxy>.Instance.PlayerInfo.Gold < t_lock_cfg.Buy_cost)
            {
                GlobalFunction.ShowBox1(Singleton<CommonMsgConfig>.instance.GetString(1226), 2, false, (MsgBoxData msg) =>
                {
                    GlobalFunction.ClosePanel("ui_common_box");
                    ui_shop.OpenPanel(null, ui_shop.shop_type.e_chong_zhi);
                }, (MsgBoxData msg) =>
                {
                    GlobalFunction.ClosePanel("ui_common_box");
                }, Singleton<CommonMsgConfig>.instance.GetString(94), Singleton<CommonMsgConfig>.instance.GetString(95), null, false, 0);
            }
            else
            {
                Proxy<ExpRoomProxy>.Instance.c2s_gold_unlock(t_item._pos);
                GlobalFunction.ClosePanel("ui_common_box");
            }
        }, (MsgBoxData msgData) =>
        {
            GlobalFunction.ClosePanel("ui_common_box");
        }, Singleton<CommonMsgConfig>.instance.GetString(96), Singleton<CommonMsgConfig>.instance.GetString(97), null, false, -1000);
    }

    /// <summary>
    /// The row's click target is two levels below the choose_item. Picking the partner already at
    /// the chosen position does nothing; any other pick sends put-on and closes the popup.
    /// </summary>
    private void OnClickBottomItem(Button p_bt)
    {
        if (p_bt == null)
        {
            return;
        }
        choose_item p_item = p_bt.transform.parent.parent.GetComponent<choose_item>();
        if (p_item == null)
        {
            return;
        }
        //检测当前武将是否为该位置已有武将
        p_train_pos t_train_pos = Proxy<ExpRoomProxy>.Instance.GetPosInfo(m_choose_pos);
        if (t_train_pos != null && t_train_pos.partner_unique_id != 0)
        {
            if (t_train_pos.partner_unique_id == p_item.m_partner_id)
            {
                return;
            }
        }

        m_choose_partner_id = p_item.m_partner_id;
        Proxy<ExpRoomProxy>.Instance.c2s_put_on(m_choose_pos, m_choose_partner_id, false);
        m_is_show_choos_list = false;
        SetChooseList();
    }

    private void OnClickFilter(Button p_bt)
    {
        if (p_bt == null)
        {
            return;
        }
        // The filter tab component sits directly on the button's parent.
        filter t_item = p_bt.transform.parent.GetComponent<filter>();
        if (t_item == null)
        {
            return;
        }
        ChooseFilter(t_item.quality);
    }
    #endregion

    #region{子级弹出框的数据}
    //中部容器
    public class middle_item : MonoBehaviour
    {
        //布局(有武将)
        public Transform b_partner_info;
        /// <summary>
        /// Shown in the occupied layout: the projected experience, the remaining time and the
        /// collect mark b_get_get.
        /// </summary>
        public Transform b_exp;
        public TextMeshProUGUI b_partner_exp;
        public Transform b_time;
        public TextMeshProUGUI b_partner_time;
        public Button b_click;
        public Image b_get_get;
        public Button b_change;
        /// <summary>
        /// Holds one child per animation id; SetCurAnima activates child id - 1.
        /// </summary>
        public Transform b_card;

        //布局(无武将)
        public Transform b_no_partner;
        public Button b_put;

        //布局(解锁)
        public Transform b_unlock;
        public TextMeshProUGUI b_lock_desc;
        public Transform b_cost;
        public Image b_cash_icon;
        public TextMeshProUGUI b_cash_num;
        public Button b_deblocking;

        //变量
        public long _id;
        /// <summary>
        /// One-based room position, also used as the key for the ExpTrain config.
        /// </summary>
        public int _pos;
        public int _set_time;
        public int _server_exp;//服务器的当前累计的经验
        public int _server_time;
        /// <summary>
        /// Recomputed each tick from time and bonuses; above 0, a click collects instead of opening
        /// the chooser.
        /// </summary>
        public int _get_exp;//预计可以获得的经验
        private int mainProgress;
        private int t_added;
        private float f_percent;
        /// <summary>
        /// Last drawn value; starts at -1 so the first SetTimeInfo always draws.
        /// </summary>
        private int _now_exp = -1;


        /// <summary>
        /// Unity runs this constructor when it creates the component, so the progress bonus is read
        /// once per clone and reused for as long as the pooled item lives.
        /// </summary>
        public middle_item()
        {
            mainProgress = Proxy<TriggerProxy>.Instance.GetCurrentProgress(0);
            t_added = Singleton<ExpUpConfig>.instance.GetAddedExp(mainProgress);
            int t_percent = Singleton<ExpUpConfig>.instance.GetAddedPercent(mainProgress);
            f_percent = t_percent / 100f;
        }

        /// <summary>
        /// Projects the position's experience from server time. For example, set_time 1000,
        /// Max_time 60 and cal_time 1600 give an end time of 4600 and 600 seconds already settled.
        /// At server time 2800, 1800 seconds remain, so 3600 - 600 - 1800 = 1200 seconds, or 20
        /// whole minutes, are new. With Exp 10, 50 percent and flat 2, each minute yields 17, so
        /// 340 is added to the settled experience, or 680 during double time.
        /// </summary>
        public void SetTimeInfo()
        {
            TDStruct.ExpTrain t_exp_trian = Singleton<ExpTrainConfig>.instance.GetExpTrainCfg(_pos);
            int t_end_time = _set_time + t_exp_trian.Max_time * 60;
            int t_total_time = _server_time - _set_time;//获得开始时长的时间戳
            int t_cur_time = t_end_time - Singleton<TimerManager>.instance.GetServerTime();//获取结束时长的时间戳
            // After the end time the remaining time is clamped to 0, so elapsed time, and with it
            // experience, stops at Max_time.
            if (t_cur_time < 0)
            {
                t_cur_time = 0;
            }
            int t_total = t_exp_trian.Max_time * 60 - t_total_time - t_cur_time;//已经过了多长时间
            // Whole minutes only; seconds past the last full minute add nothing yet.
            int t_total_exp = t_total / 60;

            int t_double = 1;
            int t_double_time = Proxy<ExpRoomProxy>.Instance.GetDoubleTime();
            // Double time doubles all unsettled minutes, including those earned before it was
            // bought.
            if (t_double_time > 0)
            {
                t_double = 2;
            }
            float f_remain = (float)(t_exp_trian.Exp * (1f + f_percent) + t_added) * t_double * t_total_exp;
            _get_exp = (int)f_remain;
            _get_exp += _server_exp;
            b_partner_time.text = GlobalFunction.GetSecondString(t_cur_time);
            if (t_cur_time == 0)
            {
                b_partner_time.text = string.Format("<color=#ff0000>{0}</color>", b_partner_time.text);
            }
            // The label and collect mark are redrawn only when the projection changes.
            if (_now_exp != _get_exp)
            {
                _now_exp = _get_exp;
                b_partner_exp.text = _get_exp.ToString();
                b_get_get.gameObject.SetActive(_get_exp > 0);
            }
        }

        /// <summary>
        /// 获取增加过经验后是否满级
        /// </summary>
        public bool IsLvMaxAfterAddExp()
        {
            // Tells OnClickMiddleItem whether collecting would take the partner past its cap. It
            // is true when the partner is already at the cap, or when the level for total plus
            // projected experience is above the cap; exactly reaching the cap returns false.
            if (_id <= 0)
            {
                return false;
            }
            PartnerInfo t_info = Proxy<PlayerProxy>.Instance.GetPartnerInfo(_id);
            int t_all = t_info.TotalExp + _get_exp;
            int t_cur_lv = Singleton<PartnerLvConfig>.instance.GetLevelByExp(t_all);
            int t_star_to_max = Singleton<PartnerStarLimitLvConfig>.instance.Get(t_info.star);//突破后顶级
            if (t_info.Level >= t_star_to_max)
            {
                return true;
            }
            if (t_cur_lv > t_star_to_max)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Activates only card child p_anima_id - 1; a value of 0 or -1 hides every card.
        /// </summary>
        public void SetCurAnima(int p_anima_id)
        {
            for (int i = 0; i < b_card.transform.childCount; i++)
            {
                if (p_anima_id == i + 1)
                {
                    b_card.transform.GetChild(i).gameObject.SetActive(true);
                }
                else
                {
                    b_card.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
        }
    }

    //两侧容器
    public class partner_item : MonoBehaviour
    {
        /// <summary>
        /// Root of the partner visuals; hidden when the position is empty.
        /// </summary>
        public Transform b_item;
        public Image b_hb_bg;
        public Mask b_mask;
        public YYRawImage b_hb_icon;
        public Transform b_gou_yu;
        public GridLayoutGroup b_unawake;
        public GridLayoutGroup b_awake;
        public TextMeshProUGUI b_hb_lv;
        /// <summary>
        /// Percentage text of the projected progress within the projected level.
        /// </summary>
        public TextMeshProUGUI b_exp_desc;
        /// <summary>
        /// Bar for projected progress after collection; b_exp_bar shows the progress the partner
        /// already has.
        /// </summary>
        public Image b_exp_up;
        public Image b_exp_bar;
        /// <summary>
        /// Shows "+N" levels to be gained, or "满" at the cap; SetTimeInfo parses its old value to
        /// decide whether to play the gain animation.
        /// </summary>
        public TextMeshProUGUI b_added_desc;
        public TextMeshProUGUI b_name;
        /// <summary>
        /// Unique id of the partner here, copied from the server; 0 or less means empty.
        /// </summary>
        public long _id;
        public int _pos;
        public int _set_time;
        public int _server_exp;//服务器的当前累计的经验
        public int _server_time;
        public int _get_exp;//预计可以获得的经验
        public int _defult_level;//初始的武将等级
        private int mainProgress;
        private int t_added;
        private float f_percent;
        /// <summary>
        /// Public so InitLeftRightGrid can reset it to -1 and force a redraw.
        /// </summary>
        public int _now_exp = -1;

        public partner_item()
        {
            mainProgress = Proxy<TriggerProxy>.Instance.GetCurrentProgress(0);
            t_added = Singleton<ExpUpConfig>.instance.GetAddedExp(mainProgress);
            int t_percent = Singleton<ExpUpConfig>.instance.GetAddedPercent(mainProgress);
            f_percent = t_percent / 100f;
        }

        /// <summary>
        /// Uses the same time projection as middle_item.SetTimeInfo, then stores the result in
        /// m_dic_exp on every call, even when nothing is redrawn. Level text and bars are rebuilt
        /// only when the projection changes.
        /// </summary>
        public void SetTimeInfo()
        {
            TDStruct.ExpTrain t_exp_trian = Singleton<ExpTrainConfig>.instance.GetExpTrainCfg(_pos);
            int t_end_time = _set_time + t_exp_trian.Max_time * 60;
            int t_total_time = _server_time - _set_time;//获得开始时长的时间戳
            int t_cur_time = t_end_time - Singleton<TimerManager>.instance.GetServerTime();//获取结束时长的时间戳
            if (t_cur_time < 0)
            {
                t_cur_time = 0;
            }
            int t_total = t_exp_trian.Max_time * 60 - t_total_time - t_cur_time;//已经过了多长时间
            int t_total_exp = t_total / 60;
            int t_double = 1;
            int t_double_time = Proxy<ExpRoomProxy>.Instance.GetDoubleTime();
            if (t_double_time > 0)
            {
                t_double = 2;
            }
            float f_remain = (float)(t_exp_trian.Exp * (1f + f_percent) + t_added) * t_double * t_total_exp;
            _get_exp = (int)f_remain;
            _get_exp += _server_exp;
            // An empty position always counts as 0, so it never enables one-key collect.
            if (_id != 0)
            {
                ui_exp_room.m_dic_exp[_pos] = _get_exp;
            }
            else
            {
                ui_exp_room.m_dic_exp[_pos] = 0;
            }
            if (_now_exp != _get_exp)
            {
                _now_exp = _get_exp;
                if (_id == 0)
                {
                    return;
                }
                PartnerInfo t_info = Proxy<PlayerProxy>.Instance.GetPartnerInfo(_id);
                if (t_info == null)
                {
                    Debug.LogError(Singleton<CommonMsgConfig>.instance.GetString(1209));
                    return;
                }
                // Level the partner would reach after collecting everything projected.
                int t_all = t_info.TotalExp + _get_exp;
                int t_cur_lv = Singleton<PartnerLvConfig>.instance.GetLevelByExp(t_all);
                int t_star_to_max = Singleton<PartnerStarLimitLvConfig>.instance.Get(t_info.star);//突破后顶级
                int t_last_text = -1;
                // Int32.TryParse writes 0 when it fails, so an earlier "满" or an empty label
                // counts as 0. "+3" parses as 3 because a leading sign is allowed.
                Int32.TryParse(b_added_desc.text, out t_last_text);
                if (t_cur_lv >= t_star_to_max)
                {
                    b_added_desc.text = "满";
                }
                else
                {
                    b_added_desc.text = "+" + (t_cur_lv - t_info.Level);
                }
                int t_new_text = -1;
                Int32.TryParse(b_added_desc.text, out t_new_text);
                // The gain animation plays only when the number of levels to be gained goes up.
                // For example, "+1" then "+2" plays it, while "+2" then "满" does not.
                if (t_last_text != -1 && t_new_text > t_last_text)
                {
                    Animation t_anim = b_added_desc.transform.GetChild(0).GetComponent<Animation>();
                    t_anim.Play();
                }
                if (t_info.Level < t_star_to_max)
                {
                    int t_all_lv = t_info.Level;
                    if (t_info.Level != t_cur_lv)
                    {
                        t_all_lv = t_cur_lv;
                    }
                    // If the projected level lands exactly on the cap, both bars and the
                    // percentage show zero.
                    if (t_all_lv == t_star_to_max)
                    {
                        b_exp_up.fillAmount = 0;
                        b_exp_bar.fillAmount = 0;
                        b_exp_desc.text = "0%";
                    }
                    else
                    {
                        int t_next_exp = Singleton<PartnerLvConfig>.instance.GetLevelExp(t_all_lv + 1);
                        int t_lv_exp = Singleton<PartnerLvConfig>.instance.GetLevelExp(t_all_lv);
                        // Progress within the projected level. For example, with 1000 experience
                        // to reach that level, 1500 for the next and a total of 1200, the fill is
                        // 200 / 500 = 0.4 and the text is "40%".
                        int t_other_exp = t_all - t_lv_exp;
                        int t_other_all = t_next_exp - t_lv_exp;
                        b_exp_up.fillAmount = (float)t_other_exp / (float)t_other_all;
                        int t_current_percent = (int)(b_exp_up.fillAmount * 100);
                        b_exp_desc.text = t_current_percent + "%";
                        // The current-progress bar is drawn only when no level would be gained;
                        // otherwise it is emptied so only the projected bar shows.
                        if (t_info.Level == t_cur_lv)
                        {
                            int t_self_lv = t_info.Level;
                            int t_self_next = Singleton<PartnerLvConfig>.instance.GetLevelExp(t_self_lv + 1);
                            int t_self_lv_exp = Singleton<PartnerLvConfig>.instance.GetLevelExp(t_self_lv);
                            int t_self_other_exp = t_info.TotalExp - t_self_lv_exp;
                            int t_self_other_all = t_self_next - t_self_lv_exp;
                            b_exp_bar.fillAmount = (float)t_self_other_exp / (float)t_self_other_all;
                        }
                        else
                        {
                            b_exp_bar.fillAmount = 0;
                        }
                    }

                }
                else
                {
                    b_exp_up.fillAmount = 0;
                    b_exp_bar.fillAmount = 0;
                    b_exp_desc.text = "0%";
                }
            }
        }

        //完成特效
        public void ShowEffect()
        {
            // Plays the collection animation. It adds two waits: one is released after 1.1 seconds
            // by the timer below, and the other by EffectFinish when the bar tween ends.
            PartnerInfo t_target_info = Proxy<PlayerProxy>.Instance.GetPartnerInfo(_id);
            if (t_target_info == null)
            {
                Debug.LogError(Singleton<CommonMsgConfig>.instance.GetString(1210));
                return;
            }
            Main.AddWaitOther();
            Main.AddWaitOther();
            Singleton<TimerManager>.instance.AddTimerAction(1.1f, (System.Object p_obj) =>
            {
                Main.SubWaitOther();
            }, null);
            Transform t_exp_anim = b_exp_bar.transform.parent.Find("e_ui_jingyantiao");
            t_exp_anim.gameObject.SetActive(true);
            Transform t_exp_bar_anim = b_exp_bar.transform.parent.Find("e_ui_jingyantiao_yidong");
            t_exp_bar_anim.gameObject.SetActive(true);
            int t_length = 140;
            Vector3 t_defult_vec = t_exp_bar_anim.localPosition;
            // The moving glow spans 140 units centered on the bar: fill 0 maps to -70 and fill 1
            // to +70. For example, fill 0.25 gives -35. Even positions are on the right side and
            // are mirrored by negating x.
            t_defult_vec.x = t_length * b_exp_bar.fillAmount - 70f;
            if (_pos % 2 == 0)
            {
                t_defult_vec.x *= -1f;
            }
            t_exp_bar_anim.localPosition = t_defult_vec;
            Vector3 t_target_vec = t_exp_bar_anim.localPosition;
            t_target_vec.x = t_length * b_exp_up.fillAmount - 70f;
            if (_pos % 2 == 0)
            {
                t_target_vec.x *= -1f;
            }
            // If the level differs from the one captured at build time, the glow and bar first run
            // to full in 0.5 seconds, then restart from empty and run to the new fill in another
            // 0.5 seconds. Otherwise a single 1-second run goes straight to the new fill.
            if (t_target_info.Level != _defult_level)
            {
                t_target_vec.x = 70f;
                if (_pos % 2 == 0)
                {
                    t_target_vec.x *= -1f;
                }
                Tweener _tween = t_exp_bar_anim.DOLocalMove(t_target_vec, 0.5f);
                _tween.SetEase(Ease.Linear);
                _tween.OnComplete(() =>
                {
                    _tween.Kill();
                    t_defult_vec.x = -70f;
                    if (_pos % 2 == 0)
                    {
                        t_defult_vec.x *= -1f;
                    }
                    // The target is read again when the first half ends, so it uses b_exp_up's
                    // fill at that moment.
                    t_target_vec.x = t_length * b_exp_up.fillAmount - 70f;
                    if (_pos % 2 == 0)
                    {
                        t_target_vec.x *= -1f;
                    }
                    t_exp_bar_anim.localPosition = t_defult_vec;
                    _tween = t_exp_bar_anim.DOLocalMove(t_target_vec, 0.5f);
                    _tween.SetEase(Ease.Linear);
                    _tween.OnComplete(() =>
                    {
                        if (t_exp_bar_anim != null)
                        {
                            t_exp_bar_anim.gameObject.SetActive(false);
                        }
                        if (t_exp_anim != null)
                        {
                            t_exp_anim.gameObject.SetActive(false);
                        }
                        _tween.Kill();

                    });
                });
                // This bar tween chain, not the glow tween, ends with EffectFinish, which releases
                // the second wait and triggers the rebuild.
                float target = 1f;
                Tweener t_bar_tween = DOTween.To(() => b_exp_bar.fillAmount, value => b_exp_bar.fillAmount = value, target, 0.5f);
                t_bar_tween.onComplete = (() =>
                {
                    t_bar_tween.Kill();
                    target = b_exp_up.fillAmount;
                    b_exp_bar.fillAmount = 0;
                    t_bar_tween = DOTween.To(() => b_exp_bar.fillAmount, value => b_exp_bar.fillAmount = value, target, 0.5f);
                    t_bar_tween.onComplete = (() =>
                    {
                        t_bar_tween.Kill();
                        EffectFinish();
                    });
                });
            }
            else
            {
                Tweener _tween = t_exp_bar_anim.DOLocalMove(t_target_vec, 1);
                _tween.SetEase(Ease.Linear);
                _tween.OnComplete(() =>
                {
                    if (t_exp_bar_anim != null)
                    {
                        t_exp_bar_anim.gameObject.SetActive(false);
                    }
                    if (t_exp_anim != null)
                    {
                        t_exp_anim.gameObject.SetActive(false);
                    }
                    _tween.Kill();
                
                });
                float target = b_exp_up.fillAmount;
                Tweener t_bar_tween = DOTween.To(() => b_exp_bar.fillAmount, value => b_exp_bar.fillAmount = value, target, 1f);
                t_bar_tween.onComplete = (() =>
                {
                    t_bar_tween.Kill();
                    EffectFinish();
                });
            }
            // Below the cap, the level label counts up from the build-time level to the current
            // level over 0.8 seconds.
            int t_max_lv = Singleton<PartnerStarLimitLvConfig>.instance.Get(t_target_info.star);
            if (t_target_info.Level < t_max_lv && t_target_info.Level != _defult_level)
            {
                int level_now = _defult_level;
                DOTween.To(() => level_now, value => { level_now = value; b_hb_lv.text = level_now.ToString(); }, t_target_info.Level, 0.8f);
            }
        }

        /// <summary>
        /// Zeroes this position's entry in m_dic_exp so one-key collect hides until the next
        /// projection, releases the wait added by ShowEffect, and asks the panel to rebuild from
        /// the cache.
        /// </summary>
        private void EffectFinish()
        {
            ui_exp_room.m_dic_exp[_pos] = 0;
            Main.SubWaitOther();
            //处理完后立刻刷新经验
            GlobalFunction.SendNotification(ENotificationIDs.ui_exp_room_refresh, null);
        }
    }

    //筛选容器
    public class filter : MonoBehaviour
    {
        public Button b_normal;
        public TextMeshProUGUI b_sxtext;
        public Button b_choose;
        public TextMeshProUGUI b_sxchoosetext;
        /// <summary>
        /// Quality this tab filters on, from 1 to 5, as set by InitFilterGrid.
        /// </summary>
        public int quality;
    }

    //选择界面容器
    public class choose_item : MonoBehaviour
    {
        public Button b_click;
        public YYRawImage b_Icon;
        public Image b_quality;
        public TextMeshProUGUI b_lv;
        public Image b_exping;
        public Transform b_gou_yu;
        public GridLayoutGroup b_unawake;
        public GridLayoutGroup b_awake;
        public Image b_exp_bar;
        public TextMeshProUGUI b_exp_desc;
        /// <summary>
        /// Unique id of the partner this row shows; OnClickBottomItem reads it to put the partner
        /// in the chosen position.
        /// </summary>
        public long m_partner_id;
        PartnerInfo mInfo;

        /// <summary>
        /// Fills a chooser row: quality frame, head icon from the current skin, level, stars, and
        /// progress within the current level. For example, with 1000 experience to reach the
        /// current level, 1500 for the next and a total of 1250, the bar is 0.5 and the text is
        /// "50%". A long press of 0.8 seconds opens the partner info panel.
        /// </summary>
        public void SetItemInfo(PartnerInfo t_info)
        {
            mInfo = t_info;
            TDStruct.PartnerSkin t_partnet_skin = Singleton<PartnerSkinConfig>.instance.Get(t_info._curSkin);
            GlobalFunction.ChangeSprite(b_quality, GlobalFunction.GetHeadQualityBg(t_info.cfg.Quality));
            GlobalFunction.ChangeRawImage(b_Icon, string.Format("headicon/{0}.png", t_partnet_skin.Icon));
            b_lv.text = t_info.Level.ToString();
            b_gou_yu.gameObject.SetActive(true);
            GlobalFunction.SetPartnerStar(b_gou_yu.transform, t_info);
            int t_lv = t_info.Level;
            int t_next = Singleton<PartnerLvConfig>.instance.GetLevelExp(t_lv + 1);
            int t_lvExp = Singleton<PartnerLvConfig>.instance.GetLevelExp(t_lv);
            int t_other = t_info.TotalExp - t_lvExp;
            int t_otherall = t_next - t_lvExp;
            b_exp_bar.fillAmount = (float)t_other / (float)t_otherall;
            int current_percent = (int)(b_exp_bar.fillAmount * 100);
            b_exp_desc.text = current_percent + "%";
            m_partner_id = t_info.id;
            Utility.AddLongPressEvent(b_click.gameObject, OnLongPress, 0.8f, true, 1);
        }
           
        private void OnLongPress()
        {
            ui_arena_partnerinformation.OpenPartnerPanel(mInfo.Partner);
        }
    }

    //存储武将动画数据
    private class person_anima
    {
        /// <summary>
        /// Partner whose slot last received an animation; 0 marks the entry free, and its _anima_id
        /// then no longer blocks other slots.
        /// </summary>
        public long _partner_id;
        public int _anima_id;
    }
    #endregion
}
