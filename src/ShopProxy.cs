/*
 * Caches the server's product list by version and sends purchase requests. c2s_get_products sends
 * the cached version, or -1 when nothing is cached. The reply replaces the cache only when it has
 * products and a different version, then refreshes the shop UI. c2s_buy_product fills one reused
 * request message, and s2c_buy_product reads that message back for the product id and count.
 * RefreshDayLimit and Clear both drop the cache.
 */
using NetProtocal;
using System;
using UnityEngine;

internal class ShopProxy : Proxy<ShopProxy>
{
    private s2c_get_products m_shop_cache_data;
    /// <summary>
    /// Reused for every purchase; s2c_buy_product reads its product_id and num to update the cached
    /// bought count.
    /// </summary>
    private c2s_buy_product c2s_buy_product_msg = new c2s_buy_product();

    public ShopProxy()
    {
    }

    public override void Init()
    {
        base.RegisterNetMsg<s2c_get_products>(serviceNo.s2c_get_products, new Action<s2c_get_products>(this.s2c_get_products));
        base.RegisterNetMsg<s2c_buy_product>(serviceNo.s2c_buy_product, new Action<s2c_buy_product>(this.s2c_buy_product));
    }

    public void c2s_get_products()
    {
        c2s_get_products message = new c2s_get_products();
        if (m_shop_cache_data == null)
        {
            // -1 is sent when nothing is cached.
            message.version = -1;
        }
        else
        {
            message.version = m_shop_cache_data.version;
        }
        NSocket.GetInstance().SendData(serviceNo.c2s_get_products, message, false);
    }

    private void s2c_get_products(s2c_get_products s2c)
    {
        // An empty product list is ignored and leaves any earlier cache in place.
        if (s2c.products.Count == 0)
        {
            return;
        }

        if (m_shop_cache_data != null)
        {
            // Same version: logs a config message and keeps the cache without refreshing the UI.
            if (s2c.version == m_shop_cache_data.version)
            {
                Debug.Log(Singleton<CommonMsgConfig>.instance.GetString(1122));
                return;
            }
        }

        m_shop_cache_data = s2c;
        GlobalFunction.SendNotification(ENotificationIDs.ui_shop_refresh, null);
    }

    public void c2s_buy_product(int p_product_id, int p_num ,ShopType type = ShopType.eShop)
    {
        // Normal shop purchases need a cached list and send its version, and trial shop purchases
        // send version 0. key carries the shop type number, matching the 1 and 2 branches in
        // s2c_buy_product.
        if (type == ShopType.eShop)
        {
            if (m_shop_cache_data == null)
            {
                return;
            }
            c2s_buy_product_msg.version = m_shop_cache_data.version;
        }
        else if (type == ShopType.eTrialShop)
        {

            c2s_buy_product_msg.version = 0;
            
        }

        c2s_buy_product_msg.product_id = p_product_id;
        c2s_buy_product_msg.num = p_num;

        c2s_buy_product_msg.key = (int)type;
        NSocket.GetInstance().SendData(serviceNo.c2s_buy_product, c2s_buy_product_msg, false);
    }

    private void s2c_buy_product(s2c_buy_product s2c)
    {
        if (s2c.key == 1)
        {
            if (s2c.code != e_code.ok)
            {
                ErrorMsg.ShowErrMsg(s2c.code);
                return;
            }

            //先用c2s_buy_product中的id替换，该id在UI界面点击购买的时候已赋值。
            p_product_info tp_product = GetProductInfo(c2s_buy_product_msg.product_id);
            if (null == tp_product)
            {
                Debug.LogError(Singleton<CommonMsgConfig>.instance.GetString(1123));
                return;
            }

            if (null != tp_product.num_limit)
            {
                // The local count is raised by the requested amount. For example, 2 bought plus a
                // request for 1 gives 3.
                tp_product.num_limit.bought_num += c2s_buy_product_msg.num;
                GlobalFunction.SendNotification(ENotificationIDs.ui_shop_refresh, null);
                GlobalFunction.SendNotification(ENotificationIDs.ui_shop_skin_refresh, null);
            }

            GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(47));
        }

        // Trial shop success shows a tip and refreshes the trial shop UI without touching the
        // cache; replies with any other key do nothing.
        if (s2c.key == 2)
        {
            if (s2c.code != e_code.ok)
            {
                ErrorMsg.ShowErrMsg(s2c.code);
                return;
            }

            GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(1124));

            GlobalFunction.SendNotification(ENotificationIDs.ui_trial_entry_shop_refresh, null);
           
        }


    }

    public s2c_get_products GetShopCacheData()
    {
        return m_shop_cache_data;
    }

    //获取产品的信息
    public p_product_info GetProductInfo(int p_product_id)
    {
        // Linear search by product id over the cached list; returns null if none matches.
        for(int idx = 0; idx < m_shop_cache_data.products.Count; ++idx)
        {
            if(m_shop_cache_data.products[idx].product_id == p_product_id)
            {
                return m_shop_cache_data.products[idx];
            }
        }
        return null;
    }

    //得到皮肤的productid,用于跳转购买皮肤，暂时只能从本地找。
    public int GetSkinProductId(int p_skin_id)
    {
        // Matches only products with exactly one detail entry of partner or major skin type and
        // the given id; returns 0 if none is found.
        for (int idx = 0; idx < m_shop_cache_data.products.Count; ++idx)
        {
            if (m_shop_cache_data.products[idx].detail.Count ==1)
            {
                if (m_shop_cache_data.products[idx].detail[0].type == e_detail_type.partner_skin || m_shop_cache_data.products[idx].detail[0].type == e_detail_type.major_skin)
                {
                    if (m_shop_cache_data.products[idx].detail[0].id == p_skin_id)
                    {
                        return m_shop_cache_data.products[idx].product_id;
                    }
                }
            }
        }
        return 0;
    }

    //刷新跨天限定
    public void RefreshDayLimit()
    {
        // Dropping the cache first makes the request send version -1, so the next non-empty reply
        // always replaces the cache.
        m_shop_cache_data = null;
        c2s_get_products();
    }

    public override void Clear()
    {
        m_shop_cache_data = null;
    }

	public enum ShopType
	{
		eShop = 1,              // normal shop
		eTrialShop = 2          // trial shop
	}
}
