/*
 * Builds and runs a full-screen shop panel. A static opener first makes sure a product list has
 * been requested. The panel then fills a right-hand tab column, a top currency bar, an optional
 * bottom sub-tab row, and either a skin grid or a list of titled sections of product cells, all
 * read from the ShopProxy product cache. Every spawned element comes from one of six pool groups
 * created in PoolCreate, so PoolCreate must run before any Set* method, and PoolDelete tears the
 * groups down on destroy. m_now_type and m_now_child_type choose what is shown; clicks and the
 * ui_shop_refresh notification change them and call SetPanelData to rebuild. Scroll is tracked in
 * Cur_grid_pos and copied into m_last_pos before each rebuild so a queued callback can restore it,
 * while a looping timer rewrites countdown text and static helpers turn product limits, end times,
 * icons and quality into display strings and a can-buy flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;
using PoolManager;
using NetProtocal;
using TDStruct;
using Assets.Game;
using Assets.Game.Proxy.Player;

/// <summary>
/// Overrides the BaseUIPanel hooks SetPanlAttribite, AddComponentEvents, RegNotifacationAndHandler,
/// OnRefreshPanel and OnDestroy; OnRefreshPanel creates the pools and then draws the panel through
/// InitPanel.
/// </summary>
internal class ui_shop : BaseUIPanel
{
    //关闭
    private Button b_close;

    //底边
    private Transform b_bottom;

    //下方子类型滚动条
    private GridLayoutGroup b_child_type_grid;

    //右边
    private Transform b_right;

    //右边类型滚动条
    private GridLayoutGroup b_type_grid;

    //顶点
    private Transform b_top;

    //顶部消耗滚动条
    private GridLayoutGroup b_cost_grid;

    //其他类型的滚动窗体
    private ScrollRect b_other;

    //其他类型的垂直布局
    private Transform b_vertical_grid;

    //皮肤滚动窗体
    private ScrollRect b_skin;

    //皮肤布局
    private GridLayoutGroup b_skin_grid;

    //无皮肤提示
    private TextMeshProUGUI b_no_skin_tips;

    //右下角小标点
    private Image b_point;

    //其他类型的水平布局
    private horizontal_item b_t_horizontal_item;

    //皮肤
    private skin_item b_t_skin_item;


    //顶部模板
    private cost_item b_t_cost_item;

    //右边模板
    private type_item b_t_type_item;


    //底边模板
    private child_type_item b_t_child_type_item;

    //垂直预设
    private vertical_item b_t_vertical_item;

    //当前的类型
    private shop_type m_now_type = shop_type.e_tui_jian;

    //底部下的类型
    private shop_child_type m_now_child_type = shop_child_type.e_ling_fu;

    //下边默认选项
    private int m_bottom_index = 0;

    //其他的grid的安全的位置
    private float m_cur_grid_pos = 0;

    //皮肤的grid的安全的位置
    private float m_defult_select_pos = 0;

    //最后记录的位置
    private float m_last_pos = 0;

    //垂直的物品池
    private PoolGroup m_shop_vertical_group;
    /// <summary>
    /// The only prefab pool in the vertical group. Its prefab is the section template
    /// b_t_vertical_item, and Spawn calls pass that same template transform to pick this pool.
    /// </summary>
    private PrefabPool m_shop_vertical_pool;

    //水平的物品池
    private PoolGroup m_shop_horizontal_group;
    /// <summary>
    /// Pool for product cells, keyed by the b_t_horizontal_item template; each cell is spawned into
    /// the grid of its section.
    /// </summary>
    private PrefabPool m_shop_horizontal_pool;

    //右边的物品池
    private PoolGroup m_shop_right_group;
    /// <summary>
    /// Pool for the right-hand tab buttons, keyed by b_t_type_item.
    /// </summary>
    private PrefabPool m_shop_right_pool;

    //底部的物品池
    private PoolGroup m_shop_bottom_group;
    /// <summary>
    /// Pool for the bottom sub-tab buttons, keyed by b_t_child_type_item; it is used only while the
    /// purchase tab is shown.
    /// </summary>
    private PrefabPool m_shop_bottom_pool;

    //顶部的消耗池
    private PoolGroup m_shop_cost_group;
    /// <summary>
    /// Pool for the top currency entries, keyed by b_t_cost_item.
    /// </summary>
    private PrefabPool m_shop_cost_pool;

    //皮肤的消耗池
    private PoolGroup m_shop_skin_group;
    /// <summary>
    /// Pool for skin cells, keyed by b_t_skin_item; it is filled only by SetSkinPanel.
    /// </summary>
    private PrefabPool m_shop_skin_pool;

    //临时的使用
    private bool t_show_point = false;

    //当前的行数
    private int t_row_count;

    //定时器id
    private int m_timer_id;

    //开启界面的数据结构
    public class ShopOpenData
    {
        //物品类型
        public shop_type _type;

        //界面参数
        public int _para;
    }

    /// <summary>
    /// Static entry point. body may be a ShopOpenData or a shop_type and reaches OnRefreshPanel
    /// through the open message. The asset bundle name and the panel name are both the literal
    /// ui_shop.
    /// </summary>
    public static void OpenPanel(Action<GameObject, object> openedHandle = null, System.Object body = null)
    {
        string ABName = "ui_shop";
        OpenPanelMsg parm = new OpenPanelMsg
        {
            Depth = 0,
            IsFullScreen = true,
            ABName = ABName,
            PanelName = ABName,
            OpenedHandle = openedHandle,
            Body = body,
            IsInStack = true,
        };

        // The open runs inside LoginProxy.DoNetworkAction. If no product cache exists yet, the
        // product request is sent and the panel opens straight after. The first draw can therefore
        // find no cache, and then SetSkinPanel and SetOtherPanel return early and leave the
        // content area empty.
        Proxy<LoginProxy>.Instance.DoNetworkAction(
            delegate (object obj)
            {
                if (Proxy<ShopProxy>.Instance.GetShopCacheData() == null)
                {
                    //请求商店列表
                    Proxy<ShopProxy>.Instance.c2s_get_products();
                }

                GlobalFunction.OpenPanel(parm);
            }, null);
    }

    public override void SetPanlAttribite()
    {
        // For this class GetType().ToString() gives ui_shop, the same name OpenPanel uses for the
        // bundle and the panel.
        PanelName = GetType().ToString();

        IsInStack = true;
    }

    public override void AddComponentEvents()
    {
        Utility.AddButtonEvent(b_close, OnClickClose);
        // Both scroll views share one listener and therefore one Cur_grid_pos. SetSkinPanel and
        // SetOtherPanel each activate one view and deactivate the other.
        b_other.onValueChanged.AddListener(onValueChanged);
        b_skin.onValueChanged.AddListener(onValueChanged);
    }

    public override void RegNotifacationAndHandler()
    {
        // ui_shop_refresh may carry a shop_type to switch tabs (ClickTopButton sends it with
        // e_chong_zhi). shop_top_refresh redraws only the currency bar, and ALL_INFO_UPDATE sends
        // the product request again.
        RegNotifacationAndHandler(ENotificationIDs.ui_shop_refresh, OnShopRefresh);
        RegNotifacationAndHandler(ENotificationIDs.shop_top_refresh, OnShopTopRefresh);
        RegNotifacationAndHandler(ENotificationIDs.ALL_INFO_UPDATE, OnReconnect);
    }

    public override void OnRefreshPanel(object obj)
    {
        // A ShopOpenData sets both the tab and m_defult_select_pos, which SetSkinPanel compares
        // with skin ids. Any other non-null body is unboxed as shop_type. A null body keeps the
        // field defaults: the recommended tab and no preselection.
        if (obj != null)
        {
            if (obj is ShopOpenData)
            {
                ShopOpenData t_data = obj as ShopOpenData;
                m_now_type = t_data._type;
                m_defult_select_pos = t_data._para;
            }
            else
            {
                m_now_type = (shop_type)obj;
            }
        }

        // The pools must exist before InitPanel, because every Set* method despawns and spawns
        // through them.
        PoolCreate();
        InitPanel();
    }

    public override void OnRestoreUI()
    {
        Proxy<LoginProxy>.Instance.NeedNetwork = true;
    }

    public override void OnDestroy()
    {
        Main.SubEventSystemCount();
        // Removes the loop timer started in InitPanel before the six pool groups are destroyed.
        StopTimer();
        PoolDelete();
        base.OnDestroy();
    }

    /// <summary>
    /// Scroll position stored as 0 at the top and 1 at the bottom, the inverse of the ScrollRect's
    /// vertical normalized position. onValueChanged writes it, and so does the skin preselection in
    /// SetSkinPanel.
    /// </summary>
    public float Cur_grid_pos
    {
        get { return m_cur_grid_pos; }
        set { m_cur_grid_pos = value; }
    }

    #region 池的创建和删除
    /// <summary>
    /// 池的创建
    /// </summary>
    private void PoolCreate()
    {
        //垂直
        m_shop_vertical_group = PoolManager.PoolManager.groups.Create("shop_v");
        // Each of the six blocks creates a named group and then one PrefabPool whose prefab is a
        // template wired into the panel. The names used are shop_v, shop_h, shop_r, shop_b,
        // shop_cost and shop_skin.
        m_shop_vertical_pool = new PrefabPool();
        m_shop_vertical_pool.logMessages = false;
        m_shop_vertical_pool.prefab = b_t_vertical_item.transform;
        m_shop_vertical_group.CreatePool(m_shop_vertical_pool);

        //水平
        m_shop_horizontal_group = PoolManager.PoolManager.groups.Create("shop_h");
        m_shop_horizontal_pool = new PrefabPool();
        m_shop_horizontal_pool.logMessages = false;
        m_shop_horizontal_pool.prefab = b_t_horizontal_item.transform;
        m_shop_horizontal_group.CreatePool(m_shop_horizontal_pool);

        //右边
        m_shop_right_group = PoolManager.PoolManager.groups.Create("shop_r");
        m_shop_right_pool = new PrefabPool();
        m_shop_right_pool.logMessages = false;
        m_shop_right_pool.prefab = b_t_type_item.transform;
        m_shop_right_group.CreatePool(m_shop_right_pool);

        //底边
        m_shop_bottom_group = PoolManager.PoolManager.groups.Create("shop_b");
        m_shop_bottom_pool = new PrefabPool();
        m_shop_bottom_pool.logMessages = false;
        m_shop_bottom_pool.prefab = b_t_child_type_item.transform;
        m_shop_bottom_group.CreatePool(m_shop_bottom_pool);

        //顶部
        m_shop_cost_group = PoolManager.PoolManager.groups.Create("shop_cost");
        m_shop_cost_pool = new PrefabPool();
        m_shop_cost_pool.logMessages = false;
        m_shop_cost_pool.prefab = b_t_cost_item.transform;
        m_shop_cost_group.CreatePool(m_shop_cost_pool);

        //皮肤
        m_shop_skin_group = PoolManager.PoolManager.groups.Create("shop_skin");
        m_shop_skin_pool = new PrefabPool();
        m_shop_skin_pool.logMessages = false;
        m_shop_skin_pool.prefab = b_t_skin_item.transform;
        m_shop_skin_group.CreatePool(m_shop_skin_pool);
    }

    /// <summary>
    /// 池的删除
    /// </summary>
    private void PoolDelete()
    {
        // Each group is null-checked, so teardown still runs if PoolCreate never did, for example
        // when the panel is destroyed before OnRefreshPanel.
        if (m_shop_vertical_group != null)
        {
            m_shop_vertical_group.Destroy();
        }

        if (m_shop_horizontal_group != null)
        {
            m_shop_horizontal_group.Destroy();
        }

        if (m_shop_right_group != null)
        {
            m_shop_right_group.Destroy();
        }

        if (m_shop_bottom_group != null)
        {
            m_shop_bottom_group.Destroy();
        }

        if (m_shop_cost_group != null)
        {
            m_shop_cost_group.Destroy();
        }

        if (m_shop_skin_group != null)
        {
            m_shop_skin_group.Destroy();
        }
    }
    #endregion

    #region 监听
    /// <summary>
    /// 接收商店刷新消息
    /// </summary>
    private void OnShopRefresh(INotification notification)
    {
        // A null body keeps the current tab; otherwise the body is cast to shop_type. The right
        // column is rebuilt first so its highlight follows m_now_type, then the content. The top
        // bar is left as it is.
        if (notification.Body != null)
        {
            m_now_type = (shop_type)notification.Body;
        }

        SetRightPanel();
        SetPanelData();
    }

    /// <summary>
    /// 接收顶部刷新消息
    /// </summary>
    private void OnShopTopRefresh(INotification notification)
    {
        SetTopPanel();
    }

    /// <summary>
    /// 断线重连刷新,连接之后会直接发送获取消息
    /// </summary>
    /// <param name="notification"></param>
    private void OnReconnect(INotification notification)
    {
        // Only sends the product request; this handler does not redraw anything.
        Proxy<ShopProxy>.Instance.c2s_get_products();
    }

    #endregion

    #region 比需要的逻辑
    /// <summary>
    /// 初始化界面
    /// </summary>
    private void InitPanel()
    {
        //顶部
        SetTopPanel();

        //右边
        SetRightPanel();

        //数据
        SetPanelData();

        //定时刷新
        TimerPanel();
    }

    /// <summary>
    /// 数据首先都获取，然后进行设置界面内容
    /// </summary>
    private void SetPanelData()
    {
        // Only e_pi_fu uses the skin grid; every other tab, recharge included, uses the sectioned
        // list. The top bar is hidden only for recharge. The bottom sub-tabs are shown only for
        // e_gou_mai, where SetBottomPanel rebuilds them and reapplies m_bottom_index.
        if (m_now_type == shop_type.e_pi_fu)
        {
            SetSkinPanel();
        }
        else
        {
            SetOtherPanel();
        }

        //关闭顶点，充值不需要显示顶部
        b_top.gameObject.SetActive(m_now_type != shop_type.e_chong_zhi);

        //如果是购物，显示子类型
        if (m_now_type == shop_type.e_gou_mai)
        {
            b_bottom.gameObject.SetActive(true);
            SetBottomPanel();
        }
        else
        {
            b_bottom.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 设置皮肤界面
    /// </summary>
    private void SetSkinPanel()
    {
        // The scroll position is captured before the content is rebuilt, and the queued callback
        // at the end restores from m_last_pos. The skin preselection further down writes
        // Cur_grid_pos after this capture, so it changes the value captured by a later rebuild,
        // not this one.
        m_last_pos = Cur_grid_pos;
        b_skin.gameObject.SetActive(true);
        b_other.gameObject.SetActive(false);

        //首先判断数据
        s2c_get_products t_shop_info = Proxy<ShopProxy>.Instance.GetShopCacheData();
        // Without a cache the method stops right after switching views, before any despawn.
        if (t_shop_info == null)
        {
            return;
        }

        // GetListChild maps e_pi_fu to the single child type e_pi_fu, so GetList returns one list
        // for the skin tab. Any other count stops the method here.
        List<List<p_product_info>> t_infos = GetList(m_now_type);
        if (t_infos.Count != 1)
        {
            return;
        }

        List<p_product_info> t_cur_infos = t_infos[0];
        // Sorts ascending by rank, so rank 1 comes before rank 5. Sort reorders in place the list
        // GetListByType built.
        t_cur_infos.Sort((a, b) =>
        {
            return a.rank - b.rank;
        });

        //清除池
        m_shop_skin_group.DespawnAll();

        // One cell per product. The row math below assumes four cells per grid row.
        for (int i = 0; i < t_cur_infos.Count; i++)
        {
            // The template transform is the key into the skin pool. SetParent with
            // worldPositionStays false keeps local layout values, and SetAsLastSibling keeps grid
            // order equal to the sorted order.
            skin_item t_t_skin_item = m_shop_skin_group.Spawn(b_t_skin_item.transform, b_skin_grid.transform).GetComponent<skin_item>();
            t_t_skin_item.transform.SetParent(b_skin_grid.transform, false);
            t_t_skin_item.transform.SetAsLastSibling();

            string t_half_path = string.Empty;
            // Only the first detail entry is read. Partner skins and major skins come from
            // different configs, but both supply Imagehalf. A missing config entry skips the rest
            // of the setup for that cell, and any other detail type leaves the path empty.
            if (t_cur_infos[i].detail[0].type == e_detail_type.partner_skin)
            {
                PartnerSkin t_skin = Singleton<PartnerSkinConfig>.instance.Get(t_cur_infos[i].detail[0].id);
                if (t_skin == null)
                {
                    continue;
                }

                t_half_path = t_skin.Imagehalf;
            }
            else if (t_cur_infos[i].detail[0].type == e_detail_type.major_skin)
            {
                MajorSkin t_skin = Singleton<ActorSkinConfig>.instance.Get(t_cur_infos[i].detail[0].id);
                if (t_skin == null)
                {
                    continue;
                }
                t_half_path = t_skin.Imagehalf;
            }

            t_t_skin_item.b_skin_title.text = t_cur_infos[i].name;
            t_t_skin_item.b_skin_price.text = t_cur_infos[i].cost.price.ToString();
            // The portrait path is built as lihui/{Imagehalf}.png.
            GlobalFunction.ChangeRawImage(t_t_skin_item.b_lihui, string.Format("lihui/{0}.png", t_half_path));
            // The currency icon comes from ui_shop_skin.GetCostIcon, keyed by the product's
            // cost_type, not from this class's own GetCostIcon.
            GlobalFunction.ChangeSprite(t_t_skin_item.b_skin_cost_type, ui_shop_skin.GetCostIcon(t_cur_infos[i].cost.cost_type));
            t_t_skin_item._product_id = t_cur_infos[i].product_id;
            Utility.SetButtonEvent(t_t_skin_item.b_lihui_icon, OnClickShopSkinItem);
            // A value of 0 means no preselection. On a match, the row of index i divided by the
            // product count is stored. With i = 9 and 12 products, integer division gives 9 / 4 =
            // 2, then 2 / 12 ≈ 0.167.
            if (m_defult_select_pos != 0)
            {
                if (t_cur_infos[i].detail[0].id == m_defult_select_pos)
                {
                    float t_number = i / 4;
                    Cur_grid_pos = t_number / t_cur_infos.Count;
                }
            }
        }

        // The "no skin" tip is shown only when the sorted list is empty.
        b_no_skin_tips.gameObject.SetActive(t_cur_infos.Count == 0);
        int s_count = t_cur_infos.Count;
        // Row count at four per row, rounded up: 9 skins give 9 / 4 + 1 = 3, 8 give 2 + 1 - 1 = 2,
        // and 0 give 0. onValueChanged reads the result through t_row_count.
        int lines = 0;
        if (s_count > 0)
        {
            lines = s_count / 4 + 1;
            if (s_count % 4 == 0)
            {
                lines -= 1;
            }
        }
        t_row_count = lines;

        // Restoring the scroll is queued on the timer manager with a frame count of 1. The lambda
        // reads m_last_pos when it runs, not when it is queued. So if a caller changes m_last_pos
        // after this method returns, as OnClickRightItem does, and the callback has not yet run,
        // the restored position changes.
        Singleton<TimerManager>.instance.AddFrameTimerAction(1, (a) =>
        {
            //刷新的时候修订位置，设置到最后面
            float t_move_pos = 1 - m_last_pos;
            if (t_move_pos < 0)
            {
                t_move_pos = 0;
            }

            if (t_move_pos > 1)
            {
                t_move_pos = 1;
            }

            b_skin.normalizedPosition = new Vector2(0, t_move_pos);
        }, null, false);
    }

    /// <summary>
    /// 设置其他类型的界面
    /// </summary>
    private void SetOtherPanel()
    {
        // Same capture as in SetSkinPanel. t_row_count is reset here because the section loop adds
        // each section's rows to it.
        m_last_pos = Cur_grid_pos;
        t_row_count = 0;
        b_skin.gameObject.SetActive(false);
        b_other.gameObject.SetActive(true);

        //首先判断数据
        s2c_get_products t_shop_info = Proxy<ShopProxy>.Instance.GetShopCacheData();
        // Without a cache the method returns before the old sections and cells are despawned.
        if (t_shop_info == null)
        {
            return;
        }

        //结果显示垂直的类型
        m_shop_vertical_group.DespawnAll();

        //结果显示水平的类型
        m_shop_horizontal_group.DespawnAll();

        //获取垂直的类型数
        List<shop_child_type> t_vertical_types = GetListChild(m_now_type);

        //根据子类型进行获取其他类型
        List<List<p_product_info>> t_infos = GetList(m_now_type);

        // t_infos and t_vertical_types both come from GetListChild in the same order, so index j
        // picks the products and the title of the same child type. A tab with no case in
        // GetListChild produces no sections.
        for (int j = 0; j < t_infos.Count; j++)
        {
            List<p_product_info> t_cur_infos = t_infos[j];

            //根据规则排序
            t_cur_infos.Sort((a, b) =>
            {
                return a.rank - b.rank;
            });

            //spawn一个垂直的
            vertical_item t_t_vertical_item = m_shop_vertical_group.Spawn(b_t_vertical_item.transform, b_vertical_grid).GetComponent<vertical_item>();
            // Each section is reparented under the vertical layout and moved to the end, so
            // sections appear in child-type order.
            t_t_vertical_item.transform.SetParent(b_vertical_grid, false);
            t_t_vertical_item.transform.SetAsLastSibling();

            //垂直预设中的水平的个数，目前垂直预设上只有一个水平装备预设
            int t_count = t_cur_infos.Count;

            //计算多少行
            int t_v_row_count = 0;
            // Rows are rounded up at four items per row: 5 items give 5 / 4 + 1 = 2, 4 items give
            // 1 + 1 - 1 = 1, and 0 items give 0.
            if (t_count > 0)
            {
                t_v_row_count = t_count / 4 + 1;

                if (t_count % 4 == 0) //如果正好填满整行
                {
                    t_v_row_count -= 1;
                }
            }

            //统计总共行数，充值会用到
            this.t_row_count += t_v_row_count;

            //设置垂直预设的高度
            RectTransform t_vertical_item_rect = (t_t_vertical_item.transform as RectTransform);
            Vector2 t_vt2 = Vector2.zero;
            t_vt2.x = t_vertical_item_rect.sizeDelta.x;
            // Section height is rows × (200 + 35), plus 50, plus 30 for each gap between rows. 2
            // rows give 470 + 50 + 30 = 550; 0 rows give 50.
            t_vt2.y = t_v_row_count * (200 + 35) + 50 + (t_v_row_count > 0 ? t_v_row_count - 1 : 0) * 30;
            t_vertical_item_rect.sizeDelta = t_vt2;

            //为预设水平布局的父亲的父亲，也就是ScrollView
            RectTransform t_par = (t_t_vertical_item.b_horizontal_grid.transform.parent.parent as RectTransform);
            // The grid's grandparent gets a height of the row count times the section height just
            // computed: 2 rows give 2 × 550 = 1100.
            Vector2 t_par_vt2 = Vector2.zero;
            t_par_vt2.x = t_par.sizeDelta.x;
            t_par_vt2.y = t_v_row_count * t_vt2.y;
            t_par.sizeDelta = t_par_vt2;

            //根据子类型设置垂直预设的物品名称
            t_t_vertical_item.b_vertical_title.text = GetChildTypeDesc(t_vertical_types[j]);

            //设置当前水平布局的所有物品
            for (int k = 0; k < t_count; k++)
            {
                //spawn一个水平的
                horizontal_item t_t_horizontal_item = m_shop_horizontal_group.Spawn(b_t_horizontal_item.transform, t_t_vertical_item.b_horizontal_grid.transform).GetComponent<horizontal_item>();
                t_t_horizontal_item.transform.SetParent(t_t_vertical_item.b_horizontal_grid.transform, false);
                t_t_horizontal_item.transform.SetAsLastSibling();

                //物品名字
                t_t_horizontal_item.b_name.text = t_cur_infos[k].name;

                //物品限制描述
                t_t_horizontal_item.b_limited.text = GetLimitDesc(t_cur_infos[k]);

                //物品数量，只有充值界面显示
                t_t_horizontal_item.b_num.gameObject.SetActive(m_now_type == shop_type.e_chong_zhi);
                // The count text is the first detail's num, or 1 when there are no details; it is
                // visible only on the recharge tab.
                t_t_horizontal_item.b_num.text = GetShowNum(t_cur_infos[k].detail);

                //头像边框处理
                t_t_horizontal_item.b_side.gameObject.SetActive(t_cur_infos[k].quality != -1);

                //更换图标
                GlobalFunction.ChangeRawImage(t_t_horizontal_item.b_icon, GetItemIcon(t_cur_infos[k]));
                // Quality -1 means no frame: the frame image is hidden and its sprite is not
                // reloaded. GetSideImage also returns empty for -1.
                if (t_cur_infos[k].quality != -1)
                {
                    GlobalFunction.ChangeSprite(t_t_horizontal_item.b_side, GetSideImage(t_cur_infos[k]), null, false, false, null);
                }
                // Transform.Find with a plain name looks only at direct children, so the cell
                // template must keep a child with this exact name. It is shown for quality 0 and
                // below, -1 included, and hidden for positive quality.
                t_t_horizontal_item.transform.Find("e_image_querenkuang").gameObject.SetActive(t_cur_infos[k].quality > 0 ? false : true);
                //折扣和现在价格
                t_t_horizontal_item.b_discount.gameObject.SetActive(t_cur_infos[k].cost.price != t_cur_infos[k].cost.show_price);
                // The discount block and the normal block are switched on opposite conditions
                // (price against show_price), so a reused pooled cell never shows both. In the
                // discount block b_price gets price, b_discount2 gets show_price, and b_discount3
                // gets a dash string as long as that text: show_price 120 gives six dashes.
                if (t_cur_infos[k].cost.price != t_cur_infos[k].cost.show_price)
                {
                    t_t_horizontal_item.b_price.text = t_cur_infos[k].cost.price.ToString();
                    t_t_horizontal_item.b_discount2.text = t_cur_infos[k].cost.show_price.ToString();
                    t_t_horizontal_item.b_discount3.text = GetDiscountDesc(t_t_horizontal_item.b_discount2.text);
                    GlobalFunction.ChangeSprite(t_t_horizontal_item.b_cost_type, ui_shop_skin.GetCostIcon(t_cur_infos[k].cost.cost_type));
                }

                // Same test as above, inverted, for the normal-price block.
                t_t_horizontal_item.b_normal.gameObject.SetActive(t_cur_infos[k].cost.price == t_cur_infos[k].cost.show_price);
                if (t_cur_infos[k].cost.price == t_cur_infos[k].cost.show_price)
                {
                    t_t_horizontal_item.b_normal_price.text = t_cur_infos[k].cost.price.ToString();
                    GlobalFunction.ChangeSprite(t_t_horizontal_item.b_normal_type, ui_shop_skin.GetCostIcon(t_cur_infos[k].cost.cost_type));
                }

                // Product id, tab and end time are stored on the cell for OnClickShopItem and
                // DoTimer. _type records the tab at build time, and that value picks the follow-up
                // panel when the cell is clicked.
                t_t_horizontal_item._product_id = t_cur_infos[k].product_id;
                t_t_horizontal_item._type = m_now_type;
                t_t_horizontal_item._end_time = t_cur_infos[k].end_time;
                //事件绑定
                Utility.SetButtonEvent(t_t_horizontal_item.b_click, OnClickShopItem);
            }
        }

        // Same queued scroll restore as in SetSkinPanel, applied to the list view.
        Singleton<TimerManager>.instance.AddFrameTimerAction(1, (a) =>
        {
            //刷新的时候修订位置，设置到最后面
            float t_move_pos = 1 - m_last_pos;
            if (t_move_pos < 0)
            {
                t_move_pos = 0;
            }

            if (t_move_pos > 1)
            {
                t_move_pos = 1;
            }

            b_other.normalizedPosition = new Vector2(0, t_move_pos);
        }, null, false);
    }


    /// <summary>
    /// 滚动的时候显示小点
    /// </summary>
    /// <param name="vt2"></param>
    public void onValueChanged(Vector2 vt2)
    {
        // The corner dot appears only when there are at least 3 rows and the view is not at the
        // very bottom (normalized y above 0). SetActive is called only when the wanted state
        // differs from the current one.
        if (t_row_count < 3)
        {
            t_show_point = false;
        }
        else
        {
            t_show_point = vt2.y > 0;
        }

        if (t_show_point != b_point.gameObject.activeSelf)
        {
            b_point.gameObject.SetActive(t_show_point);
        }

        // Stored as the inverse of y, clamped to 0..1: y 0.75 gives 0.25. Both scroll views write
        // here.
        float t_cur_pos = 1 - vt2.y;
        if (t_cur_pos < 0)
        {
            t_cur_pos = 0;
        }

        if (t_cur_pos > 1)
        {
            t_cur_pos = 1;
        }

        Cur_grid_pos = t_cur_pos;
    }

    /// <summary>
    /// 根据外类型和子类型获取列表,如果没有对应的返回空的列表
    /// </summary>
    private List<p_product_info> GetListByType(shop_type p_shop_type, shop_child_type p_shop_child_type)
    {
        // Returns a new list each call, empty when the cache is missing or nothing matches. Enum
        // values are compared as ints, so e_gou_mai (2) with e_ling_fu (3) selects products with
        // shop_id 2 and page 3.
        List<p_product_info> t_infos = new List<p_product_info>();
        s2c_get_products t_list = Proxy<ShopProxy>.Instance.GetShopCacheData();
        if (t_list == null)
        {
            return t_infos;
        }

        for (int i = 0; i < t_list.products.Count; i++)
        {
            if (t_list.products[i].shop_id == (int)p_shop_type
                && t_list.products[i].page == (int)p_shop_child_type)
            {
                t_infos.Add(t_list.products[i]);
            }
        }

        return t_infos;
    }

    /// <summary>
    /// 根据外类型的子类型
    /// </summary>
    private List<shop_child_type> GetListChild(shop_type p_shop_type)
    {
        // Recommended gets two child types, gifts three, and the other listed tabs one each. The
        // purchase tab uses whichever child type the bottom row last selected. A tab value with no
        // case gives an empty list.
        List<shop_child_type> t_infos = new List<shop_child_type>();
        switch (p_shop_type)
        {
            case shop_type.e_tui_jian:
                {
                    t_infos.Add(shop_child_type.e_re_xiao);
                    t_infos.Add(shop_child_type.e_zhe_kou);
                    break;
                }

            case shop_type.e_gou_mai:
                {
                    t_infos.Add(m_now_child_type);
                    break;
                }

            case shop_type.e_pi_fu:
                {
                    t_infos.Add(shop_child_type.e_pi_fu);
                    break;
                }

            case shop_type.e_li_bao:
                {
                    t_infos.Add(shop_child_type.e_mei_ri_li_bao);
                    t_infos.Add(shop_child_type.e_xin_shou_li_bao);
                    t_infos.Add(shop_child_type.e_deng_ji_li_bao);
                    break;
                }

            case shop_type.e_chong_zhi:
                {
                    t_infos.Add(shop_child_type.e_chong_zhi);
                    break;
                }
        }

        return t_infos;
    }

    /// <summary>
    /// 获取所有的类型,p_shop_type是主类型；t_infos是主类型下面的子类型下的物品种类
    /// </summary>
    /// <returns></returns>
    private List<List<p_product_info>> GetList(shop_type p_shop_type)
    {
        // One inner list per child type, in GetListChild order. Inner lists may be empty, so the
        // outer count equals the child-type count even when no product matches.
        List<List<p_product_info>> t_infos = new List<List<p_product_info>>();
        List<shop_child_type> t_children = GetListChild(p_shop_type);
        for (int i = 0; i < t_children.Count; i++)
        {
            List<p_product_info> t_cur_infos = GetListByType(p_shop_type, t_children[i]);
            t_infos.Add(t_cur_infos);
        }

        return t_infos;
    }

    /// <summary>
    /// 根据信息获取显示的限制描述
    /// </summary>
    /// <param name="p_info"></param>
    /// <returns></returns>
    public static string GetLimitDesc(p_product_info p_info, bool p_change_color = false)
    {
        // Returns empty for a null product. A non-null num_limit is formatted by GetLimitNumType,
        // and the limit list is then not consulted. Otherwise a non-null limit list goes to
        // GetLimitReason. Only when both give nothing does the countdown below apply.
        string t_limited = string.Empty;
        if (p_info == null)
        {
            return t_limited;
        }

        if (p_info.num_limit != null)
        {
            t_limited = GetLimitNumType(p_info, p_change_color);
        }
        else if (p_info.limit != null)
        {
            t_limited = GetLimitReason(p_info, p_change_color);
        }

        if (t_limited != string.Empty)
        {
            return t_limited;
        }

        //限时商品
        if (p_info.end_time != 0)
        {
            // The difference between end_time and server time is what gets formatted: end 1000 at
            // server time 940 passes 60 to GlobalFunction.GetSecondString10. A result of 0 or less
            // adds nothing here.
            int t_sub_time = p_info.end_time - Singleton<TimerManager>.instance.GetServerTime();
            if (t_sub_time > 0)
            {
                t_limited = GlobalFunction.GetSecondString10(t_sub_time);
            }
        }

        return t_limited;
    }

    /// <summary>
    /// 明确限制原因
    /// </summary>
    /// <param name="p_info"></param>
    /// <returns></returns>
    public static string GetLimitReason(p_product_info p_info, bool p_change_color = false)
    {
        // Checks level and VIP limits, then partner-skin state, then expiry, returning the first
        // non-empty text. With p_change_color the text is wrapped in a red TextMeshPro color tag.
        string t_len = "<color=#ff0000>{0}</color>";
        string t_limited = string.Empty;
        if (p_info == null)
        {
            return t_limited;
        }

        // Every limit entry is visited, and a later lv or vip_lv entry overwrites an earlier one,
        // so only the last such entry is reported. Other limit types are ignored.
        for (int i = 0; i < p_info.limit.Count; i++)
        {
            if (p_info.limit[i].limit_type == e_limit.lv)
            {
                t_limited = Singleton<CommonMsgConfig>.instance.GetString(153) + p_info.limit[i].num;
            }
            else if (p_info.limit[i].limit_type == e_limit.vip_lv)
            {
                t_limited = Singleton<CommonMsgConfig>.instance.GetString(1293) + p_info.limit[i].num;
            }
        }

        if (t_limited != string.Empty)
        {
            if (p_change_color)
            {
                return string.Format(t_len, t_limited);
            }

            return t_limited;
        }

        //当已拥有，如果皮肤配置表的Des1为2的，会方式Des1的描述信息
        if (p_info.detail.Count == 1 && p_info.detail[0].type == e_detail_type.partner_skin)
        {
            // Reached only when the product holds exactly one detail and it is a partner skin. A
            // missing partner config gives message 154. When the skin's Des1 is 2, the player has
            // that partner, and it is not awake, message 155 plus the partner name is returned. A
            // missing skin config gives no text.
            int t_id = p_info.detail[0].id;
            PartnerSkin t_skin_info = Singleton<PartnerSkinConfig>.instance.Get(t_id);
            if (t_skin_info != null)
            {
                TDStruct.Partner t_info = Singleton<PartnerConfig>.instance.Get(t_skin_info.Partner_id);
                if (t_info != null)
                {
                    if (t_skin_info.Des1 == 2)
                    {
                        //检测是否觉醒
                        PartnerInfo t_now_info = Proxy<PlayerProxy>.Instance.GetPartnerInfo(t_skin_info.Partner_id);
                        if (t_now_info != null && !t_now_info.isAwake)
                        {
                            t_limited = Singleton<CommonMsgConfig>.instance.GetString(155) + t_info.Name;
                        }
                    }
                }
                else
                {
                    t_limited = Singleton<CommonMsgConfig>.instance.GetString(154);
                }
            }
        }

        if (t_limited != string.Empty)
        {
            if (p_change_color)
            {
                return string.Format(t_len, t_limited);
            }

            return t_limited;
        }

        //限时商品
        if (p_info.end_time != 0)
        {
            // A negative remaining time gives message 156; a remaining time of exactly 0 gives
            // nothing.
            int t_sub_time = p_info.end_time - Singleton<TimerManager>.instance.GetServerTime();
            if (t_sub_time < 0)
            {
                t_limited = Singleton<CommonMsgConfig>.instance.GetString(156);
            }
        }

        if (t_limited != string.Empty)
        {
            if (p_change_color)
            {
                return string.Format(t_len, t_limited);
            }

            return t_limited;
        }

        return t_limited;
    }

    public static string GetLimitNumType(p_product_info p_info, bool p_change_color = false)
    {
        // The daily and forever formats receive num, bought_num and num as arguments 0, 1 and 2.
        // They turn red only with p_change_color once bought_num reaches num, as at 3 of 3. never
        // gives message 157 uncolored, and any other type gives an empty string.
        string t_len = "<color=#ff0000>{0}</color>";
        string t_limited = string.Empty;
        if (p_info.num_limit == null)
        {
            return t_limited;
        }

        switch (p_info.num_limit.type)
        {
            case e_limit_num_type.never:
                {
                    //永不
                    t_limited = Singleton<CommonMsgConfig>.instance.GetString(157);
                    break;
                }
            case e_limit_num_type.daily:
                {
                    //每日
                    t_limited = string.Format(Singleton<CommonMsgConfig>.instance.GetString(1294), p_info.num_limit.num, p_info.num_limit.bought_num, p_info.num_limit.num);
                    if (p_change_color)
                    {
                        if (p_info.num_limit.bought_num >= p_info.num_limit.num)
                        {
                            t_limited = string.Format(t_len, t_limited);
                        }
                    }
                    break;
                }
            case e_limit_num_type.forever:
                {
                    //终身
                    t_limited = string.Format(Singleton<CommonMsgConfig>.instance.GetString(1295), p_info.num_limit.num, p_info.num_limit.bought_num, p_info.num_limit.num);
                    if (p_change_color)
                    {
                        if (p_info.num_limit.bought_num >= p_info.num_limit.num)
                        {
                            t_limited = string.Format(t_len, t_limited);
                        }
                    }
                    break;
                }
        }

        return t_limited;
    }

    /// <summary>
    /// 根据物品信息返回物品数量描述
    /// </summary>
    /// <param name="p_detail"></param>
    private string GetShowNum(List<product_detail> p_detail)
    {
        // Defaults to 1 when the detail list is null or empty; otherwise only the first detail's
        // num is shown.
        string t_test = "1";
        if (p_detail == null)
        {
            return t_test;
        }

        if (p_detail != null && p_detail.Count > 0)
        {
            return "" + p_detail[0].num;
        }

        return t_test;
    }

    /// <summary>
    /// 获取子类型的描述
    /// </summary>
    /// <param name="p_shop_child_type"></param>
    /// <returns></returns>
    private string GetChildTypeDesc(shop_child_type p_shop_child_type)
    {
        // Section and sub-tab titles come from message ids 158 to 168, one per child type in enum
        // order. A value with no case gives an empty title.
        string t_desc = string.Empty;
        switch (p_shop_child_type)
        {
            case shop_child_type.e_re_xiao:
                {
                    t_desc = Singleton<CommonMsgConfig>.instance.GetString(158);
                    break;
                }

            case shop_child_type.e_zhe_kou:
                {
                    t_desc = Singleton<CommonMsgConfig>.instance.GetString(159);
                    break;
                }

            case shop_child_type.e_ling_fu:
                {
                    t_desc = Singleton<CommonMsgConfig>.instance.GetString(160);
                    break;
                }

            case shop_child_type.e_fa_bao:
                {
                    t_desc = Singleton<CommonMsgConfig>.instance.GetString(161);
                    break;
                }

            case shop_child_type.e_ling_chong:
                {
                    t_desc = Singleton<CommonMsgConfig>.instance.GetString(162);
                    break;
                }

            case shop_child_type.e_cai_liao:
                {
                    t_desc = Singleton<CommonMsgConfig>.instance.GetString(163);
                    break;
                }

            case shop_child_type.e_pi_fu:
                {
                    t_desc = Singleton<CommonMsgConfig>.instance.GetString(164);
                    break;
                }

            case shop_child_type.e_mei_ri_li_bao:
                {
                    t_desc = Singleton<CommonMsgConfig>.instance.GetString(165);
                    break;
                }

            case shop_child_type.e_xin_shou_li_bao:
                {
                    t_desc = Singleton<CommonMsgConfig>.instance.GetString(166);
                    break;
                }

            case shop_child_type.e_deng_ji_li_bao:
                {
                    t_desc = Singleton<CommonMsgConfig>.instance.GetString(167);
                    break;
                }

            case shop_child_type.e_chong_zhi:
                {
                    t_desc = Singleton<CommonMsgConfig>.instance.GetString(168);
                    break;
                }
        }

        return t_desc;
    }

    /// <summary>
    /// 获取物品图标
    /// </summary>
    public static string GetItemIcon(p_product_info p_info)
    {
        // A non-empty icon_path wins and gets a .png suffix. Otherwise the first detail's id is
        // looked up in GoodsConfig and its Icon is used without adding a suffix. With neither, the
        // result is an empty string. p_info itself is dereferenced, so it must not be null.
        string t_item_icon = string.Empty;
        if (string.IsNullOrEmpty(p_info.icon_path))
        {
            if (p_info.detail.Count > 0)
            {
                int id = p_info.detail[0].id;
                Goods t_goods = Singleton<GoodsConfig>.instance.Get(id);
                if (t_goods != null)
                {
                    t_item_icon = string.Format("item/{0}", t_goods.Icon);
                }
            }
        }
        else
        {
            t_item_icon = string.Format("item/{0}.png", p_info.icon_path);
        }

        return t_item_icon;
    }

    /// <summary>
    /// 根据现有物品获取能否购买
    /// </summary>
    /// <param name="p_info"></param>
    public static bool GetCanBuy(p_product_info p_info)
    {
        // A num_limit of type never, daily or forever settles the answer. daily and forever allow
        // buying while bought_num < num, so 2 of 3 is buyable and 3 of 3 is not. Without a
        // num_limit, or with another type, any GetLimitReason text blocks the purchase.
        if (p_info == null)
        {
            return false;
        }

        if (p_info.num_limit != null)
        {
            switch (p_info.num_limit.type)
            {
                case e_limit_num_type.never:
                    return true;
                case e_limit_num_type.daily:
                    return p_info.num_limit.bought_num < p_info.num_limit.num;
                case e_limit_num_type.forever:
                    return p_info.num_limit.bought_num < p_info.num_limit.num;
            }
        }

        string l_limit_reason = GetLimitReason(p_info);
        if (l_limit_reason != string.Empty)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 根据信息返回对应的边框图片名称
    /// </summary>
    public static string GetSideImage(p_product_info p_info)
    {
        // Any quality other than -1 is turned into an image name by
        // GlobalFunction.GetHeadQualityBg.
        string B_path = string.Empty;
        if (p_info.quality == -1)
        {
            return string.Empty;
        }

        B_path = GlobalFunction.GetHeadQualityBg(p_info.quality);
        return B_path;
    }

    /// <summary>
    /// 返回折扣描述
    /// </summary>
    /// <returns></returns>
    private string GetDiscountDesc(string p_str)
    {
        // Two dashes per character: "120" gives "------". Null or empty input gives an empty
        // string.
        if (string.IsNullOrEmpty(p_str))
        {
            return string.Empty;
        }

        string l_discount_desc = string.Empty;
        for (int i = 0; i < p_str.Length; i++)
        {
            l_discount_desc += "--";
        }

        return l_discount_desc;
    }
    #endregion

    #region 右边类型处理
    private void SetRightPanel()
    {
        // The skin tab is not among the four right-hand tabs. When m_now_type is not in the list,
        // t_cur_index stays 0 and the first tab is highlighted.
        int t_cur_index = 0;
        m_shop_right_group.DespawnAll();
        List<shop_type> t_types = new List<shop_type>()
        {
            shop_type.e_tui_jian,
            shop_type.e_gou_mai,
            shop_type.e_li_bao,
            shop_type.e_chong_zhi
        };

        for (int i = 0; i < t_types.Count; i++)
        {
            // Tabs are appended in list order and store their index, which ChooseRight compares
            // with child position.
            type_item t_t_type_item = m_shop_right_group.Spawn(b_t_type_item.transform, b_type_grid.transform).GetComponent<type_item>();
            t_t_type_item.transform.SetParent(b_type_grid.transform, false);
            t_t_type_item.transform.SetAsLastSibling();
            t_t_type_item.m_type = t_types[i];
            t_t_type_item.m_index = i;
            GlobalFunction.ChangeSprite(t_t_type_item.b_type_image, GetRightImage(t_types[i]));
            // The handler receives the button, and OnClickRightItem reads type_item from the
            // button's parent.
            Utility.SetButtonEvent(t_t_type_item.b_type_bt, OnClickRightItem);
            if (t_types[i] == m_now_type)
            {
                t_cur_index = i;
            }
        }

        ChooseRight(t_cur_index);
    }

    /// <summary>
    /// 获取图片
    /// </summary>
    /// <returns></returns>
    private string GetRightImage(shop_type p_type)
    {
        switch (p_type)
        {
            case shop_type.e_tui_jian:
                return "ui_shop_botton_tuijian";
            case shop_type.e_gou_mai:
                return "ui_shop_botton_goumai";
            case shop_type.e_li_bao:
                return "ui_shop_botton_libao";
            case shop_type.e_pi_fu:
                return "ui_shop_botton_pifu";
            case shop_type.e_chong_zhi:
                return "ui_shop_botton_chongzhi";
        }
        return string.Empty;
    }

    /// <summary>
    /// 选择
    /// </summary>
    private void ChooseRight(int p_index)
    {
        // Walks the grid's children by position and sets each button sprite to the tab's m_choose
        // or m_normal name. Position i corresponds to m_index i because the spawn loop appends
        // tabs in order.
        for (int i = 0; i < b_type_grid.transform.childCount; i++)
        {
            Transform t_child = b_type_grid.transform.GetChild(i);
            type_item t_type_item = t_child.GetComponent<type_item>();
            if (i == p_index)
            {
                GlobalFunction.ChangeSprite(t_type_item.b_type_bt.image, t_type_item.m_choose);
            }
            else
            {
                GlobalFunction.ChangeSprite(t_type_item.b_type_bt.image, t_type_item.m_normal);
            }
        }
    }

    /// <summary>
    /// 点击右边按钮,这个按钮是图像上层放置的，图像只用来显示
    /// </summary>
    private void OnClickRightItem(Button p_bt)
    {
        if (p_bt == null)
        {
            return;
        }

        // The button sits above the display image, so the handler climbs to the parent to find
        // type_item. A null button, or a parent without type_item, is ignored.
        type_item t_item = p_bt.transform.parent.GetComponent<type_item>();
        if (t_item == null)
        {
            return;
        }

        // Clicking the tab that is already active does nothing.
        if (m_now_type == t_item.m_type)
        {
            return;
        }

        m_now_type = t_item.m_type;
        ChooseRight(t_item.m_index);
        SetPanelData();
        // Reset after SetPanelData has already copied the old position. If the queued restore has
        // not run yet, it reads this 0, so the new tab opens at the top (normalized y 1).
        m_last_pos = 0;
    }
    #endregion

    #region 下边的各种类型
    /// <summary>
    /// 设置底部
    /// </summary>
    private void SetBottomPanel()
    {
        // Always builds the same four purchase sub-tabs. Unselected icons use the names ending in
        // 2; selected icons use the names without it.
        m_shop_bottom_group.DespawnAll();
        List<shop_child_type> t_types = new List<shop_child_type>()
        {
            shop_child_type.e_ling_fu,
            shop_child_type.e_fa_bao,
            shop_child_type.e_ling_chong,
            shop_child_type.e_cai_liao
        };

        for (int i = 0; i < t_types.Count; i++)
        {
            child_type_item t_t_child_type_item = m_shop_bottom_group.Spawn(b_t_child_type_item.transform, b_child_type_grid.transform).GetComponent<child_type_item>();
            t_t_child_type_item.transform.SetParent(b_child_type_grid.transform, false);
            t_t_child_type_item.transform.SetAsLastSibling();
            t_t_child_type_item.m_type = t_types[i];
            //正常体图标
            t_t_child_type_item.m_normal = GetBottomImage2(t_types[i]);

            //选中图标
            t_t_child_type_item.m_choose = GetBottomImage(t_types[i]);

            //索引
            t_t_child_type_item.m_index = i;

            //图标设置
            GlobalFunction.ChangeSprite(t_t_child_type_item.b_child_type_image, t_t_child_type_item.m_normal);

            //文本设置
            t_t_child_type_item.b_child_type_desc.text = GetChildTypeDesc(t_types[i]);

            //事件绑定
            Utility.SetButtonEvent(t_t_child_type_item.b_child_type_bt, OnClickBottomItem);
        }

        // m_bottom_index persists across rebuilds, so the highlighted sub-tab stays in step with
        // m_now_child_type when the purchase tab is shown again.
        ChooseBottom(m_bottom_index);
    }

    /// <summary>
    /// 获取未选择的图标
    /// </summary>
    private string GetBottomImage2(shop_child_type p_type)
    {
        switch (p_type)
        {
            case shop_child_type.e_cai_liao:
                return "ui_shop_botton_cailiao2";
            case shop_child_type.e_ling_fu:
                return "ui_shop_botton_lingfu2";
            case shop_child_type.e_fa_bao:
                return "ui_shop_botton_fabao2";
            case shop_child_type.e_ling_chong:
                return "ui_shop_botton_lingchong2";
        }
        return string.Empty;
    }

    private string GetBottomImage(shop_child_type p_type)
    {
        switch (p_type)
        {
            case shop_child_type.e_cai_liao:
                return "ui_shop_botton_cailiao";
            case shop_child_type.e_ling_fu:
                return "ui_shop_botton_lingfu";
            case shop_child_type.e_fa_bao:
                return "ui_shop_botton_fabao";
            case shop_child_type.e_ling_chong:
                return "ui_shop_botton_lingchong";
        }
        return string.Empty;
    }

    /// <summary>
    /// 设置底部选中
    /// </summary>
    private void ChooseBottom(int p_index)
    {
        for (int i = 0; i < b_child_type_grid.transform.childCount; i++)
        {
            Transform t_child = b_child_type_grid.transform.GetChild(i);
            child_type_item t_child_type_item = t_child.GetComponent<child_type_item>();
            if (i == p_index)
            {
                // Selection changes both the button background (m_choose_di or m_normal_di) and
                // the icon (m_choose or m_normal).
                GlobalFunction.ChangeSprite(t_child_type_item.b_child_type_bt.image, t_child_type_item.m_choose_di, null, false, false, null);
                GlobalFunction.ChangeSprite(t_child_type_item.b_child_type_image, t_child_type_item.m_choose);
            }
            else
            {
                GlobalFunction.ChangeSprite(t_child_type_item.b_child_type_bt.image, t_child_type_item.m_normal_di, null, false, false, null);
                GlobalFunction.ChangeSprite(t_child_type_item.b_child_type_image, t_child_type_item.m_normal);
            }
        }
    }

    /// <summary>
    /// 点击底部按钮
    /// </summary>
    private void OnClickBottomItem(Button p_bt)
    {
        if (p_bt == null)
        {
            return;
        }

        child_type_item t_item = p_bt.transform.parent.GetComponent<child_type_item>();
        if (t_item == null)
        {
            return;
        }

        // Clicking the current sub-tab does nothing. Otherwise the child type and the index are
        // both set before SetPanelData, which rebuilds the sections and re-highlights through
        // SetBottomPanel. The scroll position is not reset here.
        if (m_now_child_type == t_item.m_type)
        {
            return;
        }

        m_now_child_type = t_item.m_type;
        m_bottom_index = t_item.m_index;

        SetPanelData();
    }

    #endregion

    #region 顶部消耗

    /// <summary>
    /// 设置顶部页面
    /// </summary>
    private void SetTopPanel()
    {
        // Builds only the xuan_tian_jing entry. Its amount comes from PlayerInfo.Gold through
        // GetCostNum, and its add button switches to the recharge tab.
        m_shop_cost_group.DespawnAll();
        List<shop_cost_type> t_types = new List<shop_cost_type>()
        {
            shop_cost_type.e_xuan_tian_jing,
        };

        for (int i = 0; i < t_types.Count; i++)
        {
            cost_item t_t_cost_item = m_shop_cost_group.Spawn(b_t_cost_item.transform, b_cost_grid.transform).GetComponent<cost_item>();
            t_t_cost_item.transform.SetParent(b_cost_grid.transform, false);
            t_t_cost_item.transform.SetAsLastSibling();
            GlobalFunction.ChangeRawImage(t_t_cost_item.b_cost_icon, GetCostIcon(t_types[i]));
            t_t_cost_item.b_cost_num.text = GetCostNum(t_types[i]).ToString();

            Utility.SetButtonEvent(t_t_cost_item.b_cost_add, ClickTopButton);
        }
    }

    /// <summary>
    /// 点击顶部的充值
    /// </summary>
    private void ClickTopButton()
    {
        // Closes the three shop tip panels and then sends ui_shop_refresh with e_chong_zhi. This
        // panel's own OnShopRefresh handles it and switches to recharge.
        GlobalFunction.ClosePanel("ui_shop_tips1");
        GlobalFunction.ClosePanel("ui_shop_tips2");
        GlobalFunction.ClosePanel("ui_shop_tips3");
        GlobalFunction.SendNotification(ENotificationIDs.ui_shop_refresh, shop_type.e_chong_zhi);
    }

    /// <summary>
    /// 获取消耗类型图标
    /// </summary>
    private string GetCostIcon(shop_cost_type p_cost)
    {
        // Both currency types map to the same icon file; an unknown value gives an empty string.
        switch (p_cost)
        {
            case shop_cost_type.e_ling_shi: //暂时无灵石
                return "item/icon_xuantianjing.png";
            case shop_cost_type.e_xuan_tian_jing:
                return "item/icon_xuantianjing.png";
        }

        return string.Empty;
    }

    private int GetCostNum(shop_cost_type p_cost)
    {
        // e_ling_shi reads PlayerInfo.Lingshi and e_xuan_tian_jing reads PlayerInfo.Gold; any
        // other value gives 0.
        switch (p_cost)
        {
            case shop_cost_type.e_ling_shi:
                return Proxy<PlayerProxy>.Instance.PlayerInfo.Lingshi;
            case shop_cost_type.e_xuan_tian_jing:
                return Proxy<PlayerProxy>.Instance.PlayerInfo.Gold;
        }

        return 0;
    }

    #endregion

    /// <summary>
    /// 设置定时器
    /// </summary>
    private void TimerPanel()
    {
        // The returned id is kept for StopTimer, which treats 0 as no timer.
        m_timer_id = Singleton<TimerManager>.instance.AddLoopTimerAction(1, DoTimer, null, -1, false);
    }

    /// <summary>
    /// 执行定时器
    /// </summary>
    /// <param name="p_obj"></param>
    private void DoTimer(object p_obj)
    {
        if (b_vertical_grid == null)
        {
            return;
        }

        // Only list cells are refreshed; skin cells are not horizontal_item. The parameterless
        // GetComponentsInChildren skips inactive objects. For each cell with an end time, the
        // product is fetched again by id so the text reflects the current cache; ids missing from
        // the cache are skipped.
        horizontal_item[] t_items = b_vertical_grid.GetComponentsInChildren<horizontal_item>();
        if (t_items == null)
        {
            return;
        }

        for (int i = 0; i < t_items.Length; i++)
        {
            if (t_items[i]._end_time > 0)
            {
                p_product_info t_info = Proxy<ShopProxy>.Instance.GetProductInfo(t_items[i]._product_id);
                if (t_info == null)
                {
                    continue;
                }

                t_items[i].b_limited.text = GetLimitDesc(t_info);
            }
        }
    }

    /// <summary>
    /// 停止定时器
    /// </summary>
    private void StopTimer()
    {
        if (m_timer_id != 0)
        {
            Singleton<TimerManager>.instance.RemoveTimer(m_timer_id);
        }
    }

    /// <summary>
    /// 点击关闭
    /// </summary>
    private void OnClickClose()
    {
        Proxy<LoginProxy>.Instance.CloseNetworkPanel();
        Singleton<ViewControl>.instance.DoBack();
    }


    #region 商店中的一些点击
    /// <summary>
    /// 点击商店中的物品，根据外类型区分所有功能
    /// </summary>
    private void OnClickShopItem(Button p_bt)
    {
        if (p_bt == null)
        {
            return;
        }

        horizontal_item t_item = p_bt.transform.parent.GetComponent<horizontal_item>();
        if (t_item == null)
        {
            return;
        }

        // The cell's _type, fixed when the cell was built, picks the action. Gift products open
        // ui_shop_tips1 with the product id, recharge products go to payment, and every other tab
        // opens ui_shop_tips2 in eShop mode.
        if (t_item._type == shop_type.e_li_bao)
        {
            GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL, new OpenPanelMsg("ui_shop_tips1", true, null, t_item._product_id));
        }
        else if (t_item._type == shop_type.e_chong_zhi) //充值
        {
            // For recharge, the product id is looked up directly in ShopConfig. A found entry
            // starts the platform payment; a missing one shows the not-open notice instead.
            TDStruct.Shop t_info = Singleton<ShopConfig>.instance.GetDataByID(t_item._product_id);
            if (t_info != null)
            {
                System.Platform.PlatformAPI.Instance.Pay(t_info);
            }
            else
            {
                GlobalFunction.ShowUnOpen();
            }
        }
        else
        {
            ui_shop_tips2.OpenPanel(ui_shop_tips2.Type.eShop, t_item._product_id);
        }
    }

    /// <summary>
    /// 点击商店中的皮肤
    /// </summary>
    private void OnClickShopSkinItem(Button p_bt)
    {
        if (p_bt == null)
        {
            return;
        }

        // Reads skin_item from the button's parent and opens ui_shop_skin with that cell's product
        // id.
        skin_item t_item = p_bt.transform.parent.GetComponent<skin_item>();
        if (t_item == null)
        {
            return;
        }

        GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL, new OpenPanelMsg("ui_shop_skin", true, null, t_item._product_id));
    }
    #endregion

    //垂直预设
    public class vertical_item : MonoBehaviour
    {
        //垂直预设的标题
        public TextMeshProUGUI b_vertical_title;

        //预设内部的水平布局
        public GridLayoutGroup b_horizontal_grid;
    }

    //水平预设
    public class horizontal_item : MonoBehaviour
    {
        //限制描述
        public TextMeshProUGUI b_limited;

        //点击按钮
        public Button b_click;

        //用于放置图标
        public YYRawImage b_icon;

        //用于更换边框
        public Image b_side;

        //商品名字
        public TextMeshProUGUI b_name;

        //商品数量
        public TextMeshProUGUI b_num;

        //折扣底色
        public Image b_discount;

        //现在的价格
        public TextMeshProUGUI b_price;

        //折扣
        public TextMeshProUGUI b_discount2;

        //折扣底
        public TextMeshProUGUI b_discount3;

        //消费类型
        public Image b_cost_type;

        //正常的条目
        public Transform b_normal;

        //正常的价格
        public TextMeshProUGUI b_normal_price;

        /// <summary>
        /// Currency icon for the normal-price block; the discount block uses b_cost_type.
        /// </summary>
        public Image b_normal_type;

        //商品id
        public int _product_id;

        //主类型
        public shop_type _type;

        //结束时间
        public int _end_time;
    }

    //顶部消耗预设
    public class cost_item : MonoBehaviour
    {
        //挂载按钮用于充值
        public Button b_cost_add;

        //图标
        public YYRawImage b_cost_icon;

        //数量
        public TextMeshProUGUI b_cost_num;

        //灵石还是宣天晶
        public shop_cost_type m_type;
    }

    //右边类型预设
    public class type_item : MonoBehaviour
    {
        //点击按钮
        public Button b_type_bt;

        //图形
        public Image b_type_image;

        //记录类型,方便处理
        public shop_type m_type;

        //记录索引,方便处理
        public int m_index;

        //默认选中和未选中的图形
        public string m_normal = "ui_shop_botton_fenye12";

        /// <summary>
        /// Sprite names ChooseRight puts on the tab button: m_choose for the active tab and
        /// m_normal for the others.
        /// </summary>
        public string m_choose = "ui_shop_botton_fenye1";
    }


    //底部类型预设
    public class child_type_item : MonoBehaviour
    {
        //点击按钮
        public Button b_child_type_bt;

        //图形
        public Image b_child_type_image;

        //文本的描述
        public TextMeshProUGUI b_child_type_desc;

        //记录类型,方便处理
        public shop_child_type m_type;

        //未选中图片
        public string m_normal;

        //选中后的图片
        public string m_choose;

        //索引
        public int m_index;
        /// <summary>
        /// Button backgrounds ChooseBottom uses for unselected and selected sub-tabs. The icon
        /// names m_normal and m_choose are filled in by SetBottomPanel.
        /// </summary>
        public string m_normal_di = "ui_shop_botton_dianniu1";
        public string m_choose_di = "ui_shop_botton_dianniu2";
    }

    //皮肤预设
    public class skin_item : MonoBehaviour
    {
        //点击按钮
        public Button b_lihui_icon;

        //用于放置图标
        public YYRawImage b_lihui;

        //皮肤标题
        public TextMeshProUGUI b_skin_title;

        //出售的类型
        public Image b_skin_cost_type;

        //出售的多少
        public TextMeshProUGUI b_skin_price;

        //主id
        public int _product_id;
    }

    //外部类型
    public enum shop_type
    {
        /// <summary>
        /// Numbering starts at 1, so e_gou_mai is 2, e_pi_fu 3, e_li_bao 4 and e_chong_zhi 5.
        /// GetListByType compares these numbers with product shop_id, so reordering the members
        /// changes which products each tab shows.
        /// </summary>
        e_tui_jian = 1, //推荐

        e_gou_mai,  //购物

        e_pi_fu,    //皮肤

        e_li_bao,   //礼包

        e_chong_zhi, //充值
    }

    //购物中的细分类型
    public enum shop_child_type
    {
        /// <summary>
        /// Values run 1 to 10 in order and are compared with product page in GetListByType. Each
        /// title's message id in GetChildTypeDesc equals 157 plus the value.
        /// </summary>
        e_re_xiao = 1, //热销

        e_zhe_kou,  //折扣

        e_ling_fu,  //灵符

        e_fa_bao,   //法宝

        e_ling_chong,  //灵宠

        e_cai_liao,   //材料

        e_pi_fu,    //皮肤

        e_mei_ri_li_bao,   //每日礼包

        e_xin_shou_li_bao,   //新手礼包

        e_deng_ji_li_bao,   //等级礼包

        /// <summary>
        /// Set explicitly to 11, the value that would follow 10 anyway.
        /// </summary>
        e_chong_zhi = 11,
    }

    //消耗类型
    public enum shop_cost_type
    {
        /// <summary>
        /// Of these, only e_xuan_tian_jing appears in the top bar built by SetTopPanel.
        /// </summary>
        e_ling_shi = 0,  //灵石

        e_xuan_tian_jing,  //宣天晶
    }
}
