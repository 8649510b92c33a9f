/*
 * Shows a shop product's detail popup. On refresh it reads the product id, builds an item pool
 * from the hidden template entry, and fills the icon, name, reward grid, countdown or limit text,
 * and the price for one unit. The static OnCanBuy check is shared with other panels: it both
 * decides whether a purchase may go ahead and shows the matching prompt when it cannot. Buying
 * sends the request through the shop proxy and closes the panel. On destroy the countdown timer is
 * removed before base cleanup, and the item pool is deleted after it.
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
/// 道具Tips1
/// </summary>
class ui_shop_tips1 : BaseUIPanel
{
    /// <summary>
    /// Component on each reward grid entry. _goods_id holds the detail id that a long press passes
    /// to the item tips.
    /// </summary>
    public class shop_item : MonoBehaviour
    {
        public Button b_item_click;
        public YYRawImage b_item_icon;
        public Image b_item_bian;
        public TextMeshProUGUI b_item_num;
        public int _goods_id;
    }
        
    #region UI
    Image b_item;
    Button b_close;
    YYRawImage b_icon;
    Image b_bian_kuang;
    TextMeshProUGUI b_name;
    TextMeshProUGUI b_desc;
    GridLayoutGroup b_item_grid;
    Button b_cost;
    Image b_cost_type;
    TextMeshProUGUI b_cost_num;
    TextMeshProUGUI b_tishi;
    /// <summary>
    /// Template entry that the pool uses as the prefab for every reward grid entry.
    /// </summary>
    shop_item b_t_shop_item;
    #endregion
    
    PoolGroup m_shop_tips1_group;
    PrefabPool m_shop_tips1_pool;

    private int m_product_id;
    /// <summary>
    /// Nonzero while the countdown loop timer is registered. CloseTimer uses it to remove that
    /// timer once and then resets it to 0.
    /// </summary>
    private int m_count_timer_id;   //点卡倒计时id

    /// <summary>
    /// Set to 1 in InitPanel and not changed anywhere else in this class, so a purchase from this
    /// panel is always one unit.
    /// </summary>
    private int m_buy_num;          //购买数量
    private bool m_can_buy;         //是否可购买
    
    //长按加减
    private float m_press_time; 
    /// <summary>
    /// Id of the pending 0.5 second press timer. A value of 0 means the timer has fired or been
    /// cancelled, and that decides what a release does in OnPressGoods.
    /// </summary>
    private int m_press_timer;
    
    public override void SetPanlAttribite()
    {
        PanelName = GetType().ToString();
        IsHaveBg = true;
    }

    public override void AddComponentEvents()
    {
        Utility.AddButtonEvent(b_close, OnClickClose);
        Utility.AddButtonEvent(b_cost, OnClickBuy);
    }

    /// <summary>
    /// ui_shop_tips1参数为商品ID  
    /// </summary>    
    public override void OnRefreshPanel(object obj)
    {
        // The panel argument must be a boxed int product id. Unboxing throws on any other type,
        // and on null.
        m_product_id = (int)obj;
        // The pool must exist before InitPanel runs, because InitPanel despawns and spawns grid
        // entries through it.
        PoolCreate();
        InitPanel();
    }

    public override void OnDestroy()
    {
        CloseTimer();
        base.OnDestroy();
        // The countdown is removed first so its callback can no longer write to the text. The pool
        // is destroyed after base cleanup.
        PoolDelete();
    }

    #region Pool
    void PoolCreate()
    {
        // Creates the pool group, registers the template entry as its prefab and turns pool log
        // messages off.
        m_shop_tips1_group = PoolManager.PoolManager.groups.Create("shop_tips1");
        m_shop_tips1_pool = new PrefabPool();
        m_shop_tips1_pool.logMessages = false;
        m_shop_tips1_pool.prefab = b_t_shop_item.transform;
        m_shop_tips1_group.CreatePool(m_shop_tips1_pool);
    }

    void PoolDelete()
    {
        if (m_shop_tips1_group != null)
            m_shop_tips1_group.Destroy();
    }
    #endregion

    #region UIEvents
    void InitPanel()
    {
        p_product_info t_product_info = Proxy<ShopProxy>.Instance.GetProductInfo(m_product_id);
        if (t_product_info == null)
        {
            return;
        }

        // Quality picks the frame sprite, and the icon path is built as item/<icon_path>.png.
        GlobalFunction.ChangeSprite(b_bian_kuang, GlobalFunction.GetHeadQualityBg(t_product_info.quality));
        GlobalFunction.ChangeRawImage(b_icon, string.Format("item/{0}.png", t_product_info.icon_path));
        b_name.text = t_product_info.name;
        b_desc.text = t_product_info.description;


        //初始化奖池
        m_shop_tips1_group.DespawnAll();
        for (int i = 0; i < t_product_info.detail.Count; i++)
        {
            shop_item t_item = m_shop_tips1_group.Spawn(b_t_shop_item.transform, b_item_grid.transform).GetComponent<shop_item>();
            // Reparenting with worldPositionStays set to false keeps the template's local layout,
            // so the grid can place the entry. Moving it last keeps the entries in detail order.
            t_item.transform.SetParent(b_item_grid.transform, false);
            t_item.transform.SetAsLastSibling();

            int t_item_id = t_product_info.detail[i].id;
            // Entries of the lingshi type look up the fixed goods id 41000 for their config.
            // _goods_id below still stores the detail's own id.
            if (t_product_info.detail[i].type == e_detail_type.lingshi)
            {
                t_item_id = 41000;
            }
            TDStruct.Goods t_goods = Singleton<GoodsConfig>.instance.Get(t_item_id);
            if (t_goods == null)
            {
                return;
            }
            
            GlobalFunction.ChangeSprite(t_item.b_item_bian, GlobalFunction.GetHeadQualityBg(t_goods.Quaily));
            GlobalFunction.ChangeRawImage(t_item.b_item_icon, string.Format("item/{0}", t_goods.Icon));
            t_item.b_item_num.text = t_product_info.detail[i].num.ToString();
            t_item._goods_id = t_product_info.detail[i].id;
            
            // The long press is registered on the button object, so OnPressGoods reaches this
            // shop_item through the button's parent.
            GlobalFunction.AddLongPress(t_item.b_item_click.gameObject, OnPressGoods);
        }

        //初始化描述
        string t_tips = Singleton<CommonMsgConfig>.instance.GetString(1300);
        // Seconds left until the product ends. For example, end_time 1000 with server time 940
        // gives 60. Zero or less shows the limit description instead of a countdown.
        int t_count_time = t_product_info.end_time - Singleton<TimerManager>.instance.GetServerTime();
        if (t_count_time > 0)
        {
            b_desc.text = string.Format(t_tips, GlobalFunction.GetSecondString10(t_count_time));
            // A one second loop decrements the captured count and redraws the text using message
            // 1300 as the format. At 0 it removes itself through CloseTimer, so a start of 60
            // gives 60 ticks.
            m_count_timer_id = Singleton<TimerManager>.instance.AddLoopTimerAction(1, (id) =>
            {
                t_count_time--;
                b_desc.text = string.Format(t_tips, GlobalFunction.GetSecondString10(t_count_time));
                if (t_count_time == 0)
                {
                    CloseTimer();
                }
            }, null);
        }
        else
        {
            b_desc.text = ui_shop.GetLimitDesc(t_product_info);
        }

        //初始化购买数量,限制区域
        m_buy_num = 1;
        // The button is grayed or restored from the one-unit check. OnCanBuy may also open its
        // failure prompt at this point, while the panel is opening.
        m_can_buy = OnCanBuy(t_product_info.product_id, m_buy_num);
        if (!m_can_buy)
        {
            GlobalFunction.SetImgToGray(b_cost.image);
        }
        else
        {
            GlobalFunction.SetImgGrayToNormal(b_cost.image);
        }
        GlobalFunction.ChangeSprite(b_cost_type, ui_shop_skin.GetCostIcon(t_product_info.cost.cost_type), null, false, true);
        // The price shown is price times m_buy_num, which is the price of one unit.
        b_cost_num.GetComponent<TextMeshProUGUI>().text = (t_product_info.cost.price * m_buy_num).ToString();
        b_tishi.text = ui_shop.GetLimitReason(t_product_info);
    }

    /// <summary>
    /// 关闭倒计时
    /// </summary>
    void CloseTimer()
    {
        // A zero id means no countdown is registered. Calls from both the timer callback and
        // OnDestroy therefore remove the timer at most once.
        if (m_count_timer_id > 0)
        {
            Singleton<TimerManager>.instance.RemoveTimer(m_count_timer_id);
            m_count_timer_id = 0;
        }
    }
    
    void OnClickClose()
    {
        GlobalFunction.ClosePanel(PanelName);
    }

    void OnClickBuy()
    {
        // The check is repeated at click time because gold or limits may have changed since the
        // panel opened. On failure, OnCanBuy has already shown its prompt, so this method just
        // returns.
        if (!OnCanBuy(m_product_id, m_buy_num))
        {
            return;
        }

        Proxy<ShopProxy>.Instance.c2s_buy_product(m_product_id, m_buy_num, ShopProxy.ShopType.eShop);
        GlobalFunction.ClosePanel(PanelName);
    }

    /// <summary>
    /// Returns whether the given count can be bought. It checks, in order: the product exists, the
    /// count is nonzero, the player's gold covers price times count, and the limit reason allows
    /// it. Failing the gold or limit check also shows UI, so callers only need to return on false.
    /// </summary>
    public static bool OnCanBuy(int p_product_id, int p_buy_num)
    {
        p_product_info t_product_info = Proxy<ShopProxy>.Instance.GetProductInfo(p_product_id);
        if (t_product_info == null)
        {
            return false;
        }

        //价格
        int t_hasmoney = 0;
        // A product without cost data totals 0 and therefore passes the gold check.
        if (t_product_info.cost != null)
            t_hasmoney = t_product_info.cost.price * p_buy_num;

        if (p_buy_num == 0)
        {
            return false;
        }

        ///判断gold是否足够
        if (t_hasmoney > Proxy<PlayerProxy>.Instance.PlayerInfo.Gold)
        {
            // If gold is short, ui_shop_tips3 opens with a callback that asks the shop to refresh
            // to the e_chong_zhi shop type. For example, price 50 times count 3 is 150, which
            // fails against 120 gold.
            ui_shop_tips3.TipsData t_tipsData = new ui_shop_tips3.TipsData();
            t_tipsData._callback = () =>
            {
                GlobalFunction.SendNotification(ENotificationIDs.ui_shop_refresh, ui_shop.shop_type.e_chong_zhi);
            };
            GlobalFunction.OpenPanel("ui_shop_tips3", t_tipsData);

            return false;
        }

        //限制	
        string t_reason = ui_shop.GetLimitReason(t_product_info);
        // A nonempty reason blocks the purchase unless it is a level requirement the player
        // already meets.
        if (t_reason != string.Empty)
        {
            string s_level = Singleton<CommonMsgConfig>.instance.GetString(173);
            // A reason that contains message 173's text is treated as a level rule, and removing
            // that text leaves the level number. For example, that text followed by 30 gives 30,
            // so a level 25 player is blocked. If the remainder does not parse, the target stays 0
            // and the check passes.
            if (t_reason.Contains(s_level))
            {
                string t_level = t_reason.Replace(s_level, string.Empty);
                int t_level_target = 0;
                int.TryParse(t_level, out t_level_target);
                if (Proxy<PlayerProxy>.Instance.PlayerInfo.Level < t_level_target)
                {
                    GlobalFunction.ShowTipsWords(t_reason);
                    return false;
                }
            }
            else
            {
                GlobalFunction.ShowTipsWords(t_reason);
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// 显示道具Tips
    /// </summary>
    void OnPressGoods(GameObject obj, bool isDown)
    {
        // obj is the button object, and its parent carries the shop_item with the goods id.
        shop_item t_item = obj.transform.parent.GetComponent<shop_item>();
        if (t_item == null)
            return;
        if (isDown)
        {
            m_press_time = Time.fixedTime;
            // Pressing schedules a one-shot 0.5 second timer. If it fires while the button is
            // still held, it clears m_press_timer and opens item tips at the entry's screen
            // position.
            m_press_timer = Singleton<TimerManager>.instance.AddTimerAction(0.5f, (id) =>
            {
                m_press_timer = 0;
                
                ui_item_tips.TipsInfo t_info = new ui_item_tips.TipsInfo();
                t_info._id = t_item._goods_id;
                t_info._pos = Main.UIRootCamera().WorldToScreenPoint(obj.transform.position);
            
                GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL,
                    new OpenPanelMsg(ui_item_tips.s_PanelName, true, null, t_info));
            }, 0);
        }
        else
        {
            // Releasing before the timer fires cancels it and shows nothing. Releasing after it
            // fires closes the tips it opened, so the tips stay up only while the button is held.
            if (m_press_timer > 0)
            {
                Singleton<TimerManager>.instance.RemoveTimer(m_press_timer);
                m_press_timer = 0;
            }
            else
            {
                GlobalFunction.ClosePanel(ui_item_tips.s_PanelName);
            }
        }
    }
    #endregion
}
