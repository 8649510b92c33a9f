/*
 * Shows a product detail popup with a quantity selector for one of two shop types. The activity
 * shop reads its data from the shop proxy, and the trial shop reads from the shop config table.
 * OpenPanel packs the type and id into UIData; OnRefreshPanel stores it, sets up the bottom area,
 * and InitPanel fills the views, price and purchase cap for that type. The add and reduce buttons
 * move m_press_num between 1 and m_product_max_num by tap or hold, and SetPressNum redraws the
 * count and the total price. Buying checks gold and limits, or the trial score, then sends the
 * request and goes back.
 */
using System;
using NetProtocal;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;
using PoolManager;

/// <summary>
/// 道具Tips2
/// </summary>
class ui_shop_tips2 : BaseUIPanel
{
    /// <summary>
    /// Panel argument. type selects which data source every later switch reads.
    /// </summary>
    public class UIData
    {
        public Type type;	//商店类型
        public int id;	//商品id
    }

    public enum Type
    {
        eShop,	//活动商店
        eTrialShop,		//试练商店
    }

    #region UI
    Button b_close;
    YYRawImage b_icon;
    Image b_bian_kuang;
    TextMeshProUGUI b_name;
    TextMeshProUGUI b_desc;
    TextMeshProUGUI b_tips;
    Transform b_bottom2;
    Button b_cost2;
    YYRawImage b_cost_type2;
    TextMeshProUGUI b_cost_num2;
    Image b_bottom1;
    Button b_add;
    Button b_reduce;
    TextMeshProUGUI b_num;
    Button b_cost;
    YYRawImage b_cost_type;
    TextMeshProUGUI b_cost_num;
    #endregion

    private int m_product_id;          //商品id
    /// <summary>
    /// Upper bound for the selector: the remaining limited stock, or 99 when the product has no
    /// limit.
    /// </summary>
    private int m_product_max_num;    //商品可购数量（含限购)
    private int m_count_timer_id;   //点卡倒计时id

    /// <summary>
    /// Result of the one-unit check made at open. While it is false, the activity buy button does
    /// nothing.
    /// </summary>
    private bool m_can_buy;             //是否可购买
    UIData mUIData;

    //长按加减
    private int m_press_num;      //每次加减数量
    private int m_press_timer;
    /// <summary>
    /// Set by the first hold tick so that the release does not also count as a tap.
    /// </summary>
    private bool m_press_long;      //长按出发状态

