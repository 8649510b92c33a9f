/*
 * Caches the sign-in state from the server and updates it locally after signing. c2s_get_sign_info
 * requests the state, and its reply replaces the cache and refreshes the sign UI. The reply to
 * c2s_sign clears the sign red point and, if today is not yet signed, marks it signed and advances
 * the day count.
 */
using NetProtocal;
using System;
using UnityEngine;

internal class SignInProxy : Proxy<SignInProxy>
{
    private s2c_get_sign_info m_cache;

    public SignInProxy()
    {
    }

    public override void Init()
    {
        base.RegisterNetMsg<s2c_get_sign_info>(serviceNo.s2c_get_sign_info, new Action<s2c_get_sign_info>(this.s2c_get_sign_info));
        base.RegisterNetMsg<s2c_sign>(serviceNo.s2c_sign, new Action<s2c_sign>(this.s2c_sign));
    }

    public void c2s_get_sign_info()
    {
        Debug.Log("######## c2s_get_sign_info");
        c2s_get_sign_info protocol = new c2s_get_sign_info();
        NSocket.GetInstance().SendData(serviceNo.c2s_get_sign_info, protocol, false);
    }

    private void s2c_get_sign_info(s2c_get_sign_info s2c)
    {
        Debug.Log("######## s2c_get_sign_info");
        m_cache = s2c;
        GlobalFunction.SendNotification(ENotificationIDs.ui_sign_refresh, null);
    }

    public void c2s_sign()
    {
        Debug.Log("######## c2s_sign");
        c2s_sign protocol = new c2s_sign();
        NSocket.GetInstance().SendData(serviceNo.c2s_sign, protocol, false);
    }

    private void s2c_sign(s2c_sign s2c)
    {
        Debug.Log("######## s2c_sign");
        Proxy<RedPointProxy>.Instance.SubRedPoint(RedPointEnum.e_sign);
        // is_sign 1 means already signed. The red point is cleared either way, but the day is not
        // counted twice.
        if (m_cache.is_sign == 1)
        {
            return;
        }
        m_cache.is_sign = 1;
        // The day is advanced locally instead of being fetched again.
        m_cache.day++;
        GlobalFunction.SendNotification(ENotificationIDs.ui_sign_refresh, null);
    }

    public s2c_get_sign_info GetCacheData()
    {
        return m_cache;
    }

    public override void Clear()
    {
        m_cache = null;
    }
}
