/*
 * Runs a card-draw panel through three views: picking a draw kind, picking one or ten draws, and
 * revealing the drawn cards one at a time. Clicks set m_cash_type and m_take_type. CheckCash
 * compares the player's count against the draw size and may offer to pay the shortfall in another
 * currency, and TakeCard then sends the draw request and sets m_is_playing. The CardProxy
 * notifications ui_card_refresh and ui_card_play_end start the reveal, where SetState2, DoAddCard,
 * AddOne, ShowModel and OnModelClose loop on timers over the cached partner ids until CardShowEnd
 * clears m_is_playing. Three pool groups own the spawned items, and guide mode (CashType.e_guide)
 * swaps the draw for one fixed reward card.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Game.Proxy.Player;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Assets.Game.Proxy;

internal class ui_card : BaseUIPanel
{
    /// <summary>
    /// Picks which view InitPanel builds. Within this class m_panel_type is only assigned state0 or
    /// state1; the result view b_state2 is shown directly by SetState2 and the guide methods.
    /// </summary>
    public enum CardPanelType
    {
        state0			= 1,
        state1          = 2,
        state2          = 3,
    }

    /// <summary>
    /// Each value is cast to int and used as the key for DrawConsumeConfig.GetCost and as the draw
    /// type in c2s_draw. It is also the key for the icon, count and label lookups below. e_guide
    /// switches InitPanel and the click handlers to the guide flow.
    /// </summary>
    public enum CashType
    {
        e_normal		= 1,
        e_advanced		= 2,
        e_gold          = 3,
        e_lingshi       = 4,
        e_guide         = 10,
    }

    /// <summary>
    /// The numeric value is the number of draws. It is sent as is to c2s_draw, so e_10 requests
    /// ten.
    /// </summary>
    public enum TakeType
    {
        e_1             = 1,
        e_10            = 10,
    }
    /// <summary>
    /// UI references named b_* are assumed to be bound to the panel's child objects before the
    /// lifecycle overrides run; none of them is assigned in this class.
    /// </summary>
    Transform b_bg;
    Button b_skip;
    GridLayoutGroup b_cash_grid1;
    Transform b_state0;
    Button b_quit0;
    GridLayoutGroup b_type_grid;
    Transform b_state1;
    Button b_quit;
    Button b_take_one;
    Button b_take_ten;
    Image b_take_image;
    TextMeshProUGUI b_cash_num;
    Image b_take_image2;
    TextMeshProUGUI b_cash_num2;
    Transform b_state2;
    GridLayoutGroup b_card_grid;
    Button b_back;
    Button b_again;
    TextMeshProUGUI b_again_desc;
    Image b_cost_icon;
    TextMeshProUGUI b_cost_num;
    Text b_skip_desc;
    card_item b_t_card_item;
    cash_item b_t_cash_item;
    type_item b_t_type_item;

    /// <summary>
    /// Draw state shared by the click handlers, the cost display and the reveal loop; m_cash_type
    /// and m_take_type persist after a draw, so "again" repeats the same kind and count.
    /// </summary>
    CardPanelType m_panel_type = CardPanelType.state0;
    CashType      m_cash_type = CashType.e_normal;  //点击的是那种抽卡方式
    TakeType      m_take_type = TakeType.e_1; //一次十次
    /// <summary>
    /// Position of the next card to reveal in m_card_list. AddOne advances it and CardShowEnd
    /// resets it to 0 for the next draw.
    /// </summary>
    int m_index = 0;
    List<long> m_card_list;
    /// <summary>
    /// True while reveals should run fast; SkipShow stores the inverse of the skip button's
    /// visibility here.
    /// </summary>
    bool m_is_skip = false;
    /// <summary>
    /// Delay in seconds before each card is added: 1.0 normally, 0.2 after skip.
    /// </summary>
    float t_anima_time = 1.0f;
    /// <summary>
    /// Instance id of the card last added by AddOne. The reveal loop pauses on high-quality cards,
    /// so ShowModel still sees that card's id when it fires 0.5 s later.
    /// </summary>
    long m_now_partner_id = 0;
    /// <summary>
    /// Blocks quitting, drawing and long-press while a request or reveal is in progress; set in
    /// TakeCard and cleared only in CardShowEnd.
    /// </summary>
    bool m_is_playing = false;
    /// <summary>
    /// Set in OnDestroy so timer callbacks that fire later can bail out instead of touching the
    /// closed panel.
    /// </summary>
    bool m_is_destory = false;
    PoolManager.PoolGroup   m_card_group;
    PoolManager.PrefabPool  m_card_pool;

    PoolManager.PoolGroup   m_card_cush_group;
    PoolManager.PrefabPool  m_card_cush_pool;

    PoolManager.PoolGroup   m_card_type_group;
    PoolManager.PrefabPool  m_card_type_pool;
    /// <summary>
    /// Scratch list reused by the type grid and the cash grid. Whichever method ran last owns its
    /// contents, so call order matters in SetState0.
    /// </summary>
    List<CashType> t_type_list;
    /// <summary>
    /// Deferred reveal of a high-quality card's name, stars and portrait. AddOne or ShowGuideCard
    /// stores it, and OnModelClose runs it once the result panel closes.
    /// </summary>
    UnityEngine.Events.UnityAction m_show_modle_call_back;
    float m_press_time = 0.0f;
    /// <summary>
    /// Id of the pending long-press timer; 0 means none is pending.
    /// </summary>
    int   m_press_timer = 0;


    public override void SetPanlAttribite()
    {
        // Uses the runtime type name as the panel name, here "ui_card".
        this.PanelName = this.GetType().ToString();
        this.IsInStack = true;
    }

    public override void RegNotifacationAndHandler()
    {
        this.RegNotifacationAndHandler(ENotificationIDs.ui_card_refresh, this.OnCardRefresh);
        this.RegNotifacationAndHandler(ENotificationIDs.ui_card_cash_refresh, this.OnCardCashRefresh);
        this.RegNotifacationAndHandler(ENotificationIDs.ui_card_play_end, this.OnCardAnimationEnd);
        // 监听商店充值
        this.RegNotifacationAndHandler(ENotificationIDs.shop_top_refresh, this.OnCardCashRefresh);
    }

    public override void AddComponentEvents()
    {
        Utility.AddButtonEvent(b_quit0, OnClickQuit0);
        Utility.AddButtonEvent(b_quit, OnClickQuit);
        Utility.AddButtonEvent(b_take_one, OnClickTakeOne);
        Utility.AddButtonEvent(b_take_ten, OnClickTakeTen);
        Utility.AddButtonEvent(b_back, OnClickBack);
        Utility.AddButtonEvent(b_again, OnClickAgain);
        Utility.AddButtonEvent(b_skip, OnClickSkip);
    }

    public override void OnRefreshPanel(object obj)
    {
        // Any obj passed here must be null or a boxed int; unboxing another type throws
        // InvalidCastException. A value of 0 keeps the current draw kind, and 10 opens the panel
        // in guide mode.
        Main.SubEventSystemCount();

        if (obj != null)
        {
            int t_value = (int)obj;
            if (t_value != 0)
            {
                m_cash_type = (CashType)t_value;
            }
        }
        // Pools must exist before InitPanel, because building the grids spawns items from them.
        PoolCreate();
        InitPanel();
        // Starts the guide for group 13 only while that group is unfinished.
        int t_guide_group = 13;
        if (!Proxy<GuideProxy>.Instance.IsGuideGroupFinish(t_guide_group))
        {
            Proxy<GuideProxy>.Instance.NonLinearGuide(t_guide_group);
        }

        // Notifies the server that the draw screen is open, after the local view is already built.
        Proxy<CardProxy>.Instance.c2s_enter_draw();
    }

    public override void OnDestroy()
    {
        m_is_destory = true;
        // Tells CardProxy the panel is hidden and closed, then destroys the three pool groups and
        // everything they spawned.
        Proxy<CardProxy>.Instance.OnUIShowHide(false);
        Proxy<CardProxy>.Instance.OnCloseCardUI();
        PoolDelete();
        base.OnDestroy();
    }

    void OnEnable()
    {
        Proxy<CardProxy>.Instance.OnUIShowHide(true);
    }

    void OnCardRefresh(INotification noti)
    {
        // A draw result has arrived: the skip button shows, the choice views and cash grid hide,
        // and the proxy plays its intro animation, whose end raises ui_card_play_end.
        SkipShow(true);

        b_state1.gameObject.SetActive(false);
        b_state2.gameObject.SetActive(false);
        b_cash_grid1.gameObject.SetActive(false);

        Proxy<CardProxy>.Instance.PlayAnimation1();
    }

    void OnCardCashRefresh(INotification noti)
    {
        // Refreshes the one- and ten-draw cost labels first, then the cash grid for whichever view
        // is current. Any view other than state0 uses the state1 currency list.
        SetCash();

        //specialy for state0 state1 update cash
        if (m_panel_type == CardPanelType.state0)
        {
            SetState0Cash();
        }
        else
        {
            SetState1Cash();
        }
    }

    // 真正开始抽卡，在此之前，右上角cash只能增加
    void OnCardAnimationEnd(INotification noti)
    {
        // Shows the result view and starts revealing the cards from the proxy cache.
        SetState2();
    }

    void PoolCreate()
    {
        // Each group gets one prefab pool whose prefab is the matching template item, so Spawn
        // calls below clone b_t_card_item, b_t_cash_item or b_t_type_item.
        m_card_group = PoolManager.PoolManager.groups.Create("card_item");
        m_card_pool = new PoolManager.PrefabPool();
        m_card_pool.logMessages = false;
        m_card_pool.prefab = b_t_card_item.transform;//资源  
        m_card_group.CreatePool(m_card_pool);

        m_card_cush_group = PoolManager.PoolManager.groups.Create("card_cush");
        m_card_cush_pool = new PoolManager.PrefabPool();
        m_card_cush_pool.logMessages = false;
        m_card_cush_pool.prefab = b_t_cash_item.transform;//资源  
        m_card_cush_group.CreatePool(m_card_cush_pool);

        m_card_type_group = PoolManager.PoolManager.groups.Create("card_type");
        m_card_type_pool = new PoolManager.PrefabPool();
        m_card_type_pool.logMessages = false;
        m_card_type_pool.prefab = b_t_type_item.transform;//资源  
        m_card_type_group.CreatePool(m_card_type_pool);
    }

    void PoolDelete()
    {
        // Null checks cover an OnDestroy that runs before OnRefreshPanel ever created the groups.
        if (m_card_group != null)
        {
            m_card_group.Destroy();
        }
        if (m_card_cush_group != null)
        {
            m_card_cush_group.Destroy();
        }
        if (m_card_type_group != null)
        {
            m_card_type_group.Destroy();
        }
    }

    // 恢复到这个界面，仍然需要更新协议
    public override void OnRestoreUI()
    {
        // Returning to this panel from another one flags that network updates are needed again.
        Proxy<LoginProxy>.Instance.NeedNetwork = true;
    }

    void OnClickQuit0()
    {
        // Leaves the whole panel from the first view, closing the network panel before going back.
        Proxy<LoginProxy>.Instance.CloseNetworkPanel();
        Singleton<ViewControl>.instance.DoBack();
    }

    void OnClickQuit()
    {
        // Ignored during a draw or reveal; otherwise returns from the one/ten view to the type
        // picker.
        if (m_is_playing)
        {
            return;
        }

        m_panel_type = CardPanelType.state0;
        InitPanel();
    }

    void OnClickBook()
    {
        // Shared by the take-one, take-ten and again buttons; m_take_type must already be set.
        // Guide mode skips the cost check and shows the fixed guide card.
        if (m_cash_type == CashType.e_guide)
        {
            ShowGuideCard();
        }
        else
        {
            CheckCash();
        }
    }

    void OnClickTakeOne()
    {
        // Ignored while a draw is running, so m_take_type cannot change under an in-flight
        // request.
        if (m_is_playing)
        {
            return;
        }

        m_take_type = TakeType.e_1;
        OnClickBook();
    }

    void OnClickTakeTen()
    {
        if (m_is_playing)
        {
            return;
        }

        m_take_type = TakeType.e_10;
        OnClickBook();
    }

    void OnClickBack()
    {
        // Plays the proxy's return animation and rebuilds the one/ten view, which also refreshes
        // the counts after the draw.
        Proxy<CardProxy>.Instance.PlayAnimation0();

        m_panel_type = CardPanelType.state1;
        InitPanel();

    }

    void OnClickAgain()
    {
        // Repeats the last draw with the same m_cash_type and m_take_type; TakeCard's m_is_playing
        // guard still applies.
        OnClickBook();
    }

    void OnClickSkip()
    {
        // Once skip is active a second click does nothing; the faster delay takes effect from the
        // next DoAddCard.
        if (m_is_skip)
        {
            return;
        }

        SkipShow(false);
    }

    void ClickItemCash(Button p_bt)
    {
        if (p_bt == null)
        {
            return;
        }
        // The button is a child of the cash item, so its parent carries the cash_item component.
        var t_item = p_bt.transform.parent.GetComponent<cash_item>();
        if (t_item == null)
        {
            return;
        }

        // Only the gold entry opens the shop; SetCashGrid shows the add button only on that entry.
        if (t_item.m_type == CashType.e_gold)
        {
            Singleton<UIJumpManager>.instance.UIJump(UIJumpType.e_shop_gold);
        }
    }

    void OnClickTypeItem(Button p_bt)
    {
        // In guide mode any type click reveals the guide card at once, without the one/ten view.
        if (m_cash_type == CashType.e_guide)
        {
            ShowGuideCard();
            return;
        }
        if (p_bt == null)
        {
            return;
        }
        // The button's parent holds the type_item with the chosen draw kind.
        var t_item = p_bt.transform.parent.GetComponent<type_item>();
        if (t_item == null)
        {
            return;
        }
        m_panel_type = CardPanelType.state1;
        m_cash_type = t_item.m_type;
        InitPanel();
    }

    void InitPanel()
    {
        // Guide mode takes priority over m_panel_type; otherwise state0 builds the type picker and
        // every other value builds the one/ten view.
        if (m_cash_type == CashType.e_guide)
        {
            // 引导新手招募
            SetGuideInfo();
        }
        else if (m_panel_type == CardPanelType.state0)
        {
            SetState0();
        }
        else
        {
            SetState1();
        }
    }

    void SetState0()
    {
        b_state0.gameObject.SetActive(true);
        b_state1.gameObject.SetActive(false);
        b_state2.gameObject.SetActive(false);
        b_cash_grid1.gameObject.SetActive(true);
        // Must run before t_type_list is reassigned below: SetState0Cash fills the shared list
        // with four currencies for the cash grid, and the list is then replaced with the two draw
        // kinds for the type grid.
        SetState0Cash();
        if (t_type_list != null)
        {
            t_type_list.Clear();
        }
        t_type_list = new List<CashType> { CashType.e_normal, CashType.e_advanced };
        // Returns the old type items to the pool before spawning, so rebuilding does not stack
        // duplicates.
        m_card_type_group.DespawnAll();
        for (int i = 0; i < t_type_list.Count; i++)
        {
            var t_item = m_card_type_group.Spawn(b_t_type_item.transform, b_type_grid.transform).GetComponent<type_item>();
            // Reparents with worldPositionStays false so the item takes the grid's layout rather
            // than keeping its spawn position.
            t_item.transform.SetParent(b_type_grid.transform, false);
            t_item.transform.SetAsLastSibling();
            GlobalFunction.ChangeSprite(t_item.b_image, GetCardImage(t_type_list[i]));
            t_item.m_type = t_type_list[i];
            // Every type item routes to OnClickTypeItem, which reads the chosen kind from the
            // item's m_type.
            Utility.SetButtonEvent(t_item.b_type_click, OnClickTypeItem);
        }
    }

    void SetState0Cash()
    {
        if (t_type_list != null)
        {
            t_type_list.Clear();
        }
        // The first view's cash bar lists all four currencies, in this order.
        t_type_list = new List<CashType> { CashType.e_normal, CashType.e_advanced, CashType.e_lingshi, CashType.e_gold };
        SetCashGrid();
    }

    void SetCashGrid()
    {
        // Despawns and respawns one cash item per entry of t_type_list, so the caller must fill
        // that list first.
        m_card_cush_group.DespawnAll();
        for (int i = 0; i < t_type_list.Count; i++)
        {
            var t_item = m_card_cush_group.Spawn(b_t_cash_item.transform, b_cash_grid1.transform).GetComponent<cash_item>();
            t_item.transform.SetParent(b_cash_grid1.transform, false);
            t_item.transform.SetAsLastSibling();

            t_item.m_type = t_type_list[i];
            GlobalFunction.ChangeSprite(t_item.b_cash_icon, GetSprite(t_type_list[i]));
            t_item.b_cash_num.text = GetCostNum(t_type_list[i]).ToString();
            // Only gold gets a visible add button, which ClickItemCash turns into a shop jump.
            t_item.b_add.gameObject.SetActive(t_type_list[i] == CashType.e_gold);
            Utility.SetButtonEvent(t_item.b_add, ClickItemCash);
        }
    }

    public string GetCostType(CashType p_cash_type)
    {
        // Label of the item a draw kind consumes, used in the not-enough tip. Lingshi and guide
        // have no entry and return an empty string.
        switch (p_cash_type)
        {
            case CashType.e_normal:
                return Singleton<CommonMsgConfig>.instance.GetString(78); //78=灵符
            case CashType.e_advanced:
                return Singleton<CommonMsgConfig>.instance.GetString(79); //79=高级灵符
            case CashType.e_gold:
                return Singleton<CommonMsgConfig>.instance.GetString(80); //80=玄天晶
            default:
                break;
        }
        return string.Empty;
    }

    public int GetCostNum(CashType p_cash_type)
    {
        // Current balance from the player info for each kind; e_guide and unknown values count as
        // 0.
        switch (p_cash_type)
        {
            case CashType.e_normal:
                return Proxy<PlayerProxy>.Instance.PlayerInfo.Spell;
            case CashType.e_advanced:
                return Proxy<PlayerProxy>.Instance.PlayerInfo.SupperSpell;
            case CashType.e_gold:
                return Proxy<PlayerProxy>.Instance.PlayerInfo.Gold;
            case CashType.e_lingshi:
                return Proxy<PlayerProxy>.Instance.PlayerInfo.Lingshi;
            default:
                break;
        }
        return 0;
    }

    public string GetSprite(CashType p_cash_type)
    {
        // Icon names for the four currencies; any other kind returns an empty string.
        switch (p_cash_type)
        {
            case CashType.e_normal:
                return "ui_main_icon_lingfuchou";
            case CashType.e_advanced:
                return "ui_main_icon_gaojilingfu";
            case CashType.e_gold:
                return "ui_mainmenu_jiemian_xuantianjing";
            case CashType.e_lingshi:
                return "ui_mainmenu_jiemian_lingshi";
            default:
                break;
        }
        return string.Empty;
    }

    public string GetCardImage(CashType p_cash_type)
    {
        // Button image for each draw kind in the type grid. e_gold is also mapped, though
        // SetState0 and SetGuideState1 spawn only normal and advanced.
        switch (p_cash_type)
        {
            case CashType.e_normal:
                return "ui_chouka_button_nka";
            case CashType.e_advanced:
                return "ui_chouka_button_gaojika";
            case CashType.e_gold:
                return "ui_chouka_button_lingshika";
            default:
                break;
        }
        return string.Empty;
    }

    void SetState1()
    {
        b_state0.gameObject.SetActive(false);
        b_state1.gameObject.SetActive(true);
        b_state2.gameObject.SetActive(false);
        b_cash_grid1.gameObject.SetActive(true);
        SetState1Cash();
        SetCash();
    }

    /// <summary>
    /// Cash bar for the one/ten view: normal shows lingshi and advanced shows gold. For any other
    /// kind the list is cleared but not reassigned, so the grid keeps the previous entries.
    /// </summary>
    void SetState1Cash()
    {
        if (t_type_list != null)
        {
            t_type_list.Clear();
        }
        // With m_cash_type left unset, the cleared old list is what SetCashGrid spawns from.
        if (m_cash_type == CashType.e_normal)
        {
            t_type_list = new List<CashType> { CashType.e_lingshi };
        }
        else if (m_cash_type == CashType.e_advanced)
        {
            t_type_list = new List<CashType> { CashType.e_gold };
        }
        SetCashGrid();
    }

    void SetCash()
    {
        // Fills the one-draw label (b_cash_num, b_take_image) and then the ten-draw label
        // (b_cash_num2, b_take_image2) from the same balance t_num.
        var t_need_cost = Singleton<DrawConsumeConfig>.instance.GetCost((int)m_cash_type);

        int t_num = GetCostNum(m_cash_type);
        string t_num_show = t_num.ToString();
        string t_img_show = GetSprite(m_cash_type);
        int t_need_card = 1;
        // With no item left, a non-zero Cost_type_1 means the missing draw can be paid in another
        // currency, and that price is shown instead of the item count.
        if (t_num < t_need_card)
        {
            if (t_need_cost.Cost_type_1 != 0)
            {
                // Example: balance 0 and Cost_num_1 of 50 gives (1 - 0) * 50 = 50 shown. It turns
                // red when the matching currency balance is below 50.
                t_num_show = GetCostCoin(t_num, t_need_card);
                int t_coin_num = GetCostCoinNum(t_num, t_need_card);
                if (t_need_cost.Cost_type_1 == 4)
                {
                    //灵石
                    if (Proxy<PlayerProxy>.Instance.PlayerInfo.Lingshi < t_coin_num)
                    {
                        t_num_show = string.Format("<color=#ff0000>{0}</color>", t_coin_num);
                    }
                }
                else if (t_need_cost.Cost_type_1 == 3)
                {
                    //玄天精
                    if (Proxy<PlayerProxy>.Instance.PlayerInfo.Gold < t_coin_num)
                    {
                        t_num_show = string.Format("<color=#ff0000>{0}</color>", t_coin_num);
                    }
                }
                b_cash_num.text = t_num_show;

                t_img_show = GetCostImage();
                GlobalFunction.ChangeSprite(b_take_image, t_img_show);

            }
            else
            {
                // No alternative currency, so the empty count appears in red as "0/1".
                t_num_show = string.Format("<color=#ff0000>{0}</color>", t_num);
                b_cash_num.text = t_num_show + "/1";
                GlobalFunction.ChangeSprite(b_take_image, t_img_show);
            }
        }
        else
        {
            // Enough for one draw, e.g. "3/1", with the draw item's own icon.
            b_cash_num.text = t_num.ToString() + "/1";
            GlobalFunction.ChangeSprite(b_take_image, t_img_show);
        }

        t_need_card = 10;
        // The ten-draw label offers the alternative price only at a balance of exactly 0. Example:
        // balance 0 and Cost_num_1 of 50 gives (10 - 0) * 50 = 500.
        if (t_num == 0)
        {
            //没了
            if (t_need_cost.Cost_type_1 != 0)
            {
                t_num_show = GetCostCoin(t_num, t_need_card);
                int t_coin_num = GetCostCoinNum(t_num, t_need_card);

                if (t_need_cost.Cost_type_1 == 4)
                {
                    //灵石
                    if (Proxy<PlayerProxy>.Instance.PlayerInfo.Lingshi < t_coin_num)
                    {
                        t_num_show = string.Format("<color=#ff0000>{0}</color>", t_coin_num);
                    }
                }
                else if (t_need_cost.Cost_type_1 == 3)
                {
                    //玄天精
                    if (Proxy<PlayerProxy>.Instance.PlayerInfo.Gold < t_coin_num)
                    {
                        t_num_show = string.Format("<color=#ff0000>{0}</color>", t_coin_num);
                    }
                }
                b_cash_num2.text = t_num_show;

                t_img_show = GetCostImage();
                GlobalFunction.ChangeSprite(b_take_image2, t_img_show);

            }
            else
            {
                t_num_show = string.Format("<color=#ff0000>{0}</color>", t_num);
                b_cash_num2.text = t_num_show + "/10";
                GlobalFunction.ChangeSprite(b_take_image2, t_img_show);
            }
        }
        else if (t_num >= 1 && t_num < t_need_card)
        {
            //不够
            t_num_show = string.Format("<color=#ff0000>{0}</color>", t_num);
            b_cash_num2.text = t_num_show + "/10";
            GlobalFunction.ChangeSprite(b_take_image2, t_img_show);
        }
        else
        {
            // Enough for ten, e.g. "12/10", uncoloured.
            b_cash_num2.text = t_num_show + "/10";
            GlobalFunction.ChangeSprite(b_take_image2, t_img_show);
        }
    }

    void CheckCash()
    {
        // Decides whether a draw can go ahead. Enough items sends it at once, a shortfall with an
        // alternative currency asks for confirmation before sending, and otherwise only a tip is
        // shown.
        var t_need_cost = Singleton<DrawConsumeConfig>.instance.GetCost((int)m_cash_type);

        int t_num = GetCostNum(m_cash_type);
        int t_need_card = 1;
        if (m_take_type == TakeType.e_10)
        {
            t_need_card = 10;
        }
        if (t_num < t_need_card)
        {
            //钱不够
            if (t_need_cost.Cost_type_1 != 0)
            {
                // Price of the missing draws only. Example: ten draws with 3 items and Cost_num_1
                // of 50 costs (10 - 3) * 50 = 350.
                int t_need_num = GetCostCoinNum(t_num, t_need_card);
                string t_tips = string.Format(Singleton<CommonMsgConfig>.instance.GetString(1347), t_need_num, GetCostName());
                if (t_need_cost.Cost_type_1 == 4)
                {
                    //灵石
                    if (Proxy<PlayerProxy>.Instance.PlayerInfo.Lingshi < t_need_num)
                    {
                        string t_tips1 = string.Format(Singleton<CommonMsgConfig>.instance.GetString(1348), Singleton<CommonMsgConfig>.instance.GetString(1349));
                        GlobalFunction.ShowTipsWords(t_tips1);

                        return;
                    }
                }
                else if (t_need_cost.Cost_type_1 == 3)
                {
                    //玄天精
                    if (Proxy<PlayerProxy>.Instance.PlayerInfo.Gold < t_need_num)
                    {
                        GlobalFunction.ShowBox1(Singleton<CommonMsgConfig>.instance.GetString(1220), 2, false, delegate (MsgBoxData msg) {
                            ui_shop.OpenPanel(null, ui_shop.shop_type.e_chong_zhi);
                        });

                        return;
                    }
                }

                // Enough currency: the confirm box sends the draw through TakeCard, which keeps
                // its own double-request guard.
                GlobalFunction.ShowBox1(t_tips, 2, false, delegate (MsgBoxData a) { TakeCard(); });

            }
            else
            {
                // No alternative currency is configured, so the player is only told which item is
                // missing.
                string t_tips = string.Format(Singleton<CommonMsgConfig>.instance.GetString(1348), GetCostType(m_cash_type));
                GlobalFunction.ShowTipsWords(t_tips);
            }
        }
        else
        {
            //协议
            TakeCard();
        }
    }

    void TakeCard()
    {
        // Any second request while one is running is dropped; m_is_playing stays true through the
        // reveal until CardShowEnd.
        if (m_is_playing)
        {
            return;
        }
        m_is_playing = true;

        Proxy<CardProxy>.Instance.c2s_draw((int)m_cash_type, (int)m_take_type);
    }

    string GetCostCoin(int t_have, int t_need)
    {
        // Text form of GetCostCoinNum for the cost labels.
        return GetCostCoinNum(t_have, t_need).ToString();
    }

    int GetCostCoinNum(int t_have, int t_need)
    {
        var t_need_cost = Singleton<DrawConsumeConfig>.instance.GetCost((int)m_cash_type);
        // Multiplies the missing draw count by the per-draw price of the current kind. Example:
        // need 10, have 4, Cost_num_1 20 gives 120. The result can be negative if have exceeds
        // need, but callers only use it when have is below need.
        int t_need_num = (t_need - t_have) * t_need_cost.Cost_num_1;
        return t_need_num;
    }

    string GetCostImage()
    {
        var t_need_cost = Singleton<DrawConsumeConfig>.instance.GetCost((int)m_cash_type);
        // Cost type 3 is checked against the gold balance and 4 against lingshi elsewhere in this
        // class; any other type gives an empty sprite name.
        if (t_need_cost.Cost_type_1 == 3)
        {
            //玄天精
            return "ui_mainmenu_jiemian_xuantianjing";
        }
        else if (t_need_cost.Cost_type_1 == 4)
        {
            //灵石
            return "ui_mainmenu_jiemian_lingshi";
        }
        return string.Empty;
    }

    string GetCostName()
    {
        // Same mapping as GetCostImage, returning the name text for the tip; other cost types give
        // an empty string.
        var t_need_cost = Singleton<DrawConsumeConfig>.instance.GetCost((int)m_cash_type);
        if (t_need_cost.Cost_type_1 == 3)
        {
            //玄天精
            return Singleton<CommonMsgConfig>.instance.GetString(1350);
        }
        else if (t_need_cost.Cost_type_1 == 4)
        {
            //灵石
            return Singleton<CommonMsgConfig>.instance.GetString(1349);
        }
        return string.Empty;
    }

    /// <summary>
    /// 开始抽卡
    /// </summary>
    void SetState2()
    {
        b_state2.gameObject.SetActive(true);
        // m_card_list holds the drawn partner instance ids from the proxy cache, in reveal order.
        m_card_list = Proxy<CardProxy>.Instance.GetCacheData();

        b_card_grid.childAlignment = TextAnchor.MiddleCenter;
        // A single card is centred; two or more fill the grid from the upper left.
        if (m_card_list.Count > 1)
        {
            b_card_grid.childAlignment = TextAnchor.UpperLeft;
        }
        // Back and again stay hidden until CardShowEnd, and the previous results are despawned
        // before the first new card.
        ButtonShow(false);
        m_card_group.DespawnAll();
        DoAddCard();
    }

    void DoAddCard(object p_obj = null)
    {
        // Reads m_is_skip each time a card is queued, so skipping mid-reveal speeds up only the
        // cards still to come.
        if(m_is_skip)
        {
            t_anima_time = 0.2f;
        }
        else
        {
            t_anima_time = 1.0f;
        }
        PlayAnima();
    }

    void PlayAnima()
    {
        // An empty list, or a resumed loop after the last card, ends the reveal here without
        // starting a timer.
        if (m_index >= m_card_list.Count)
        {
            CardShowEnd();
            return;
        }  

        // AddOne runs after t_anima_time seconds, so cards appear one per delay, not all at once.
        Singleton<TimerManager>.instance.AddTimerAction(t_anima_time, AddOne);
    }

    void AddOne(object p_obj = null)
    {
        // Unity's == reports a destroyed component as null, so a timer firing after the panel is
        // gone stops here.
        if(this == null)
        {
            return;
        }

        if (m_index >= m_card_list.Count)
        {
            CardShowEnd();
            return;
        }  
        // Assumes the player's partner list already holds the drawn partner, since t_partner is
        // used without a null check.
        m_now_partner_id = m_card_list[m_index];
        var t_partner = Proxy<PlayerProxy>.Instance.GetPartnerInfo(m_now_partner_id);
        card_item item = m_card_group.Spawn(b_t_card_item.transform, b_card_grid.transform).GetComponent<card_item>();
        item.transform.SetParent(b_card_grid.transform, false);
        item.transform.SetAsLastSibling();
        item.m_partner_id = m_now_partner_id;
        item.m_cfg_id = t_partner.cfg.Partner_id;

        // Every card starts with the quality-1 frame while the open animation plays, hiding its
        // real quality until the flip.
        string t_side = GetQualitySide(1);
        GlobalFunction.ChangeSprite(item.b_side, t_side, null, true);
        GlobalFunction.ChangeSprite(item.b_side_top, t_side + "1", null, true);
        GlobalFunction.ChangeSprite(item.b_side_bottom, t_side + "1", null, true);

        //中心框
        item.transform.Find(item.purple_side).gameObject.SetActive(false);
        item.transform.Find(item.orange_side).gameObject.SetActive(false);
        //两边光效
        item.transform.Find(item.write_bottom).gameObject.SetActive(true);

        Animation t_anima = item.transform.GetComponent<Animation>();
        t_anima.Play("ui_b_card_open");

        //开始反面动画，过几帧替换正面底图
        float t_time = t_anima.clip.length;
        int t_time_id = 0;
        // After the open clip's length the frame switches to the real quality: 4 shows the purple
        // centre, 5 the orange one, and any other value neither.
        Singleton<TimerManager>.instance.AddTimerAction(t_time, (obj) =>
        {
            Singleton<TimerManager>.instance.RemoveTimer(t_time_id);

            if (this == null)
            {
                return;
            }

            //反過來
            t_side = GetQualitySide(t_partner.cfg.Quality);
            GlobalFunction.ChangeSprite(item.b_side, t_side, null);
            GlobalFunction.ChangeSprite(item.b_side_top, t_side + "1", null);
            GlobalFunction.ChangeSprite(item.b_side_bottom, t_side + "1", null);
            //中心框
            item.transform.Find(item.purple_side).gameObject.SetActive(t_partner.cfg.Quality == 4);
            item.transform.Find(item.orange_side).gameObject.SetActive(t_partner.cfg.Quality == 5);

            // Below quality 4 the open animation is cut and the portrait tint reset to white
            // before the "on" clip starts.
            if (t_partner.cfg.Quality < 4)
            {
                t_anima.Stop();
                item.b_icon.color = Color.white;
            }

            t_anima.Play("ui_b_card_on");
        });


        //索引
        m_index++;

        //高级卡 逆反特效
        bool t_show_new = t_partner.cfg.Quality >= 4;

        item.b_name.gameObject.SetActive(!t_show_new);
        item.b_gou_yu.transform.parent.gameObject.SetActive(!t_show_new);
        item.b_icon.gameObject.SetActive(!t_show_new);
        if (t_show_new)
        {
            AudioManager.Instance.PlayAudio(AudioManager.AudioType.eCommon, "uisound17", AudioManager.AudioSpaceType.e2D, AudioManager.AudioCreateType.eOnly);

            // Runs from OnModelClose, filling in the hidden card after the result panel closes. It
            // clears itself first so it runs once, and skips if the panel was destroyed.
            m_show_modle_call_back = () =>
            {
                m_show_modle_call_back = null;

                //特出卡牌创建
                if (m_is_destory)
                {
                    return;
                }
                item.b_name.gameObject.SetActive(true);
                item.b_gou_yu.transform.parent.gameObject.SetActive(true);
                item.b_icon.gameObject.SetActive(true);
                item.b_name.text = t_partner.cfg.Name;
                GlobalFunction.SetCardStar(item.b_gou_yu.transform, t_partner.star);

                var skin = Singleton<PartnerSkinConfig>.instance.Get(t_partner.cfg.Skin_id);
                item.b_icon.color = Color.white;
                GlobalFunction.ChangeRawImage(item.b_icon, string.Format("lihui/{0}.png", skin.Imagehalf), false, false);
                
                //new
                GlobalFunction.AddLongPress(item.b_click_icon.gameObject, OnPressCardItem);
            };
            // The loop does not call DoAddCard here; it resumes only from OnModelClose once the
            // result panel closes.
            Singleton<TimerManager>.instance.AddTimerAction(0.5f, ShowModel);

            // Cards whose config has Gonggao set to 1 also trigger a card message through the
            // proxy.
            if (t_partner.cfg.Gonggao == 1)
            {
                Proxy<CardProxy>.Instance.ShowCardMsg();
            }
        }
        else
        {
            AudioManager.Instance.PlayAudio(AudioManager.AudioType.eCommon, "uisound16", AudioManager.AudioSpaceType.e2D, AudioManager.AudioCreateType.eOnly);

            item.b_name.text = t_partner.cfg.Name;
            GlobalFunction.SetCardStar(item.b_gou_yu.transform, t_partner.star);

            var skin = Singleton<PartnerSkinConfig>.instance.Get(t_partner.cfg.Skin_id);
            GlobalFunction.ChangeRawImage(item.b_icon, string.Format("lihui/{0}.png", skin.Imagehalf), false, false);
        
            //new
            GlobalFunction.AddLongPress(item.b_click_icon.gameObject, OnPressCardItem);

            // Ends after the last card, otherwise queues the next one. Example: qualities [3, 5,
            // 2] reveal card 0, pause on card 1 for the model panel, resume on close, add card 2
            // and end with m_index at 3.
            if (m_index >= m_card_list.Count)
            {
                CardShowEnd();
                return;
            }
            DoAddCard();
        }
    }

    void CardShowEnd()
    {
        // Resets the reveal, hides skip, shows back and again, and unlocks new draws before the
        // again button's cost is shown.
        m_index = 0;
        SkipShow(false);
        ButtonShow(true);
        m_is_playing = false;
        if (m_take_type == TakeType.e_1)
        {
            // The again button's text follows the last draw size, using message 1351 for one draw
            // and 1352 for ten.
            b_again_desc.text = Singleton<CommonMsgConfig>.instance.GetString(1351);
        }
        else
        {
            b_again_desc.text = Singleton<CommonMsgConfig>.instance.GetString(1352);
        }
        SetAgainCash();
    }

    void SetAgainCash()
    {
        // Same rules as SetCash, but for the again button (b_cost_num, b_cost_icon), covering only
        // the draw size just used.
        var t_need_cost = Singleton<DrawConsumeConfig>.instance.GetCost((int)m_cash_type);

        int t_num = GetCostNum(m_cash_type);
        string t_num_show = t_num.ToString();
        string t_img_show = GetSprite(m_cash_type);
        if (m_take_type == TakeType.e_1)
        {
            
            int t_need_card = 1;
            if (t_num < t_need_card)
            {
                if (t_need_cost.Cost_type_1 != 0)
                {
                    t_num_show = GetCostCoin(t_num, t_need_card);
                    int t_coin_num = GetCostCoinNum(t_num, t_need_card);
                    if (t_need_cost.Cost_type_1 == 4)
                    {
                        //灵石
                        if (Proxy<PlayerProxy>.Instance.PlayerInfo.Lingshi < t_coin_num)
                        {
                            t_num_show = string.Format("<color=#ff0000>{0}</color>", t_coin_num);
                        }
                    }
                    else if (t_need_cost.Cost_type_1 == 3)
                    {
                        //玄天精
                        if (Proxy<PlayerProxy>.Instance.PlayerInfo.Gold < t_coin_num)
                        {
                            t_num_show = string.Format("<color=#ff0000>{0}</color>", t_coin_num);
                        }
                    }
                    b_cost_num.text = t_num_show;

                    t_img_show = GetCostImage();
                    GlobalFunction.ChangeSprite(b_cost_icon, t_img_show);

                }
                else
                {
                    t_num_show = string.Format("<color=#ff0000>{0}</color>", t_num);
                    b_cost_num.text = t_num_show + "/1";
                    GlobalFunction.ChangeSprite(b_cost_icon, t_img_show);
                }
            }
            else
            {
                b_cost_num.text = t_num.ToString() + "/1";
                GlobalFunction.ChangeSprite(b_cost_icon, t_img_show);
            }
        }
        else
        {
            int t_need_card = 10;
            if (t_num == 0)
            {
                //没了
                if (t_need_cost.Cost_type_1 != 0)
                {
                    // Example: balance 0 and Cost_num_1 of 30 shows (10 - 0) * 30 = 300, red if
                    // the matching currency is short.
                    t_num_show = GetCostCoin(t_num, 10);
                    int t_coin_num = GetCostCoinNum(t_num, t_need_card);

                    if (t_need_cost.Cost_type_1 == 4)
                    {
                        //灵石
                        if (Proxy<PlayerProxy>.Instance.PlayerInfo.Lingshi < t_coin_num)
                        {
                            t_num_show = string.Format("<color=#ff0000>{0}</color>", t_coin_num);
                        }
                    }
                    else if (t_need_cost.Cost_type_1 == 3)
                    {
                        //玄天精
                        if (Proxy<PlayerProxy>.Instance.PlayerInfo.Gold < t_coin_num)
                        {
                            t_num_show = string.Format("<color=#ff0000>{0}</color>", t_coin_num);
                        }
                    }
                    b_cost_num.text = t_num_show;

                    t_img_show = GetCostImage();
                    GlobalFunction.ChangeSprite(b_cost_icon, t_img_show);

                }
                else
                {
                    t_num_show = string.Format("<color=#ff0000>{0}</color>", t_num);
                    b_cost_num.text = t_num_show + "/10";
                    GlobalFunction.ChangeSprite(b_cost_icon, t_img_show);
                }
            }
            else if (t_num >= 1 && t_num < t_need_card)
            {
                //不够
                t_num_show = string.Format("<color=#ff0000>{0}</color>", t_num);
                b_cost_num.text = t_num_show + "/10";
                GlobalFunction.ChangeSprite(b_cost_icon, t_img_show);
            }
            else
            {
                b_cost_num.text = t_num_show + "/10";
                GlobalFunction.ChangeSprite(b_cost_icon, t_img_show);
            }
        }    
    }

    void SkipShow(bool p_value)
    {
        // true shows the skip button and its text and sets normal speed; false hides them and
        // marks the reveal as skipped.
        m_is_skip = !p_value;
        b_skip.gameObject.SetActive(p_value);
        b_skip_desc.gameObject.SetActive(p_value);
    }

    void ButtonShow(bool p_value)
    {
        b_back.gameObject.SetActive(p_value);
        b_again.gameObject.SetActive(p_value);
    }

    void ShowModel(object p_obj = null)
    {
        if (this == null)
        {
            return;
        }
        if (m_is_destory)
        {
            return;
        }
        //把里面的东西隐藏
        b_state2.gameObject.SetActive(false);

        ui_card_get.PartnerResultData t_data = new ui_card_get.PartnerResultData();
        // m_now_partner_id still belongs to the paused card because AddOne does not run again
        // until OnModelClose.
        t_data._partner_ins_id = m_now_partner_id;
        t_data._callback = OnModelClose;
        t_data._bt_name = Singleton<CommonMsgConfig>.instance.GetString(81);
        t_data._show = false;
        GlobalFunction.OpenPanel("ui_card_get", t_data);

        // Once the proxy's animation ends, ui_card_show_model is broadcast, unless the panel was
        // destroyed in the meantime.
        Proxy<CardProxy>.Instance.PlayAnimation3(delegate () {
            if (this == null)
            {
                return;
            }
            //提示UI动画效果OnShowGetTips
            GlobalFunction.SendNotification(ENotificationIDs.ui_card_show_model);
        });
    }

    void OnModelClose()
    {
        if (this == null)
        {
            return;
        }
        if (m_is_destory)
        {
            return;
        }

        // Brings back the result view, replays the proxy animation and fills in the paused card
        // before the loop continues with the next card or ends.
        b_state2.gameObject.SetActive(true);
        Proxy<CardProxy>.Instance.PlayAnimation2();

        if (m_show_modle_call_back != null)
        {
            m_show_modle_call_back();
        }
        DoAddCard();
    }

    string GetQualitySide(int Quality)
    {
        // Frame sprite for qualities 1 to 5; anything else falls back to the quality-1 frame.
        switch (Quality)
        {
            case 1:
                return "ui_chouka_jiemian_baika";
            case 2:
                return "ui_chouka_jiemian_lvka";
            case 3:
                return "ui_chouka_jiemian_lanseka";
            case 4:
                return "ui_chouka_jiemian_zika";
            case 5:
                return "ui_chouka_jiemian_chengka";
            default:
                return "ui_chouka_jiemian_baika";
        }
    }

    #region Guide

    void SetGuideInfo()
    {
        // Guide layout: the type picker view without the cash bar or quit button, and with back
        // and again hidden.
        b_cash_grid1.gameObject.SetActive(false);
        b_state0.gameObject.SetActive(true);
        b_quit0.gameObject.SetActive(false);
        b_state1.gameObject.SetActive(false);
        b_state2.gameObject.SetActive(false);
        b_back.gameObject.SetActive(false);
        b_again.gameObject.SetActive(false);
        SetGuideState1();
    }

    void SetGuideState1()
    {
        if (t_type_list != null)
        {
            t_type_list.Clear();
        }
        // Only the normal kind is offered, and clicking it in guide mode leads to ShowGuideCard.
        t_type_list = new List<CashType> { CashType.e_normal };
        m_card_type_group.DespawnAll();
        for (int i = 0; i < t_type_list.Count; i++)
        {
            var t_item = m_card_type_group.Spawn(b_t_type_item.transform, b_type_grid.transform).GetComponent<type_item>();
            t_item.transform.SetParent(b_type_grid.transform, false);
            t_item.transform.SetAsLastSibling();
            GlobalFunction.ChangeSprite(t_item.b_image, GetCardImage(t_type_list[i]));
            t_item.m_type = t_type_list[i];
            Utility.SetButtonEvent(t_item.b_type_click, OnClickTypeItem);
        }
    }

    void ShowGuideCard()
    {
        //无按钮，直接完
        b_state0.gameObject.SetActive(false);
        // Builds one card locally from the first partner of reward 10018; no draw request is sent
        // and m_card_list is not touched.
        b_state2.gameObject.SetActive(true);
        b_card_grid.childAlignment = TextAnchor.MiddleCenter;
        m_card_group.DespawnAll();
        card_item item = m_card_group.Spawn(b_t_card_item.transform, b_card_grid.transform).GetComponent<card_item>();
        item.transform.SetParent(b_card_grid.transform, false);
        item.transform.SetAsLastSibling();

        var t_cfg = Singleton<RewardConfig>.instance.Get(10018);
        var t_partner_cfg = Singleton<PartnerConfig>.instance.Get(t_cfg.Reward_partner[0]);
        // Instance id 0 marks a config-only card; the long-press handler reads only m_cfg_id.
        item.m_partner_id = 0;
        item.m_cfg_id = t_partner_cfg.Partner_id;

        string t_side = GetQualitySide(1);
        GlobalFunction.ChangeSprite(item.b_side, t_side, null, true);
        GlobalFunction.ChangeSprite(item.b_side_top, t_side + "1", null, true);
        GlobalFunction.ChangeSprite(item.b_side_bottom, t_side + "1", null, true);

        //中心框
        item.transform.Find(item.purple_side).gameObject.SetActive(false);
        item.transform.Find(item.orange_side).gameObject.SetActive(false);
        //两边光效
        item.transform.Find(item.write_bottom).gameObject.SetActive(true);

        Animation t_anima = item.transform.GetComponent<Animation>();
        t_anima.Play("ui_b_card_open");

        //开始反面动画，过几帧替换正面底图
        float t_time = t_anima.clip.length;
        int t_time_id = 0;
        // Same flip as AddOne, but the portrait keeps its animation whatever the quality.
        Singleton<TimerManager>.instance.AddTimerAction(t_time, (obj) =>
        {
            Singleton<TimerManager>.instance.RemoveTimer(t_time_id);

            if (this == null)
            {
                return;
            }

            t_side = GetQualitySide(t_partner_cfg.Quality);
            GlobalFunction.ChangeSprite(item.b_side, t_side, null);
            GlobalFunction.ChangeSprite(item.b_side_top, t_side + "1", null);
            GlobalFunction.ChangeSprite(item.b_side_bottom, t_side + "1", null);
            //中心框
            item.transform.Find(item.purple_side).gameObject.SetActive(t_partner_cfg.Quality == 4);
            item.transform.Find(item.orange_side).gameObject.SetActive(t_partner_cfg.Quality == 5);

            t_anima.Play("ui_b_card_on");
        });



        // Unlike AddOne, name, initial stars and portrait are shown right away.
        item.b_name.text = t_partner_cfg.Name;
        GlobalFunction.SetCardStar(item.b_gou_yu.transform, t_partner_cfg.Init_star);

        var skin = Singleton<PartnerSkinConfig>.instance.Get(t_partner_cfg.Skin_id);
        GlobalFunction.ChangeRawImage(item.b_icon, string.Format("lihui/{0}.png", skin.Imagehalf), false, false);
        //new
        GlobalFunction.AddLongPress(item.b_click_icon.gameObject, OnPressCardItem);

        m_show_modle_call_back = () =>
        {
            if (this == null)
            {
                return;
            }
            m_show_modle_call_back = null;
            //特出卡牌创建
            item.b_name.gameObject.SetActive(true);
            item.b_gou_yu.transform.parent.gameObject.SetActive(true);
            item.b_icon.gameObject.SetActive(true);
            item.b_name.text = t_partner_cfg.Name;
            GlobalFunction.SetCardStar(item.b_gou_yu.transform, t_partner_cfg.Init_star);

            item.b_icon.color = Color.white;
            GlobalFunction.ChangeRawImage(item.b_icon, string.Format("lihui/{0}.png", skin.Imagehalf), false, false);

        };

        // After 0.5 s the result panel opens with GuideModleClose as its close callback.
        Singleton<TimerManager>.instance.AddTimerAction(0.5f, ShowModelGuide);
    }

    void ShowModelGuide(object p_obj = null)
    {
        if (this == null)
        {
            return;
        }
        //把里面的东西隐藏
        b_state2.gameObject.SetActive(false);

        ui_card_get.PartnerResultData t_data = new ui_card_get.PartnerResultData();
        // There is no instance, so the partner is passed by config id, read again from reward
        // 10018.
        t_data._partner_ins_id = 0;
        var t_cfg = Singleton<RewardConfig>.instance.Get(10018);
        var t_partner_cfg = Singleton<PartnerConfig>.instance.Get(t_cfg.Reward_partner[0]);
        t_data._partner_cfg_id = t_partner_cfg.Partner_id;
        t_data._callback = GuideModleClose;
        t_data._bt_name = Singleton<CommonMsgConfig>.instance.GetString(81);
        t_data._show = false;
        GlobalFunction.OpenPanel("ui_card_get", t_data);

        Proxy<CardProxy>.Instance.PlayAnimation3(delegate () {
            if (this == null)
            {
                return;
            }
            //提示UI动画效果OnShowGetTips
            GlobalFunction.SendNotification(ENotificationIDs.ui_card_show_model);
        });
    }

    void GuideModleClose()
    {
        // Closing the guide result leaves this panel and notifies listeners of
        // ui_card_story_guide.
        Singleton<ViewControl>.instance.DoBack();
        GlobalFunction.SendNotification(ENotificationIDs.ui_card_story_guide);
    }

    #endregion

    void OnPressCardItem(GameObject obj, bool isDown)
    {
        //已展示
        if (m_is_playing)
        {
            return;
        }
        // The press target is b_click_icon, a child of the card, so its parent carries the
        // card_item.
        var t_item = obj.transform.parent.GetComponent<card_item>();
        if (t_item == null)
        {
            return;
        }

        if (isDown)
        {
            m_press_time = Time.fixedTime;

            //计时器到0.5秒长按
            m_press_timer = Singleton<TimerManager>.instance.AddTimerAction(0.5f,(id)=>
            {
                m_press_timer = 0;

                var partner_cfg = Singleton<PartnerConfig>.instance.Get(t_item.m_cfg_id);
                if (partner_cfg == null)
                {
                    return;
                }

                //显示
                ui_partnerinfor.OpenPanel(null, partner_cfg);

            },t_item.m_cfg_id);
        }
        else
        {
            // A non-zero id means the timer has not fired yet; it resets itself to 0 when it runs.
            if (m_press_timer > 0)
            {
                Singleton<TimerManager>.instance.RemoveTimer(m_press_timer);
                m_press_timer = 0;
            }
        }
    }

    /// <summary>
    /// Component on each spawned card. AddOne and ShowGuideCard look up the three strings below as
    /// child names with Transform.Find, to toggle the purple centre, the orange centre and the side
    /// light.
    /// </summary>
    public class card_item: MonoBehaviour
    {
        public Image b_side;
        public Button b_click_icon;
        public YYRawImage b_icon;
        public Image b_side_top;
        public Image b_side_bottom;
        public GridLayoutGroup b_gou_yu;
        public TextMeshProUGUI b_name;

        /// <summary>
        /// Drawn instance id, or 0 for the guide card; m_cfg_id is what the long-press lookup uses.
        /// </summary>
        public long m_partner_id = 0;
        public int m_cfg_id = 0;


        public string orange_side = "e_ui_chouka_huodekapi_cheng";
        public string purple_side = "e_ui_chouka_huodekapi_zi";
        public string write_bottom = "e_ui_chouka_juazhou_baoguang";
    }

    /// <summary>
    /// One currency entry in the cash bar; m_type tells ClickItemCash whether its add button opens
    /// the gold shop.
    /// </summary>
    public class cash_item : MonoBehaviour
    {
        public Image b_cash_icon;
        public TextMeshProUGUI b_cash_num;
        public Button b_add;
        public CashType m_type;
    }

    /// <summary>
    /// One draw-kind button in the type picker; m_type becomes m_cash_type when it is clicked.
    /// </summary>
    public class type_item : MonoBehaviour
    {
        public Button b_type_click;
        public Image b_image;
        public CashType m_type;
    }
}
