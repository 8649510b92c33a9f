/*
 * A gold-for-energy purchase prompt. OpenPanel shows a tip if EnergyProxy refuses; otherwise a
 * network action requests the current buy count and opens the panel, passing bBuy through. The
 * panel builds its message from the next purchase's cost, energy gain and remaining buys, and
 * rebuilds it on the refresh notification. A reconnect notification asks the server for the count
 * again. Confirming either sends the buy request or, when gold is short, offers a jump to the gold
 * shop.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

class ui_energy : BaseUIPanel 
{
	TextMeshProUGUI b_text;
	Button b_sure_btn;
	Button b_cancel_btn;

    bool mIsBuy;

	public static void OpenPanel(bool bBuy = false)
	{
        if(Proxy<EnergyProxy>.Instance.IsCanOpenEnergyUI())
        {
            OpenPanelMsg param = new OpenPanelMsg();
            string aAb = "ui_energy";
            param.Depth = 0;
            param.IsFullScreen = false;
            param.ABName = aAb;
            param.PanelName = aAb;
            param.OpenedHandle = null;
            // Arrives as the obj of OnRefreshPanel, which casts it to bool.
            param.Body = bBuy;
            param.IsInStack = false;
            Proxy<LoginProxy>.Instance.DoNetworkAction(
            (obj) =>
            {
                Proxy<EnergyProxy>.Instance.c2s_get_buy_energy_count();
                GlobalFunction.OpenPanel(param);
            });
        }
        else
            GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(1205));
    }

    public override void SetPanlAttribite()
	{
		PanelName = this.GetType().ToString();
		IsHaveBg = true;
		IsInStack = true;
		IsInStackAndFullScreen = false;
	}
	
	public override void RegNotifacationAndHandler()
	{
        RegNotifacationAndHandler(ENotificationIDs.ui_energy_refresh, OnRefresh);
        RegNotifacationAndHandler(ENotificationIDs.ALL_INFO_UPDATE, OnReconnect);
	}
	
	public override void AddComponentEvents()
	{
        Utility.AddButtonEvent(b_sure_btn, OnBtnSure);
        Utility.AddButtonEvent(b_cancel_btn, OnBtnCancel);
    }
	
	public override void OnRefreshPanel(object obj)
	{
        mIsBuy = (bool)obj;
        b_text.gameObject.SetActive(false);
        OnRefresh(null);
	}

    public void OnRefresh(INotification notification)
	{
        b_text.gameObject.SetActive(true);
        // The next purchase is number mCurBuyCount + 1, so with two buys done this prices the
        // third.
        int aPrice = Proxy<EnergyProxy>.Instance.GetBuyCost(Proxy<EnergyProxy>.Instance.mCurBuyCount + 1);
        int aEnergyValue = Proxy<EnergyProxy>.Instance.GetBuyEnergy(Proxy<EnergyProxy>.Instance.mCurBuyCount + 1);
        // Remaining buys, e.g. limit 5 and count 2 gives 3.
        int aTimes = Proxy<EnergyProxy>.Instance.GetBuyCountUpLimit() - Proxy<EnergyProxy>.Instance.mCurBuyCount;
        // Both messages get price, energy and remaining buys in that order; mIsBuy only picks the
        // wording.
        if (mIsBuy)
            b_text.text = string.Format(Singleton<CommonMsgConfig>.instance.GetString(1206), aPrice, aEnergyValue, aTimes);
        else
            b_text.text = string.Format(Singleton<CommonMsgConfig>.instance.GetString(1207), aPrice, aEnergyValue, aTimes);
    }

    void OnReconnect(INotification notification)
    {
        Proxy<EnergyProxy>.Instance.c2s_get_buy_energy_count();
    }

    void OnBtnSure()
    {
		int aNeedGold = Proxy<EnergyProxy>.Instance.GetBuyCost(Proxy<EnergyProxy>.Instance.mCurBuyCount + 1);
		if(Proxy<PlayerProxy>.Instance.PlayerInfo.Gold < aNeedGold)
        {
			// Cancel reopens through OpenPanel(true), so the open check and count request run
			// again.
			GlobalFunction.ShowBox1(Singleton<CommonMsgConfig>.instance.GetString(1208), 2, false, sure => {
				Singleton<UIJumpManager>.instance.UIJump(UIJumpType.e_shop_gold);
            }, cancel =>
            {
				OpenPanel(true);
			});
		}
		else
			Proxy<EnergyProxy>.Instance.c2s_buy_energy();
		
		// Runs in both branches, right after the dialog appears or the buy request goes out.
		GlobalFunction.ClosePanel(PanelName);
    }

    void OnBtnCancel()
    {
		GlobalFunction.ClosePanel(PanelName);
    }
}
