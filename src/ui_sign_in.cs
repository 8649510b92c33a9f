/*
 * Shows a grid of daily sign-in rewards and sends the sign request when today's item is tapped.
 * OpenPanel requests sign info through the sign proxy inside the login proxy's network action and
 * then opens the panel. On refresh, a prefab pool is built and InitPanel rebuilds the grid from
 * the proxy's cached reply. The ui_sign_refresh notification redraws the grid, and ALL_INFO_UPDATE
 * only sends a new request. Each spawned sign_item keeps its day, reward type, config id and sign
 * flag, which the click and press handlers read back later.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using NetProtocal;
using TDStruct;
using UnityEngine.Events;
using PoolManager;
using Assets.Game.Proxy.Player;
using Assets.Game.Proxy.Bag;
using TMPro;

class ui_sign_in : BaseUIPanel
{
    #region BaseUiPanel必要接口
    //窗体初始化
    public ui_sign_in()
    {

    }

    //打开窗体
    static public void OpenPanel(Action<GameObject, object> openedHandle = null, object body = null)
    {
        // The same string serves as both the asset bundle name and the panel name.
        string path = "ui_sign_in";
        OpenPanelMsg msg = new OpenPanelMsg()
        {
            Depth = 0,
            IsFullScreen = false,
            ABName = path,
            PanelName = path,
            OpenedHandle = openedHandle,
            Body = body
        };
        // The request is sent just before the panel opens, so the reply may not be cached yet;
        // InitPanel then returns without drawing, and the grid stays empty until ui_sign_refresh
        // calls InitPanel again.
        Proxy<LoginProxy>.Instance.DoNetworkAction((obj) =>
        {
            Proxy<SignInProxy>.Instance.c2s_get_sign_info();
            GlobalFunction.OpenPanel(msg);
        }, null);
    }

    public override void SetPanlAttribite()
    {
        // PanelName comes from the runtime type name, which here is "ui_sign_in".
        PanelName = this.GetType().ToString();
        IsHaveBg = true;
        IsInStackAndFullScreen = false;
        IsInStack = true;
    }

    public override void AddComponentEvents()
    {
        Utility.AddButtonEvent(b_close, OnClickClose);
    }

    public override void OnRefreshPanel(object obj)
    {
        // PoolCreate has to run first, because InitPanel spawns every entry from m_sign_group.
        PoolCreate();
        InitPanel();
    }

    public override void OnDestroy()
    {
        PoolDelete();
        base.OnDestroy();
    }

    public override void RegNotifacationAndHandler()
    {
        RegNotifacationAndHandler(ENotificationIDs.ui_sign_refresh, OnSignRefresh);
        // A reconnect only sends a new request; the redraw is left to ui_sign_refresh.
        RegNotifacationAndHandler(ENotificationIDs.ALL_INFO_UPDATE, OnReconnect);
    }
    #endregion

    //网格组
    private GridLayoutGroup b_sign_grid;
    private Button b_close;
    /// <summary>
    /// Template entry: it is the pool's prefab, and every grid item is spawned from it.
    /// </summary>
    private sign_item b_t_sign_item;

    //预存组件
    private PoolGroup m_sign_group;
    private PrefabPool m_sign_pool;
    

    //生成组件池
    void PoolCreate()
    {
        m_sign_group = PoolManager.PoolManager.groups.Create("sign_item");
        m_sign_pool = new PrefabPool();
        m_sign_pool.logMessages = false;
        m_sign_pool.prefab = b_t_sign_item.transform;
        m_sign_group.CreatePool(m_sign_pool);
    }

    //释放组件池
    void PoolDelete()
    {
        // The null check covers a panel that is destroyed before OnRefreshPanel ever ran
        // PoolCreate.
        if (m_sign_group != null)
        {
            m_sign_group.Destroy();
        }
    }

    void OnSignRefresh(INotification noti)
    {
        InitPanel();
    }

    void OnReconnect(INotification notification)
    {
        Proxy<SignInProxy>.Instance.c2s_get_sign_info();
    }

    void InitPanel()
    {
        s2c_get_sign_info msg = Proxy<SignInProxy>.Instance.GetCacheData();
        if (msg == null) {
            return;
        }
        // Despawning first lets repeated refreshes reuse instances instead of piling extra items
        // into the grid.
        m_sign_group.DespawnAll();
        for (int i = 0; i < msg.reward_list.Count; i++)
        {
            sign_item sign_item = m_sign_group.Spawn(b_t_sign_item.transform, b_sign_grid.transform).GetComponent<sign_item>();
            // Passing false keeps the prefab's local values so the GridLayoutGroup places the
            // item, and moving it last keeps the grid order the same as the day order.
            sign_item.transform.SetParent(b_sign_grid.transform, false);
            sign_item.transform.SetAsLastSibling();
            p_reward_day sign_data = msg.reward_list[i];
            // Only the first reward of each day is shown, so each day must carry at least one
            // reward.
            p_reward_msg reward_data = sign_data.reward[0];
            // Days are 1-based. With msg.day = 3, days 1 and 2 get is_got = true and day 3 is
            // today.
            sign_item._day = i + 1;
            bool is_got = sign_item._day < msg.day;
            sign_item._type = reward_data.reward_type;
            switch (reward_data.reward_type)
            {
                case e_reward_type.goods1:
                case e_reward_type.gold1:
                case e_reward_type.lingshi1:
                case e_reward_type.exp1:
                case e_reward_type.trump1:
                    // For trump1 the resulting id is looked up in the bag; the other goods types
                    // read GoodsConfig.
                    int good_type = Convert.ToInt32(RewardProxy.GetTypeId(reward_data.reward_type,reward_data.id));
                    Goods goods;
                    if (reward_data.reward_type == e_reward_type.trump1)
                    {
                        ItemInfo item_info = Proxy<BagProxy>.Instance.GetItemInfo(good_type);
                        if (item_info == null)
                        {
                            DebugLog.Log(Singleton<CommonMsgConfig>.instance.GetString(1303));
                            // A missing bag item leaves only this day's icon undrawn, and the
                            // later days are still drawn.
                            break; 
                        }
                        goods = item_info.cfg;
                    }
                    else
                    {
                        goods = Singleton<GoodsConfig>.instance.Get(good_type);
                    }
                    // The frame sprite is chosen by quality; for example, quality 4 gives
                    // "ui_head_kuang_4".
                    GlobalFunction.ChangeSprite(sign_item.b_side, string.Format("ui_head_kuang_{0}", goods.Quaily),null, is_got);
                    GlobalFunction.ChangeRawImage(sign_item.b_icon, string.Format("item/{0}", goods.Icon), is_got, false);
                    sign_item._id = good_type;
                    break;
                // Partner rewards take the frame from partner quality and the icon from the
                // partner's skin; _id keeps the partner id so a long press can open partner info.
                case e_reward_type.partner1:
                    Partner partner = Singleton<PartnerConfig>.instance.Get((int)reward_data.id);
                    PartnerSkin skin = Singleton<PartnerSkinConfig>.instance.Get(partner.Skin_id);
                    GlobalFunction.ChangeSprite(sign_item.b_side, string.Format("ui_head_kuang_{0}", partner.Quality),null, is_got);
                    GlobalFunction.ChangeRawImage(sign_item.b_icon, string.Format("headicon/{0}.png", skin.Icon), is_got, false);
                    sign_item._id = partner.Partner_id;
                    break;

            }
            int item_id = Convert.ToInt32(reward_data.id);
            Goods tdc_goods = Singleton<GoodsConfig>.instance.Get(item_id);

            // The title and bottom sprites depend only on the day number; see GetTitleImage and
            // GetBottomImage.
            GlobalFunction.ChangeSprite(sign_item.b_title, GetTitleImage(sign_item._day), null, false, true);
            GlobalFunction.ChangeSprite(sign_item.b_bottom, GetBottomImage(sign_item._day),null, false, true);

            sign_item.b_num.text = reward_data.num.ToString();
            // This flag belongs to the whole reply, so every item gets the same value; the
            // handlers use it to refuse a second sign.
            sign_item._is_sign = msg.is_sign;
            sign_item.b_tips.gameObject.SetActive(msg.day == sign_item._day && msg.is_sign == 0);
            // Only days before msg.day show the signed mark.
            sign_item.b_signed.gameObject.SetActive(sign_item._day < msg.day);
            sign_item.b_tips.gameObject.SetActive(sign_item._day == msg.day);
            Utility.SetButtonEvent(sign_item.b_bg_click, OnClickItem);
            // Partner rewards use a long press that opens partner info. The other rewards go
            // through OnPressItem, which tells a tap from a hold.
            if (reward_data.reward_type == e_reward_type.partner1)
            {
                Utility.AddLongPressEvent(sign_item.b_click_item.gameObject, OnLongPressItem, sign_item.gameObject);

            }
            else
            {
                GlobalFunction.AddLongPress(sign_item.b_click_item.gameObject, OnPressItem);
            }
        }
    }
   

    void OnClickClose()
    {
        Proxy<LoginProxy>.Instance.CloseNetworkPanel();
        Singleton<ViewControl>.instance.DoBack();
    }

    /// <summary>
    /// Only today's item sends c2s_sign, and only while the day is unsigned. The clicked button's
    /// parent must carry the sign_item component.
    /// </summary>
    void OnClickItem(Button p_bt)
    {
        if (p_bt == null)
        {
            return;
        }
        sign_item sign_item = p_bt.transform.parent.GetComponent<sign_item>();
        if (sign_item == null)
        {
            return ;
        }
        if (sign_item._is_sign == 1)
        {
            return;
        }
        s2c_get_sign_info msg = Proxy<SignInProxy>.Instance.GetCacheData();
        // The cache is read without a null check; items exist only after InitPanel has drawn a
        // non-null reply.
        if (sign_item._day != msg.day)
        {
            return;
        }
        Proxy<SignInProxy>.Instance.c2s_sign();
    }

    void OnLongPressItem(object obj)
    {
        GameObject item_obj = obj as GameObject;
        sign_item t_item = item_obj.GetComponent<sign_item>();
        Partner partner = Singleton<PartnerConfig>.instance.Get(t_item._id);
        if(partner == null)
        {
            return;
        }
        ui_partnerinfor.OpenPanel(null, partner);
    }

    /// <summary>
    /// Id of the pending hold timer; 0 means no timer is pending, which the release branch uses to
    /// tell a tap from a hold.
    /// </summary>
    private int m_press_timer;
    private float m_press_time;
    void OnPressItem(GameObject obj,bool isDown)
    {

        sign_item t_item = obj.transform.parent.GetComponent<sign_item>();
        if (t_item == null)
        {
            return;
        }
        if (isDown)
        {
            m_press_time = Time.fixedTime;
            // If the press lasts 0.5 s the timer fires, sets the id back to 0, and opens partner
            // info or item tips at the item's screen position.
            m_press_timer = Singleton<TimerManager>.instance.AddTimerAction(0.5f, (id) =>
            {
                m_press_timer = 0;
                if (t_item._type == e_reward_type.partner1)
                {
                    TDStruct.Partner tdc_partner = Singleton<PartnerConfig>.instance.Get(t_item._id);
                    if (tdc_partner == null)
                    {
                        return;
                    }
                    ui_partnerinfor.OpenPanel(null, tdc_partner);
                }
                else
                {
                    ui_item_tips.TipsInfo goods_tips = new ui_item_tips.TipsInfo();
                    goods_tips._id = t_item._id;
                    goods_tips._pos = Main.UIRootCamera().WorldToScreenPoint(obj.transform.position);
                    GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL, new OpenPanelMsg("ui_item_tips", true, null, goods_tips));
                }
            }, t_item._id);
        }
        else
        {
            // If the release comes before the timer fires, it is a tap: the timer is cancelled and
            // the same today-and-unsigned checks as OnClickItem decide on c2s_sign.
            if (m_press_timer > 0)
            {
                Singleton<TimerManager>.instance.RemoveTimer(m_press_timer);
                m_press_timer = 0;
                if (t_item._is_sign == 1)
                {
                    return;
                }
                s2c_get_sign_info msg = Proxy<SignInProxy>.Instance.GetCacheData();
                if (t_item._day != msg.day)
                {
                    return;
                }
                Proxy<SignInProxy>.Instance.c2s_sign();

            }
            else
            {
                // If the release comes after the hold fired, it closes whichever panel the hold
                // opened.
                if (t_item._type == e_reward_type.partner1)
                {
                    GlobalFunction.ClosePanel("ui_partnerinfor");
                }
                else
                {
                    GlobalFunction.ClosePanel("ui_item_tips");
                }
            }
        }
    }

    string GetTitleImage(int p_day)
    {
        // For example, day 3 gives "ui_qiandao_jiemian_3".
        return "ui_qiandao_jiemian_" + p_day;
    }

    string GetBottomImage(int p_day)
    {
        // Odd days use board 2 and even days board 1: day 1 gives 1 % 2 == 1, so "qiandaoban2",
        // and day 2 gives "qiandaoban1".
        int num = 1;
        if (p_day % 2 == num)
        {
            num = 2;
        }
        return "ui_qiandao_jiemian_qiandaoban" + num;
    }

    public class sign_item : MonoBehaviour
    {
        public Button b_bg_click;      // 背景框按钮
        public Image b_bottom;         // 背景图片
        public Image b_title;          // 天数图片
        public Button b_click_item;    // 物品图标按钮
        public YYRawImage b_icon;       // 物品图标
        public TextMeshProUGUI b_num;  // 物品数量
        public Image b_side;           // 物品品质框
        public Image b_tips;           // 提示
        public Image b_signed;         // 签到标志
        public int _day;               // 日期
        public int _is_sign;           // 今天是否签到
        public e_reward_type _type;        // 类型
        public int _id;                // 配置Id
    }

}
