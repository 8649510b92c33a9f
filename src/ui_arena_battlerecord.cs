/*
 * Shows the player's arena battle log as a list of entries. OpenPanel opens the panel and at once
 * asks the server for the log through ArenaProxy. When the ui_arena_record notification arrives,
 * OnRefreshPanel rebuilds the grid from ArenaProxy.RecordList, and an ALL_INFO_UPDATE sends the
 * request again. Each entry is a clone of the b_t_recordItem template that recordItem.Init fills
 * with an outcome icon, a message and a replay button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using NetProtocal;
// 竞技场战斗记录
class ui_arena_battlerecord : BaseUIPanel
{
	//界面引用
	GridLayoutGroup b_record_grid;
	Button b_close_btn; // 关闭
	recordItem b_t_recordItem;
	#region 外部接口
	// 外部打开函数调用
	// openedHandle 新界面打开完成事件
	public static void OpenPanel(System.Action<GameObject, object> openedHandle = null,object body = null)
	{
		var tempUI = "ui_arena_battlerecord";
		GlobalFunction.OpenPanel(tempUI, new OpenPanelMsg {
			Depth = 0,
			IsFullScreen = false,
			ABName = tempUI,
			PanelName = tempUI,
			OpenedHandle = openedHandle,
            Body = body,
            IsHaveRayCastBg = true,
		});

        // The list stays empty until the server reply raises the ui_arena_record notification.
        Proxy<ArenaProxy>.Instance.c2s_get_arena_log();
	}

	#endregion

	#region 覆盖函数

	//设置类名等
	public override void SetPanlAttribite()
	{
		PanelName = this.GetType().ToString(); //面板类名
		// 以下两项不要同时赋值，以免开新界面造成异常
		IsInStackAndFullScreen = false; //是否进栈且全屏
		IsInStack = true; //是否进栈
	}

	//添加组件事件 类似于在UI编辑中添加事件(如果是ugui中的控件，请尽量用这个函数，虽然这个函数中的内容在编辑器中也能添加)
	//书写规范：组件名_组件类型 如 m_btn_close
	public override void AddComponentEvents()
	{
		Utility.SetButtonEvent(b_close_btn, OnClickCloseBtn);
	}

	//添加事件处理函数
	public override void RegNotifacationAndHandler()
	{
        RegNotifacationAndHandler(ENotificationIDs.ui_arena_record, OnRefreshPanel);
		RegNotifacationAndHandler(ENotificationIDs.ALL_INFO_UPDATE, OnReconnect);
	}

    public void OnReconnect(INotification notification)
    {
        // Re-requesting the log makes the same notification rebuild the grid from the newer reply.
        Proxy<ArenaProxy>.Instance.c2s_get_arena_log();
    }

    // 受到消息刷新面板
    public override void OnRefreshPanel(object obj)
    {
		// Old entries are cleared first, or each refresh would append a second copy of the list;
		// an empty RecordList leaves the grid empty.
		Utility.RemoveAllChild(b_record_grid);
		List<p_arena_log> list = Proxy<ArenaProxy>.Instance.RecordList;
		for(int i = 0; i < list.Count; i++){
			recordItem item = Instantiate(b_t_recordItem);
			item.Init(list[i]);
			// Passing false keeps the clone's local values so the GridLayoutGroup positions it.
			item.transform.SetParent(b_record_grid.transform,false);
		}
    }

    //游戏恢复后如果ui被激活 执行
    public override void OnRestoreUI()
    {
        Proxy<LoginProxy>.Instance.NeedNetwork = true;
    }

    // 释放资源 需要在此手动释放资源
	public override void OnDestroy()
	{
        base.OnDestroy();
		//红点
		Proxy<RedPointProxy>.Instance.SubRedPoint(RedPointEnum.e_rank,0);
	}

	#endregion

	#region 事件处理函数
	void OnClickCloseBtn()
	{
		Singleton<ViewControl>.instance.DoBack();
	}

	#endregion

	#region 子类
	public class recordItem : MonoBehaviour
	{
		public   Image 	b_result_icon;
		public 	Button 	b_share_btn;
		public	Button	b_video_btn;
		public 	Text 	b_log_txt;
		public p_arena_log info;
		public void Init(p_arena_log info)
		{
			this.info = info;
			//胜利或者失败
			var res = (info.att_type == 1 ? info.result == 1 : info.result != 1);
			// For att_type 1, result 1 is a win; for any other att_type the test is inverted, so
			// att_type 2 with result 1 shows the loss icon.
			var iconName = (res ? "ui_jingjichang_jiemian_sheng" : "ui_jingjichang_jiemian_bai");
			GlobalFunction.ChangeSprite(b_result_icon, iconName);
			SetLogText();
			Utility.SetButtonEvent(b_video_btn,OnClickVideoBtn);
			Utility.SetButtonEvent(b_share_btn,OnClickShareBtn);
		}
		void SetLogText(){
			string text;
			// Message ids 1004 to 1006 serve att_type 1 and 1007 to 1009 the rest; result 1 with
			// rank above 0 also formats the rank, result 1 with rank 0 or less only the nickname,
			// and any other result takes the last id.
			if(info.att_type == 1){
				//挑战
				if(info.result == 1){
					if(info.rank > 0){
						text = string.Format(
							Singleton<CommonMsgConfig>.instance.GetString(1004)
							,info.obj_nickname
							,info.rank
						);
					} else {
						text = string.Format(
							Singleton<CommonMsgConfig>.instance.GetString(1005)
							,info.obj_nickname
						);
					}
				} else {
					text = string.Format(
						Singleton<CommonMsgConfig>.instance.GetString(1006)
						,info.obj_nickname
					);
				}
			} else {
				//防御
				if(info.result == 1){
					if(info.rank > 0){
						text = string.Format(
							Singleton<CommonMsgConfig>.instance.GetString(1007)
							,info.obj_nickname
							,info.rank
						);
					} else {
						text = string.Format(
							Singleton<CommonMsgConfig>.instance.GetString(1008)
							,info.obj_nickname
						);
					}
				} else {
					text = string.Format(
						Singleton<CommonMsgConfig>.instance.GetString(1009)
						,info.obj_nickname
					);
				}
			}
			b_log_txt.text = text;
		}
		void OnClickVideoBtn(){
			Proxy<PVPProxy>.Instance.c2s_pvp_record(info.video_id);
			// These three panels are registered with RegisterNoCloseUI after the replay request
			// for info.video_id is sent.
			Singleton<ViewControl>.instance.RegisterNoCloseUI("ui_pvpactive_main");
			Singleton<ViewControl>.instance.RegisterNoCloseUI("ui_arena_main");
			Singleton<ViewControl>.instance.RegisterNoCloseUI("ui_arena_battlerecord");
		}
		void OnClickShareBtn(){
		}
	}
	#endregion

}