    /// <summary>
    /// Opens this panel by notification, packing the type and id into the UIData that
    /// OnRefreshPanel expects.
    /// </summary>
    public static void OpenPanel(Type type, int id)
    {
        UIData data = new UIData();
        data.type = type;
        data.id = id;
        GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL,
            new OpenPanelMsg("ui_shop_tips2", true, null, data));
    }

    public override void SetPanlAttribite()
    {
        PanelName = GetType().ToString();
        IsHaveBg = true;
        IsInStackAndFullScreen = false;
        // The panel joins the view stack without being full screen. Its close and buy paths return
        // through ViewControl.DoBack.
        IsInStack = true;
    }

    public override void AddComponentEvents()
    {
        Utility.AddButtonEvent(b_close, OnClickClose);
        Utility.AddButtonEvent(b_cost, OnClickBuy);
        Utility.AddButtonEvent(b_cost2, OnClickBuy2);
        // Add and reduce use long-press handlers, which handle both taps and holds.
        GlobalFunction.AddLongPress(b_add.gameObject, OnPressAdd);
        GlobalFunction.AddLongPress(b_reduce.gameObject, OnPressReduce);
    }

    /// <summary>
    /// ui_shop_tips2参数为UIData（商店类型与商品ID）
    /// </summary>     
    public override void OnRefreshPanel(object obj)
    {
        // An argument that is not UIData leaves the panel unfilled and mUIData null.
        mUIData = obj as UIData;
        if(mUIData!=null)
        {
            m_product_id = mUIData.id;
            ShowUI(mUIData.type);
            InitPanel(mUIData.type);
        }

    }

    public override void OnDestroy()
    {
        CloseTimer();
        base.OnDestroy();
    }

    void ShowUI(Type type)
    {
        // Both shop types show bottom1 and hide bottom2.
        switch (type)
        {
            case Type.eShop:
                b_bottom1.gameObject.SetActive(true);
                b_bottom2.gameObject.SetActive(false);
                break;
            case Type.eTrialShop:
                b_bottom1.gameObject.SetActive(true);
                b_bottom2.gameObject.SetActive(false);
                break;
        }
    }

    #region UIEvents
    void InitPanel(Type type)
    {
        switch (type)
        {
            case Type.eShop:
                {
                    p_product_info t_product_info = Proxy<ShopProxy>.Instance.GetProductInfo(m_product_id);
                    if (t_product_info == null)
                    {
                        return;
                    }

                    GlobalFunction.ChangeSprite(b_bian_kuang, GlobalFunction.GetHeadQualityBg(t_product_info.quality));
                    GlobalFunction.ChangeRawImage(b_icon, ui_shop.GetItemIcon(t_product_info));
                    b_name.text = t_product_info.name;
                    b_tips.text = t_product_info.description;

                    //初始化倒计时文字
                    string t_tips = Singleton<CommonMsgConfig>.instance.GetString(1301);

                    //初始化描述
                    int t_count_time = t_product_info.end_time - Singleton<TimerManager>.instance.GetServerTime();
                    // The remaining seconds, for example 3600, tick down once a second using
                    // message 1301 as the format. At 0 the timer removes itself by id. When no
                    // time remains, the limit description is shown instead.
                    if (t_count_time > 0)
                    {
                        b_desc.text = string.Format(t_tips, GlobalFunction.GetSecondString10(t_count_time));
                        m_count_timer_id = Singleton<TimerManager>.instance.AddLoopTimerAction(1, (id) =>
                        {
                            t_count_time--;
                            b_desc.text = string.Format(t_tips, GlobalFunction.GetSecondString10(t_count_time));

                            if (t_count_time == 0)
                            {
                                Singleton<TimerManager>.instance.RemoveTimer(m_count_timer_id);
                                m_count_timer_id = 0;
                            }
                        }, null);
                    }
                    else
                    {
                        b_desc.text = ui_shop.GetLimitDesc(t_product_info);
                    }

                    //初始化购买数量
                    if (t_product_info.num_limit != null)
                    {
                        // Remaining stock caps the selector. For example, a limit of 5 with 3
                        // bought gives 5 - 3 = 2.
                        m_product_max_num = t_product_info.num_limit.num - t_product_info.num_limit.bought_num;
                    }
                    else
                    {
                        m_product_max_num = 99;
                    }

                    //初始化购买数量,限制区域
                    m_press_num = 1;
                    // When nothing is left, the count starts at 0. OnCanBuy rejects a zero count,
                    // so the button is grayed, and the press handlers ignore input.
                    if (m_product_max_num == 0)
                    {
                        m_press_num = 0;
                    }
                    b_num.text = m_press_num.ToString();
                    // Uses the shared check from ui_shop_tips1, which may show a gold or limit
                    // prompt as the panel opens.
                    m_can_buy = ui_shop_tips1.OnCanBuy(t_product_info.product_id, m_press_num);
                    if (!m_can_buy)
                    {
                        GlobalFunction.SetImgToGray(b_cost.image);
                    }
                    else
                    {
                        GlobalFunction.SetImgGrayToNormal(b_cost.image);
                    }
                    GlobalFunction.ChangeRawImage(b_cost_type, ui_shop_skin.GetCostIcon2(t_product_info.cost.cost_type));
                    b_cost_num.text = (t_product_info.cost.price * m_press_num).ToString();
                }
                break;
            case Type.eTrialShop:
                {
                    // Trial shop items come from the config table and have no countdown or stock
                    // limit, so the description is hidden and the cap is fixed at 99.
                    TDStruct.Shop t_product_info = Singleton<ShopConfig>.instance.GetDataByID(m_product_id);
                    if (t_product_info != null)
                    {
                        GlobalFunction.ChangeSprite(b_bian_kuang, GlobalFunction.GetHeadQualityBg(t_product_info.Quality));
                        GlobalFunction.ChangeRawImage(b_icon, string.Format("item/{0}.png", t_product_info.Icon));
                        b_name.text = t_product_info.Name;
                        b_tips.text = t_product_info.Description;

                        //描述 
                        b_desc.gameObject.SetActive(false);

                        //初始化购买数量
                        m_press_num = 1;
                        m_product_max_num = 99;
                        b_num.text = m_press_num.ToString();

                        //初始化购买数量,限制区域
                        TDStruct.Score t_score = Singleton<ScoreConfig>.instance.GetData(t_product_info.Cost);
                        // The cost id names a score type whose icon is shown as the currency. The
                        // price shown is for one unit.
                        if (t_score != null)
                        {
                            GlobalFunction.ChangeRawImage(b_cost_type, string.Format("item/{0}.png", t_score.Score_icon));
                        }
                        b_cost_num.text = t_product_info.Price.ToString();
                    }
                }
                break;
        }
    }

    void OnClickClose()
    {
        // Closing pops this panel off the view stack.
        Singleton<ViewControl>.instance.DoBack();
    }

    void OnClickBuy()
    {
        switch (mUIData.type)
        {
            case Type.eShop:
                {
                    // An activity purchase requires the open-time check to have passed and the
                    // current count to pass the check again.
                    if (!m_can_buy)
                    {
                        return;
                    }

                    if (!ui_shop_tips1.OnCanBuy(m_product_id, m_press_num))
                    {
                        return;
                    }

                    Proxy<ShopProxy>.Instance.c2s_buy_product(m_product_id, m_press_num, ShopProxy.ShopType.eShop);
                    Singleton<ViewControl>.instance.DoBack();
                }
                break;
            case Type.eTrialShop:
                {
                    TDStruct.Shop t_product_info = Singleton<ShopConfig>.instance.GetDataByID(m_product_id);
                    if (t_product_info != null)
                    {
                        // Trial purchases are checked only against the player's score of the cost
                        // type. For example, price 20 times count 3 needs at least 60; otherwise
                        // message 1302 is shown and the panel stays open.
                        int t_has_num = Proxy<PlayerProxy>.Instance.PlayerInfo.GetScore(t_product_info.Cost);

                        if (t_has_num >= t_product_info.Price * m_press_num)
                        {
                            Proxy<ShopProxy>.Instance.c2s_buy_product(m_product_id, m_press_num, ShopProxy.ShopType.eTrialShop);

                            Singleton<ViewControl>.instance.DoBack();
                        }
                        else
                        {
                            //提示积分不足

                            GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(1302));
                        }
                    }
                }
                break;
        }
    }
    void OnClickBuy2()
    {
        
    }
    void OnClickAdd()
    {
        // A tap adds one and stops at m_product_max_num.
        if (m_press_num >= m_product_max_num)
            return;

        m_press_num++;
        if (m_press_num > m_product_max_num)
        {
            m_press_num = m_product_max_num;
        }

        SetPressNum();
    }
    void OnClickReduce()
    {
        // A tap removes one but never goes below 1.
        if (m_press_num <= 1)
            return;

        m_press_num--;
        if (m_press_num < 1)
        {
            m_press_num = 1;
        }

        SetPressNum();
    }

    void OnPressAdd(GameObject obj, bool isDown)
    {

        // A cap of 0 means sold out, and the selector ignores input.
        if (m_product_max_num == 0)
            return;

        if (isDown)
        {
            // Any running hold timer is removed before a new one starts, so only one repeat loop
            // runs at a time.
            ClosePressTimer();
            // While the button is held, a 0.1 second loop adds one per tick up to the cap, so
            // holding for about one second adds about 10. The first tick marks the press as long.
            m_press_timer = Singleton<TimerManager>.instance.AddLoopTimerAction(0.1f, (id) =>
            {
                m_press_long = true;
                if (m_press_num == m_product_max_num)
                    return;
                m_press_num++;
                if (m_press_num > m_product_max_num)
                {
                    m_press_num = m_product_max_num;
                }

                SetPressNum();

            }, null);
        }
        else
        {
            // On release, if no tick happened, the press counts as a single tap. The flag is then
            // reset and the loop stopped.
            if (!m_press_long)
                OnClickAdd();
            m_press_long = false;
            ClosePressTimer();
        }
    }

    void OnPressReduce(GameObject obj, bool isDown)
    {
        if (m_product_max_num == 0)
            return;

        if (isDown)
        {
            ClosePressTimer();
            // Mirrors the add hold loop, stepping down one per tick and stopping at 1.
            m_press_timer = Singleton<TimerManager>.instance.AddLoopTimerAction(0.1f, (id) =>
            {
                m_press_long = true;
                if (m_press_num == 1)
                    return;
                m_press_num--;
                if (m_press_num < 1)
                {
                    m_press_num = 1;
                }

                if (m_product_max_num == 0)
                    m_press_num = 0;

                SetPressNum();

            }, null);
        }
        else
        {
            if (!m_press_long)
                OnClickReduce();
            m_press_long = false;
            ClosePressTimer();
        }
    }

    /// <summary>
    /// 关闭长按计时
    /// </summary>
    void ClosePressTimer()
    {
        if (m_press_timer > 0)
        {
            Singleton<TimerManager>.instance.RemoveTimer(m_press_timer);
            m_press_timer = 0;
        }
    }

    /// <summary>
    /// 关闭倒计时
    /// </summary>
    void CloseTimer()
    {
        // Removes both the hold-repeat timer and the countdown, so neither callback runs after the
        // panel is destroyed.
        if (m_press_timer > 0)
        {
            Singleton<TimerManager>.instance.RemoveTimer(m_press_timer);
            m_press_timer = 0;
        }

        if (m_count_timer_id > 0)
        {
            Singleton<TimerManager>.instance.RemoveTimer(m_count_timer_id);
            m_count_timer_id = 0;
        }
    }

    /// <summary>
    /// Redraws the count and recomputes the total as unit price times count, using a fresh lookup
    /// for the current shop type. For example, 25 times 4 shows 100.
    /// </summary>
    void SetPressNum()
    {
        b_num.text = m_press_num.ToString();

        switch (mUIData.type)
        {
            case Type.eShop:
                {
                    p_product_info t_product_info = Proxy<ShopProxy>.Instance.GetProductInfo(m_product_id);
                    if (t_product_info != null)
                    {
                        b_cost_num.text = (t_product_info.cost.price * m_press_num).ToString();
                    }
                }
                break;
            case Type.eTrialShop:
                {
                    TDStruct.Shop t_product_info = Singleton<ShopConfig>.instance.GetDataByID(m_product_id);
                    if (t_product_info != null)
                    {
                        b_cost_num.text = (t_product_info.Price * m_press_num).ToString();
                    }
                }
                break;
        }
    }
    #endregion
}
