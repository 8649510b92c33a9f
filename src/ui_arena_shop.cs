/*
 * Runs the arena shop: it lists ArenaProxy.GoodsList as purchasable items, shows the player's
 * score of type 100 as the balance, and lets the player buy or refresh goods after a confirmation
 * box. OpenPanel asks the server for the shop only while GoodsList is null. OnRefreshPanel draws
 * from the cached list when there is one. The ui_arena_shop notification redraws the grid, and
 * ALL_INFO_UPDATE requests the shop data again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

class ui_arena_shop : BaseUIPanel
{
    public class horizontal_item : MonoBehaviour
    {
        public Button b_click;
        public YYRawImage b_icon;
        public Image b_side; //品质
        public TextMeshProUGUI b_name;
        public TextMeshProUGUI b_num;
        public Image b_normal;
        public TextMeshProUGUI b_normal_price;
        public YYRawImage b_normal_type;
        public Image b_sellout;

        public NetProtocal.pos_info info;

        public void Init(NetProtocal.pos_info goodsInfo)
        {
            this.info = goodsInfo;
            // The goods config key comes from GetProductId, so the name, icon and quality frame
            // follow the mapped id.
            var gInfo = Singleton<GoodsConfig>.instance.Get(this.GetProductId(info.product));
            b_name.text = gInfo.Goods_name;
            b_num.text = string.Format("x{0}", info.product.num.ToString());
            b_normal_price.text = info.num.ToString();
            GlobalFunction.ChangeRawImage(b_icon, string.Format("item/{0}", gInfo.Icon));
            GlobalFunction.ChangeSprite(b_side, GlobalFunction.GetHeadQualityBg(gInfo.Quaily));
            // State 1 shows the sold-out overlay. Only state 0 gets a click handler, so other
            // states cannot start a purchase.
            b_sellout.gameObject.SetActive(goodsInfo.state == 1);
            if (goodsInfo.state == 0)
                Utility.SetButtonEvent(b_click, OnClickShopItem);
        }

        /// <summary>
        /// Starts from the reward's own id, but the lingshi1 and gold1 reward types always map to
        /// goods 41000 and 41001, whatever product.id holds.
        /// </summary>
        private int GetProductId(NetProtocal.p_reward_msg product)
        {
            int id = Convert.ToInt32(product.id);
            switch (product.reward_type)
            {
                case NetProtocal.e_reward_type.lingshi1: id = 41000; break;
                case NetProtocal.e_reward_type.gold1: id = 41001; break;
            }
            return id;
        }

        void OnClickShopItem()
        {
            var gInfo = Singleton<GoodsConfig>.instance.Get(this.GetProductId(info.product));
            // Message 1001 is filled with the price (info.num) and the goods name for the
            // confirmation text.
            var tryString = string.Format(Singleton<CommonMsgConfig>.instance.GetString(1001), info.num, gInfo.Goods_name);
            GlobalFunction.ShowBox1(tryString, GoodsItem.Space.Arena, false, msg =>
            {
                GlobalFunction.ClosePanel("ui_common_box");
                // The box is closed before the buy request is sent with this item's shop position.
                Proxy<ArenaProxy>.Instance.c2s_buy_arena_product(info.pos);
            }, msg => GlobalFunction.ClosePanel("ui_common_box"), Singleton<CommonMsgConfig>.instance.GetString(88), Singleton<CommonMsgConfig>.instance.GetString(89));
        }
    }

    public static new void OpenPanel(System.Action<GameObject, System.Object> openedHandle = null, System.Object body = null)
    {
        string panelName = "ui_arena_shop";
        GlobalFunction.OpenPanel(panelName,
            new OpenPanelMsg { Depth = 0, IsFullScreen = true, ABName = panelName, PanelName = panelName, OpenedHandle = openedHandle, Body = body, BgType = 0, IsInStack = true });
        if (Proxy<ArenaProxy>.Instance.GoodsList == null)
            Proxy<ArenaProxy>.Instance.c2s_get_arena_shop();
    }

    YYRawImage b_bg1;
    Text b_cost_num_txt;
    Button b_close_btn;
    GridLayoutGroup b_goods_grid;
    Button b_refresh_btn;
    horizontal_item b_t_horizontal_item;



    public override void AddComponentEvents()
    {
        Utility.SetButtonEvent(b_close_btn, OnClickCloseBtn);
        Utility.SetButtonEvent(b_refresh_btn, OnClickRefreshBtn);
    }

    public override void RegNotifacationAndHandler()
    {
        RegNotifacationAndHandler(ENotificationIDs.ui_arena_shop, OnGetShopInfo);
        RegNotifacationAndHandler(ENotificationIDs.ALL_INFO_UPDATE, this.OnReconnect);
    }

    public override void OnRefreshPanel(object obj)
    {
        GlobalFunction.ChangeRawImage(b_bg1, "bg/ui_shop_jiemian_beijing.png");
        if (Proxy<ArenaProxy>.Instance.GoodsList != null)
        {
            OnGetShopInfo(null);
        }
    }

    void OnReconnect(INotification notification)
    {
        Proxy<ArenaProxy>.Instance.c2s_get_arena_shop();
    }
    void OnGetShopInfo(INotification notification)
    {
        // The grid is emptied first, so each shop update rebuilds the list instead of appending to
        // it.
        Utility.RemoveAllChild(b_goods_grid);
        var goodInfos = Proxy<ArenaProxy>.Instance.GoodsList;
        horizontal_item horItem;
        for (int i = 0; i < goodInfos.Count; i++)
        {
            horItem = GameObject.Instantiate(b_t_horizontal_item);
            horItem.Init(goodInfos[i]);
            horItem.transform.SetParent(b_goods_grid.transform, false);
        }

        // The balance shown is score type 100, which is read again on each redraw.
        b_cost_num_txt.text = Proxy<PlayerProxy>.Instance.PlayerInfo.GetScore(100).ToString();
    }

    void OnClickRefreshBtn()
    {
        var refreshCostInfo = Singleton<ArenaConfig>.instance.GetShopRefreshCost();
        // Cost types of 100 or higher use currency label 1157 and lower ones use 1158, so
        // Cost_type 100 selects 1157.
        var tryString = string.Format(Singleton<CommonMsgConfig>.instance.GetString(1156), refreshCostInfo.Num,
            refreshCostInfo.Cost_type >= 100 ? Singleton<CommonMsgConfig>.instance.GetString(1157) : Singleton<CommonMsgConfig>.instance.GetString(1158));
        GlobalFunction.ShowBox1(tryString, GoodsItem.Space.Arena, false, msg =>
        {
            GlobalFunction.ClosePanel("ui_common_box");
            Proxy<ArenaProxy>.Instance.c2s_refresh_arena_shop();
        }, msg => GlobalFunction.ClosePanel("ui_common_box"), Singleton<CommonMsgConfig>.instance.GetString(88), Singleton<CommonMsgConfig>.instance.GetString(89));
    }

    void OnClickCloseBtn()
    {
        Singleton<ViewControl>.instance.DoBack();
    }
    public override void OnRestoreUI()
    {
        // Sets the login proxy's NeedNetwork flag back to true whenever this panel is restored.
        Proxy<LoginProxy>.Instance.NeedNetwork = true;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }
}
