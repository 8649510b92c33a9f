/*
 * A singleton that wires two notifications to opening and closing the ui_pvp_entry_choose panel
 * and forwards join and leave requests to PVPGlobalProxy. It turns the server's join and leave
 * result codes into UI notifications or an error box. Init must run first, because it registers
 * the notification observers.
 */
using HutongGames.PlayMaker;

using System.Collections.Generic;


public class PVPGlobalManager : Singleton<PVPGlobalManager>
{

	public PVPGlobalManager() {}

	public void Init()
	{
		this.InitNotifications();
	}
	
	private void InitNotifications()
	{
		NotificationCenter.instance.AddObserver(this, ENotificationIDs.ui_pvp_global_open, this.OnUIPVPGlobalOpen, null);
		NotificationCenter.instance.AddObserver(this, ENotificationIDs.ui_pvp_global_clos, this.OnUIPVPGlobalClos, null);
	}
	
	private void OnUIPVPGlobalOpen(INotification noti)
	{
		GlobalFunction.OpenPanel("ui_pvp_entry_choose");
	}	
	
	private void OnUIPVPGlobalClos(INotification noti)
	{
		GlobalFunction.ClosePanel("ui_pvp_entry_choose");
	}

	
	public void TriggerPVPJoin(long majorId, List<long> partnerList)
	{
		Proxy<PVPGlobalProxy>.Instance.c2s_pvp_global_join(majorId, partnerList);
	}

	public void TriggerPVPLeave()
	{
		Proxy<PVPGlobalProxy>.Instance.c2s_pvp_global_leav();
	}

	// ====================================
	// 进队结果
	// ====================================
	public void OnPVPJoinResult(int result, int srv_pvp_id)
	{
		// A result of 1 moves the UI to matching, and 3 changes nothing. Any other code, such as
		// 2, returns the UI to idle and shows message 1144 followed by the code.
		if (result == 1)
		{
			GlobalFunction.SendNotification(ENotificationIDs.ui_pvp_global_matching, null);
		}
		else if (result == 3) //重复进入匹配队列
		{

		}

		else
		{
			GlobalFunction.SendNotification(ENotificationIDs.ui_pvp_glboal_idle, null);
			GlobalFunction.ShowBox1( Singleton<CommonMsgConfig>.instance.GetString(1144) + result,2, true, null, null, "确认", "取消"); //匹配失败,返回值为:
		}
	}

	public void OnPVPLeaveResult(int result)
	{
		// A result of 1 returns the UI to idle; any other code shows message 1145 followed by the
		// code.
		if (result == 1)
		{
			GlobalFunction.SendNotification(ENotificationIDs.ui_pvp_glboal_idle, null);
		}
		else
		{
			GlobalFunction.ShowBox1( Singleton<CommonMsgConfig>.instance.GetString(1145) + result,2, true, null, null, "确认", "取消"); //离队失败,返回值为:
		}
	}
	
	public void OnPvPStart(BattleInfo battleInfo)
	{
		
	}

}
