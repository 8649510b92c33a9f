/*
 * Shows a shop page for one skin product: a scrolling list of every skin of the same partner or
 * major on one side and, on the other, the selected skin's 3D figure, attribute lines, description
 * and a buy, owned or requirement-tip state. The panel is opened with a product id, and InitPanel
 * reads the product's first detail entry to pick the partner or major branch and the starting
 * skin. SetPanelInfo then builds both the list and the detail view. Picking another skin, by click
 * or by the centering scroller, changes m_skin_id and m_product_id and redraws only the detail
 * side. List and detail rows come from two pooled prefab groups made on refresh and destroyed with
 * the panel, and the 3D figure loads asynchronously and is kept to one child of its holder.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using NetProtocal;
using TDStruct;
using Assets.Game.Proxy;
using Assets.Game.Proxy.Player;

class ui_shop_skin : BaseUIPanel
{
    //引用
    private YYRawImage      b_bg1 = null;
    private UnityEngine.UI.Button         b_close = null;
    private YYRawImage      b_skin_name = null;
    private Transform       b_parter_3d = null;
    private Image           b_title = null;
    private Image           b_have_type = null;
    private TextMeshProUGUI b_have_num = null;
    private Transform       b_detaol_info = null;
    private TextMeshProUGUI b_detail = null;
    private TextMeshProUGUI b_detail_desc = null;
    private GridLayoutGroup b_detail_Grid = null;
    private GridLayoutGroup b_awake_Grid = null;
    private Image           b_skin_price = null;
    private Image           b_skin_cost_type2 = null;
    private TextMeshProUGUI b_skin_price2 = null;
    private Image           b_tips = null;
    private TextMeshProUGUI b_tips_desc = null;
    private UnityEngine.UI.Button         b_buy = null;
    private Image           b_cost_type = null;
    private TextMeshProUGUI b_cost_num = null;
    private UnityEngine.UI.Button         b_equip = null;
    private TextMeshProUGUI b_have = null;

    /// <summary>
    /// Template rows whose transforms become the pool prefabs in PoolCreate, so they must be
    /// assigned before OnRefreshPanel runs.
    /// </summary>
    private awake_item      b_t_awake_item = null;
    private detail_item     b_t_detail_item = null;

    //数据
    private e_detail_type m_type = e_detail_type.partner_skin;
    /// <summary>
    /// Product being shown: the open argument at first, then after a selection the skin's product
    /// id, or -1 when the shop lookup returns 0.
    /// </summary>
    private int m_product_id = 0;
    /// <summary>
    /// Currently selected skin config id; the list centres on it, the detail side and buy request
    /// use it, and both selection handlers ignore a selection equal to it.
    /// </summary>
    private int m_skin_id = 0;
    /// <summary>
    /// Pools for list rows (awake_item) and detail rows (detail_item), created in PoolCreate on
    /// each refresh and destroyed in PoolDelete.
    /// </summary>
    private PoolManager.PoolGroup m_shop_skin_group = null;
    private PoolManager.PrefabPool m_shop_skin_pool = null;
    private PoolManager.PoolGroup m_shop_detail_group = null;
    private PoolManager.PrefabPool m_shop_detail_pool = null;
    /// <summary>
    /// Name of the 3D figure last requested; an unchanged name skips reloading, and load_call_back
    /// uses it to drop loads that are no longer current.
    /// </summary>
    private string m_cur_lihui_name = string.Empty;

    public override void SetPanlAttribite()
    {
        PanelName = this.GetType().ToString();
        IsInStack = true;
    }

    public override void RegNotifacationAndHandler()
    {
        // The refresh notification rebuilds both the list and the detail view through
        // SetPanelInfo, so ownership and gold are redrawn from current player data.
        RegNotifacationAndHandler(ENotificationIDs.ui_shop_skin_refresh, OnShopSkinRefresh);
    }

    public override void AddComponentEvents()
    {
        // Hooks the centering scroller so that scrolling a row to the centre selects it, the same
        // as clicking it.
        BindGridDragEvent();
        Utility.AddButtonEvent(b_close, OnClickClose);
        Utility.AddButtonEvent(b_buy, OnClickBuy);
        Utility.AddButtonEvent(b_equip, OnClickEquip);
    }

    public override void OnRefreshPanel(object obj)
    {
        // The open argument must be a boxed int product id; any other type makes this cast throw.
        m_product_id = (int)obj;
        // Pools must exist before InitPanel, because SetPanelInfo spawns list and detail rows from
        // them.
        PoolCreate();

        InitPanel();
    }

    public override void OnDestroy()
    {
        // The figure is removed before the base teardown and the pools after it; PoolDelete skips
        // groups that are still null.
        DesotryRoleLihui();
        base.OnDestroy();
        PoolDelete();
    }

    void OnShopSkinRefresh(INotification notification)
    {
        SetPanelInfo();
    }

    void PoolCreate()
    {
        // Spawned list rows are copies of b_t_awake_item and detail rows copies of
        // b_t_detail_item.
        m_shop_skin_group = PoolManager.PoolManager.groups.Create("shop_skin_items1");
        m_shop_skin_pool = new PoolManager.PrefabPool();
        m_shop_skin_pool.logMessages = false;
        m_shop_skin_pool.prefab = b_t_awake_item.transform;
        m_shop_skin_group.CreatePool(m_shop_skin_pool);

        m_shop_detail_group = PoolManager.PoolManager.groups.Create("shop_skin_detail");
        m_shop_detail_pool = new PoolManager.PrefabPool();
        m_shop_detail_pool.logMessages = false;
        m_shop_detail_pool.prefab = b_t_detail_item.transform;
        m_shop_detail_group.CreatePool(m_shop_detail_pool);
    }

    void PoolDelete()
    {
        if (m_shop_skin_group != null)
        {
            m_shop_skin_group.Destroy();
        }

        if (m_shop_detail_group != null)
        {
            m_shop_detail_group.Destroy();
        }
    }

    void InitPanel()
    {
        GlobalFunction.ChangeRawImage(b_bg1, "bg/ui_shop_jiemian_beijing.png", false, false);

        // The product must exist and have at least one detail entry: only the first entry supplies
        // the skin type and starting skin id, and a null product or empty detail list throws here.
        p_product_info product_info = Proxy<ShopProxy>.Instance.GetProductInfo(m_product_id);

        m_type = product_info.detail[0].type;
        m_skin_id = (int)product_info.detail[0].id;

        // The header currency icon is the gold1 icon, matching b_have_num, which the detail
        // methods fill with the player's Gold.
        GlobalFunction.ChangeSprite(b_have_type, ui_shop_skin.GetCostIcon(NetProtocal.e_cost_type.gold1));

        SetPanelInfo();
    }

    /// <summary>
    /// 设置右边皮肤界面
    /// </summary>
    void SetPanelInfo()
    {
        // List and detail view both follow m_type, so a partner product never lists major skins
        // and the reverse.
        if (m_type == NetProtocal.e_detail_type.partner_skin)
        {
            SetPartnerSkinList();
            SetPartnerSkin();
        }
        else
        {
            SetMajorSkinList();
            SetMajorSkin();
        }
    }

    /// <summary>
    /// 设置左边列表
    /// </summary>
    void SetPartnerSkinList()
    {
        // Position of the current skin in the sorted list; stays 0 if the current skin is not
        // found among them.
        int center_index = 0;

        //皮肤
        PartnerSkin cur_skin_cfg = Singleton<PartnerSkinConfig>.instance.Get(m_skin_id);
        // An unknown skin id returns early and leaves the previous list and name image on screen.
        if (cur_skin_cfg == null)
        {
            return;
        }

        Partner partner_cfg = Singleton<PartnerConfig>.instance.Get(cur_skin_cfg.Partner_id);
        if (partner_cfg != null)
        {
            GlobalFunction.ChangeRawImage(b_skin_name, string.Format("rolename/{0}.png", partner_cfg.Name_icon));
        }
        //获取武将所有的皮肤
        List<PartnerSkin> skin_cfg_list = Singleton<PartnerSkinConfig>.instance.GetPartnerSkinList(cur_skin_cfg.Partner_id);
        if (skin_cfg_list == null)
        {
            return;
        }
        //排序
        skin_cfg_list.Sort(delegate(PartnerSkin a, PartnerSkin b)
        {
            if (a.Des1 == b.Des1)
            {
                return (a.Partner_id - b.Partner_id);
            }
            return a.Des1 - b.Des1;
        });

        //显示皮肤列表
        m_shop_skin_group.DespawnAll();
        for (int i = 0; i < skin_cfg_list.Count; i++)
        {
            // Each row is reparented without keeping world position and moved to the end, so child
            // order follows the sorted order and _index matches the row's position for the
            // centering scroller.
            awake_item item = m_shop_skin_group.Spawn(b_t_awake_item.transform, b_awake_Grid.transform).GetComponent<awake_item>();
            item.transform.SetParent(b_awake_Grid.transform, false);
            item.transform.SetAsLastSibling();

            // Ownership drives the last ChangeRawImage argument, which is true only for skins the
            // player does not own.
            bool is_have = ui_partner_awake.GetHaveSkin(skin_cfg_list[i].Partner_id, skin_cfg_list[i].Skin_id);

            GlobalFunction.ChangeRawImage(item.b_hb_icon, string.Format("lihui/{0}.png",skin_cfg_list[i].Imagehalf), is_have == false);
            item.b_get_type.text = GetSkinName(skin_cfg_list[i]);
            if (skin_cfg_list[i].Skin_id == m_skin_id)
            {
                center_index = i;
            }
            // The awake marker shows only for Des1 2 skins, the same value SetPartnerSkin checks
            // against the partner's awakened state.
            item.b_awake.gameObject.SetActive(skin_cfg_list[i].Des1 == 2);
            item._skin_id = skin_cfg_list[i].Skin_id;
            item._index = i;

            // Rows are reused across rebuilds; OnClickSkinItem finds the row again from the
            // button's parent.
            Utility.SetButtonEvent(item.b_click, OnClickSkinItem);
        }
        // Centres the scroller on the current skin once every row is placed.
        SetCenterOnChild(center_index);
    }

    /// <summary>
    /// Major-skin version of SetPartnerSkinList: sorted by Get_type, ownership from ui_role_skin,
    /// and the awake marker always hidden.
    /// </summary>
    void SetMajorSkinList()
    {
        int center_index = 0;

        //皮肤
        MajorSkin cur_skin_cfg = Singleton<ActorSkinConfig>.instance.Get(m_skin_id);
        if (cur_skin_cfg == null)
        {
            return;
        }

        Major partner_cfg = Singleton<ActorConfig>.instance.Get(cur_skin_cfg.Major_id);
        if (partner_cfg != null)
        {
            GlobalFunction.ChangeRawImage(b_skin_name, string.Format("rolename/{0}.png", partner_cfg.Name_icon));
        }
        //获取武将所有的皮肤
        List<MajorSkin> skin_cfg_list = Singleton<ActorSkinConfig>.instance.GetAll(cur_skin_cfg.Major_id);
        if (skin_cfg_list == null)
        {
            return;
        }
        //排序
        skin_cfg_list.Sort(delegate(MajorSkin a, MajorSkin b)
        {
            if (a.Get_type == b.Get_type)
            {
                return (a.Major_id - b.Major_id);
            }
            return a.Get_type - b.Get_type;
        });

        //显示皮肤列表
        m_shop_skin_group.DespawnAll();
        for (int i = 0; i < skin_cfg_list.Count; i++)
        {
            awake_item item = m_shop_skin_group.Spawn(b_t_awake_item.transform, b_awake_Grid.transform).GetComponent<awake_item>();
            item.transform.SetParent(b_awake_Grid.transform, false);
            item.transform.SetAsLastSibling();

            bool is_have = ui_role_skin.GetHaveSkin(skin_cfg_list[i].Major_id, skin_cfg_list[i].Skin_id);

            GlobalFunction.ChangeRawImage(item.b_hb_icon, string.Format("lihui/{0}.png", skin_cfg_list[i].Imagehalf), is_have == false);
            item.b_get_type.text = GetSkinName(skin_cfg_list[i]);
            if (skin_cfg_list[i].Skin_id == m_skin_id)
            {
                center_index = i;
            }
            item.b_awake.gameObject.SetActive(false);
            item._skin_id = skin_cfg_list[i].Skin_id;
            item._index = i;

            Utility.SetButtonEvent(item.b_click, OnClickSkinItem);
        }
        SetCenterOnChild(center_index);
    }

    /// <summary>
    /// Fills the detail side for the selected partner skin. One of four states applies: partner not
    /// owned shows tip 169; a Des1 2 skin with no awakened copy shows tip 170; an unowned skin
    /// shows buy only when product info exists; an owned skin shows b_have with message 171. Equip
    /// stays hidden in every state.
    /// </summary>
    void SetPartnerSkin()
    {
        // Can be null after a selection; every use below checks it before reading description or
        // cost.
        p_product_info product_info = Proxy<ShopProxy>.Instance.GetProductInfo(m_product_id);
        //皮肤
        PartnerSkin cur_skin_cfg = Singleton<PartnerSkinConfig>.instance.Get(m_skin_id);
        if (cur_skin_cfg == null)
        {
            return;
        }

        // The figure reloads only when its name changes; the old one is destroyed and the name
        // stored before the load starts, so load_call_back can match the result.
        if (m_cur_lihui_name != cur_skin_cfg.Image3d)
        {
            m_cur_lihui_name = cur_skin_cfg.Image3d;
            DesotryRoleLihui();
            Proxy<GameStoryProxy>.Instance.LoadGameObject(cur_skin_cfg.Image3d, load_call_back, null);
        }

        List<string> skill_list = ui_partner_awake.GetSkinAttrList(m_skin_id);
        // Detail rows are rebuilt from the pool on every selection.
        m_shop_detail_group.DespawnAll();
        for (int i = 0; i < skill_list.Count; i++)
        {
            detail_item item = m_shop_detail_group.Spawn(b_t_detail_item.transform, b_detail_Grid.transform).GetComponent<detail_item>();
            item.transform.SetParent(b_detail_Grid.transform, false);
            item.transform.SetAsLastSibling();

            item.b_detail.text = skill_list[i];
        }
        // The first price image is hidden in all states; only b_skin_price2 is filled, for owned
        // Des1 3 skins.
        b_skin_price.gameObject.SetActive(false);
        if (product_info != null)
        {
            b_detail_desc.text = product_info.description;
        }
        else
        {
            b_detail_desc.text = string.Empty;
        }

        b_have_num.GetComponent<TextMeshProUGUI>().text = Proxy<PlayerProxy>.Instance.PlayerInfo.Gold.ToString();
        //按钮
        //是否有武将
        bool have_partner = IsHavePartner(cur_skin_cfg.Partner_id);
        if (have_partner == false)
        {
            b_tips.gameObject.SetActive(true);
            b_buy.gameObject.SetActive(false);
            b_have.gameObject.SetActive(false);
            b_equip.gameObject.SetActive(false);
            b_tips_desc.text = Singleton<CommonMsgConfig>.instance.GetString(169);//需要拥有武将
        }
        else
        {
            // Awakening matters only for Des1 2 skins; other skins go straight to the ownership
            // check.
            bool is_awake = IsAwakePartner(cur_skin_cfg.Partner_id);
            if (cur_skin_cfg.Des1 == 2 && is_awake == false)
            {
                b_tips.gameObject.SetActive(true);
                b_buy.gameObject.SetActive(false);
                b_have.gameObject.SetActive(false);
                b_equip.gameObject.SetActive(false);
                b_tips_desc.text = Singleton<CommonMsgConfig>.instance.GetString(170);//需要武将超限突破
            }
            else
            {
                bool is_have_skin = ui_partner_awake.GetHaveSkin(cur_skin_cfg.Partner_id, m_skin_id);
                if (is_have_skin == false)
                {
                    b_tips.gameObject.SetActive(false);
                    b_buy.gameObject.SetActive(product_info != null);
                    b_have.gameObject.SetActive(false);
                    b_equip.gameObject.SetActive(false);
                    if (product_info != null)
                    {
                        GlobalFunction.ChangeSprite(b_cost_type, GetCostIcon(product_info.cost.cost_type));
                        b_cost_num.GetComponent<TextMeshProUGUI>().text = product_info.cost.price.ToString();
                    }
                }
                else
                {
                    b_tips.gameObject.SetActive(false);
                    b_buy.gameObject.SetActive(false);
                    b_have.gameObject.SetActive(true);
                    b_equip.gameObject.SetActive(false);
                    b_have.text = Singleton<CommonMsgConfig>.instance.GetString(171);
                    // For an owned Des1 3 skin the product's cost icon and price go into the
                    // second price slot.
                    if (product_info != null && cur_skin_cfg.Des1 == 3)
                    {
                        GlobalFunction.ChangeSprite(b_skin_cost_type2, GetCostIcon(product_info.cost.cost_type));
                        b_skin_price2.GetComponent<TextMeshProUGUI>().text = product_info.cost.price.ToString();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Major-skin version of SetPartnerSkin with three states and no awakening check: no such major
    /// shows tip 1296, an unowned skin shows buy when product info exists, an owned skin shows
    /// message 171.
    /// </summary>
    void SetMajorSkin()
    {
        p_product_info product_info = Proxy<ShopProxy>.Instance.GetProductInfo(m_product_id);
        //皮肤
        MajorSkin cur_skin_cfg = Singleton<ActorSkinConfig>.instance.Get(m_skin_id);
        if (cur_skin_cfg == null)
        {
            return;
        }

        if (m_cur_lihui_name != cur_skin_cfg.Image3d)
        {
            m_cur_lihui_name = cur_skin_cfg.Image3d;
            DesotryRoleLihui();
            Proxy<GameStoryProxy>.Instance.LoadGameObject(cur_skin_cfg.Image3d, load_call_back, null);
        }

        List<string> attr_list = ui_role_skin.GetSkinAttrList(m_skin_id);
        m_shop_detail_group.DespawnAll();
        for (int i = 0; i < attr_list.Count; i++)
        {
            detail_item item = m_shop_detail_group.Spawn(b_t_detail_item.transform, b_detail_Grid.transform).GetComponent<detail_item>();
            item.transform.SetParent(b_detail_Grid.transform, false);
            item.transform.SetAsLastSibling();
            
            item.b_detail.text = attr_list[i];

        }
        b_skin_price.gameObject.SetActive(false);
        if (product_info != null)
        {
            b_detail_desc.text = product_info.description;
        }
        else
        {
            b_detail_desc.text = string.Empty;
        }

        b_have_num.GetComponent<TextMeshProUGUI>().text = Proxy<PlayerProxy>.Instance.PlayerInfo.Gold.ToString();
        //按钮
        //是否有武将
        bool have_partner = IsHaveMajor(cur_skin_cfg.Major_id);
        if (have_partner == false)
        {
            b_tips.gameObject.SetActive(true);
            b_buy.gameObject.SetActive(false);
            b_have.gameObject.SetActive(false);
            b_equip.gameObject.SetActive(false);
            b_tips_desc.text = Singleton<CommonMsgConfig>.instance.GetString(1296);//需要拥有武将
        }
        else
        {
            
                bool is_have_skin = ui_role_skin.GetHaveSkin(cur_skin_cfg.Major_id, m_skin_id);
                if (is_have_skin == false)
                {
                    b_tips.gameObject.SetActive(false);
                    b_buy.gameObject.SetActive(product_info != null);
                    b_have.gameObject.SetActive(false);
                    b_equip.gameObject.SetActive(false);
                    if (product_info != null)
                    {
                        GlobalFunction.ChangeSprite(b_cost_type, GetCostIcon(product_info.cost.cost_type));
                        b_cost_num.GetComponent<TextMeshProUGUI>().text = product_info.cost.price.ToString();
                    }
                }
                else
                {
                    b_tips.gameObject.SetActive(false);
                    b_buy.gameObject.SetActive(false);
                    b_have.gameObject.SetActive(true);
                    b_equip.gameObject.SetActive(false);
                    b_have.text = Singleton<CommonMsgConfig>.instance.GetString(171);
                }
            
        }
    }

    /// <summary>
    /// Linear scan of the player's partners; true if any instance has the given config id.
    /// </summary>
    bool IsHavePartner(int p_partner_cfg_id)
    {
        List<PartnerInfo> partner_list = Proxy<PlayerProxy>.Instance.PlayerInfo.partnerList;
        for (int i = 0; i < partner_list.Count; i++)
        {
            if (partner_list[i].cfg.Partner_id == p_partner_cfg_id)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True only when one partner instance both matches the id and is awake, so an owned but
    /// unawakened partner gives false.
    /// </summary>
    bool IsAwakePartner(int p_partner_cfg_id)
    {
        List<PartnerInfo> partner_list = Proxy<PlayerProxy>.Instance.PlayerInfo.partnerList;
        for (int i = 0; i < partner_list.Count; i++)
        {
            if (partner_list[i].cfg.Partner_id == p_partner_cfg_id && partner_list[i].isAwake == true)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same scan over the player's actors, matched by Major_id.
    /// </summary>
    bool IsHaveMajor(int p_major_cfg_id)
    {
        List<ActorInfo> actor_list = Proxy<PlayerProxy>.Instance.PlayerInfo.actorList;
        for (int i = 0; i < actor_list.Count; i++)
        {
            if (actor_list[i].Cfg.Major_id == p_major_cfg_id)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// List label: a Des1 1 skin uses message 172; any other uses the name of the skin's shop
    /// product, or an empty string when no product info is found.
    /// </summary>
    string GetSkinName(PartnerSkin p_skin_cfg)
    {
        string skin_name = string.Empty;
        if (p_skin_cfg.Des1 == 1)
        {
            skin_name = Singleton<CommonMsgConfig>.instance.GetString(172);
        }
        else
        {
            int product_id = Proxy<ShopProxy>.Instance.GetSkinProductId(p_skin_cfg.Skin_id);

            p_product_info product_info = Proxy<ShopProxy>.Instance.GetProductInfo(product_id);
            if (product_info != null)
            {
                skin_name = product_info.name;
            }
        }
        return skin_name;
    }

    /// <summary>
    /// Same rule as the partner overload, keyed on Get_type.
    /// </summary>
    string GetSkinName(MajorSkin p_skin_cfg)
    {
        string skin_name = string.Empty;
        if (p_skin_cfg.Get_type == 1)
        {
            skin_name = Singleton<CommonMsgConfig>.instance.GetString(172);
        }
        else
        {
            int product_id = Proxy<ShopProxy>.Instance.GetSkinProductId(p_skin_cfg.Skin_id);

            p_product_info product_info = Proxy<ShopProxy>.Instance.GetProductInfo(product_id);
            if (product_info != null)
            {
                skin_name = product_info.name;
            }
        }
        return skin_name;
    }

    /// <summary>
    /// 加载立绘回调，设置世界层
    /// </summary>
    /// <param name="p_name"></param>
    /// <param name="p_obj"></param>
    void load_call_back(string p_name, GameObject p_obj)
    {
        // With no holder, the loaded object is destroyed rather than left unparented in the scene.
        if (b_parter_3d == null)
        {
            GameObject.DestroyImmediate(p_obj);
            return;
        }

        // Only one figure is kept: a load for a figure that is no longer selected, or one that
        // completes after another figure is already attached, is destroyed, so two quick
        // selections cannot stack figures under the same parent.
        if (p_name != m_cur_lihui_name || b_parter_3d.transform.childCount > 0)
        {
            GameObject.DestroyImmediate(p_obj);
            return;
        }

        b_parter_3d.gameObject.SetActive(true);
        // The figure takes the holder's layer, and the holder's SortingGroup copies the panel
        // Canvas's sortingOrder so the figure draws at the panel's depth.
        ui_story.set_layer(p_obj, b_parter_3d.gameObject.layer);
        p_obj.transform.SetParent(b_parter_3d.transform, false);
        b_parter_3d.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = transform.GetComponent<Canvas>().sortingOrder;
    }

    /// <summary>
    /// 关闭时删除小人
    /// </summary>
    void DesotryRoleLihui()
    {
        // Only the first child is destroyed; load_call_back never attaches a second, so this
        // empties the holder, and DestroyImmediate makes the childCount check in the next load see
        // it empty at once.
        if (b_parter_3d.transform.childCount > 0)
        {
            GameObject.DestroyImmediate(b_parter_3d.transform.GetChild(0).gameObject);
        }
    }

    void OnClickSkinItem(UnityEngine.UI.Button p_bt)
    {
        if (p_bt == null)
        {
            return;
        }
        // The clicked button sits directly under its row, so the row component is on the button's
        // parent.
        awake_item item = p_bt.transform.parent.GetComponent<awake_item>();
        if (item == null)
        {
            return;
        }

        // Reselecting the current skin does nothing, avoiding a redraw and figure reload.
        if (item._skin_id == m_skin_id)
        {
            return;
        }

        // The scroller component sits two levels above the grid and is told to move to the clicked
        // row's index.
        CenterOnChild center_Child = b_awake_Grid.transform.parent.parent.GetComponent<CenterOnChild>();
        if (center_Child != null)
        {
            center_Child.SetCenterIndex(item._index);
        }

        m_skin_id = (int)item._skin_id;

        // A product id of 0 means the skin has no product, so -1 is stored; only the detail side
        // is redrawn, not the list.
        int product_id = Proxy<ShopProxy>.Instance.GetSkinProductId(m_skin_id);
        if (product_id != 0)
        {
            m_product_id = product_id;
        }
        else
        {
            m_product_id = -1;
        }

        //刷新右侧显示
        if (m_type == NetProtocal.e_detail_type.partner_skin)
        {
            SetPartnerSkin();
        }
        else
        {
            SetMajorSkin();
        }
    }

    private void SetCenterOnChild( int p_center_index)
    {
        // The component is disabled before the index is written and re-enabled after, so any
        // handling it does on enable runs with the new index.
        CenterOnChild center_Child = b_awake_Grid.transform.parent.parent.GetComponent<CenterOnChild>();
        if (center_Child != null)
        {
            center_Child.enabled = false;
            center_Child.center_index = p_center_index;
            center_Child.enabled = true;
        }
    }

    void BindGridDragEvent()
    {
        if (b_awake_Grid != null)
        {
            CenterOnChild center_Child = b_awake_Grid.transform.parent.parent.GetComponent<CenterOnChild>();
            if (center_Child != null)
            {
                center_Child.onCenter += OnSkinSelect;
            }
        }
    }

    /// <summary>
    /// Runs when the scroller settles on a row; the same selection update as OnClickSkinItem, minus
    /// moving the scroller, which has already moved.
    /// </summary>
    private void OnSkinSelect(GameObject p_obj)
    {
        if (p_obj == null)
        {
            return;
        }
        awake_item item = p_obj.GetComponent<awake_item>();
        if (item == null)
        {
            return;
        }

        if (item._skin_id == m_skin_id)
        {
            return;
        }

        m_skin_id = (int)item._skin_id;

        int product_id = Proxy<ShopProxy>.Instance.GetSkinProductId(m_skin_id);
        if (product_id != 0)
        {
            m_product_id = product_id;
        }
        else
        {
            m_product_id = -1;
        }

        //刷新右侧显示
        if (m_type == NetProtocal.e_detail_type.partner_skin)
        {
            SetPartnerSkin();
        }
        else
        {
            SetMajorSkin();
        }
    }

    void OnClickClose()
    {
        Singleton<ViewControl>.instance.DoBack();
    }

    /// <summary>
    /// Sends a request for one unit of m_product_id in eShop. If the owner is missing, or for
    /// partner skins none of the owned copies is awake, a confirmation box with message 1297, 1298
    /// or 1299 opens first and the request is sent only from its callback; otherwise it is sent at
    /// once.
    /// </summary>
    void OnClickBuy()
    {
        if (m_type == NetProtocal.e_detail_type.partner_skin)
        {
            PartnerSkin skin_cfg = Singleton<PartnerSkinConfig>.instance.Get(m_skin_id);
            Partner partner_cfg = Singleton<PartnerConfig>.instance.Get(skin_cfg.Partner_id);
            List<PartnerInfo> partner_list = Proxy<PlayerProxy>.Instance.GetPartnerListByCfgId(skin_cfg.Partner_id, true);
            string name = partner_cfg.Name;
            if (partner_list == null || partner_list.Count == 0)
            {
                GlobalFunction.ShowBox1(string.Format(Singleton<CommonMsgConfig>.instance.GetString(1297), name), 2, false, (a) =>
                {
                    // The callback reads m_product_id when it runs, not when the box opens.
                    Proxy<ShopProxy>.Instance.c2s_buy_product((int)m_product_id, 1, ShopProxy.ShopType.eShop);
                });
            }
            else
            {
                bool is_awake = false;
                for (int i = 0; i < partner_list.Count; i++)
                {
                    if (partner_list[i].isAwake == true)
                    {
                        is_awake = true;
                        break;
                    }
                }
                if (is_awake == false)
                {
                    GlobalFunction.ShowBox1(Singleton<CommonMsgConfig>.instance.GetString(1298), 2, false, (a) =>
                    {
                        Proxy<ShopProxy>.Instance.c2s_buy_product((int)m_product_id, 1, ShopProxy.ShopType.eShop);
                    });
                }
                else
                {
                    Proxy<ShopProxy>.Instance.c2s_buy_product((int)m_product_id, 1, ShopProxy.ShopType.eShop);
                }
            }
        }
        else
        {
            MajorSkin skin_cfg = Singleton<ActorSkinConfig>.instance.Get(m_skin_id);
            Major partner_cfg = Singleton<ActorConfig>.instance.Get(skin_cfg.Major_id);
            ActorInfo major_info = Proxy<PlayerProxy>.Instance.GetActorInfo(skin_cfg.Major_id);
            if (major_info == null)
            {
                // The name is placed in the format string GetQualityColor(0) returns before going
                // into message 1299.
                string name = string.Format(GlobalFunction.GetQualityColor(0), partner_cfg.Name);
                GlobalFunction.ShowBox1(string.Format(Singleton<CommonMsgConfig>.instance.GetString(1299), name), 2, false, (a) =>
                {
                    Proxy<ShopProxy>.Instance.c2s_buy_product((int)m_product_id, 1, ShopProxy.ShopType.eShop);
                });
            }
            else
            {
                Proxy<ShopProxy>.Instance.c2s_buy_product((int)m_product_id, 1, ShopProxy.ShopType.eShop);
            }
        }
    }

    void OnClickEquip()
    {
    }

    /// <summary>
    /// Maps a cost type to a sprite name for ChangeSprite; types other than the three handled give
    /// an empty string.
    /// </summary>
    public static string GetCostIcon(e_cost_type p_type)
    {
        switch (p_type)
        {
            case e_cost_type.gold1:
                return "ui_mainmenu_jiemian_xuantianjing";
            case e_cost_type.lingshi1:
                return "ui_mainmenu_jiemian_lingshi";
            case e_cost_type.rmb1:
                return "ui_shop_jiemian_yuan";
        }
        return string.Empty;
    }

    /// <summary>
    /// Maps a cost type to an item icon path; rmb1 and any other unhandled type give an empty
    /// string.
    /// </summary>
    public static string GetCostIcon2(e_cost_type p_type)
    {
        switch (p_type)
        {
            case e_cost_type.gold1:
                return "item/icon_xuantianjing.png";
            case e_cost_type.lingshi1:
                return "item/icon_lingshi.png";
        }
        return string.Empty;
    }

    /// <summary>
    /// Pooled detail row holding one attribute line.
    /// </summary>
    public class detail_item : MonoBehaviour
    {
        public TextMeshProUGUI b_detail = null;
    }
    /// <summary>
    /// Pooled list row; _skin_id and _index are written at each spawn and read back by the click
    /// and centering handlers.
    /// </summary>
    public class awake_item : MonoBehaviour
    {
        public Image b_hb_bg = null;
        public YYRawImage b_hb_icon = null;
        public TextMeshProUGUI b_get_type = null;
        public UnityEngine.UI.Button b_click = null;
        public Image b_awake = null;

        public int _skin_id = 0;
        public int _index = 0;
    }
}
