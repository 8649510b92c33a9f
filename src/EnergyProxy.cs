/*
 * Tracks how many times energy has been bought and wraps the matching requests and replies.
 * s2c_get_buy_energy_count sets the count from the server and raises ui_energy_refresh. A
 * successful s2c_buy_energy increments the count locally and shows a tip with the energy for the
 * new count. The remaining getters read EnergyBuyConfig and EnergyBaseConfig and return 0 when an
 * entry is missing.
 */
using System;
using NetProtocal;


public class EnergyProxy : Proxy<EnergyProxy>
{
	public int mCurBuyCount = 0;

	public EnergyProxy(){}

	public override void Init()
	{
        this.RegisterNetMsg<NetProtocal.s2c_get_buy_energy_count>(NetProtocal.serviceNo.s2c_get_buy_energy_count, s2c_get_buy_energy_count);
        this.RegisterNetMsg<NetProtocal.s2c_buy_energy>(NetProtocal.serviceNo.s2c_buy_energy, s2c_buy_energy);
    }

    public void c2s_get_buy_energy_count()
    {
        NetProtocal.c2s_get_buy_energy_count mag = new NetProtocal.c2s_get_buy_energy_count();
        NSocket.GetInstance().SendData<NetProtocal.c2s_get_buy_energy_count>(NetProtocal.serviceNo.c2s_get_buy_energy_count, mag, true);
    }

    public void s2c_get_buy_energy_count(NetProtocal.s2c_get_buy_energy_count s2c)
    {
        mCurBuyCount = s2c.buy_count;
        GlobalFunction.SendNotification(ENotificationIDs.ui_energy_refresh);
    }

    public void c2s_buy_energy()
    {
        NetProtocal.c2s_buy_energy msg = new NetProtocal.c2s_buy_energy();
        NSocket.GetInstance().SendData<NetProtocal.c2s_buy_energy>(NetProtocal.serviceNo.c2s_buy_energy, msg, false);
    }

    public void s2c_buy_energy(NetProtocal.s2c_buy_energy s2c)
    {
        if(s2c.code == NetProtocal.e_code.ok)
        {
            // Incremented before the lookup, so the tip shows the entry for the purchase just
            // made. A count of 2 becomes 3, and GetBuyEnergy(3) fills the message.
            mCurBuyCount++;
            GlobalFunction.ShowTipsWords(String.Format(Singleton<CommonMsgConfig>.instance.GetString(1096),GetBuyEnergy(mCurBuyCount)));
        }
        else
        {
            ErrorMsg.ShowErrMsg(s2c.code);
        }
    }

    public bool IsCanOpenEnergyUI()
    {
        // True while the count is below the configured limit; with a limit of 5, counts 0 to 4
        // allow opening.
        return mCurBuyCount < GetBuyCountUpLimit();
    }

    public int GetBuyCountUpLimit()
    {
        return Singleton<EnergyBuyConfig>.instance.GetBuyCountUpLimit(); 
    }

    public int GetBuyEnergy(int count)
    {
        TDStruct.EnergyBuy energyBuy = Singleton<EnergyBuyConfig>.instance.GetEnergyBuyData(count);
        if (energyBuy != null)
        {
            return energyBuy.Energy;
        }
        return 0;
    }

    public int GetBuyCost(int count)
    {
        TDStruct.EnergyBuy energyBuy = Singleton<EnergyBuyConfig>.instance.GetEnergyBuyData(count);
        if (energyBuy != null)
        {
            return energyBuy.Cost;
        }
        return 0;
    }

    public int GetMaxEnergy()
    {
        TDStruct.EnergyBase energyBase = Singleton<EnergyBaseConfig>.instance.GetEnergyBaseData();
        if(energyBase != null)
        {
            return energyBase.Max_energy;
        }
        return 0;
    }

    public override void Clear()
    {
        // Back to 0 until the next s2c_get_buy_energy_count reply sets it.
        mCurBuyCount = 0;
    }
}
