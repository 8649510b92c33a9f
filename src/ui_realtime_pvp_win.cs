/*
 * Fills the victory panel with the points gained from a battle, one row per point source plus a
 * total. OnRefreshPanel picks the offline arena path or the realtime path from the current battle
 * type. Each path clears the grid, sets iconUrl and adds rows cloned from b_t_point_item, and only
 * after that is iconUrl applied to the total icon. Clicking either background closes the panel and
 * sends the battle-end notification.
 */
using UnityEngine;
using UnityEngine.UI;
using NetProtocal;
	
	
class ui_realtime_pvp_win : BaseUIPanel
{
	public class point_item : MonoBehaviour
	{
		public TMPro.TextMeshProUGUI b_item_title;
		public TMPro.TextMeshProUGUI b_item_value;
		public Image b_item_icon;
		/// <summary>
		/// Writes the title, the value as text and the icon sprite into one cloned row.
		/// </summary>
		public void Init(string title , int value , string iconUrl)
		{
			b_item_title.text = title;
			b_item_value.text = value.ToString();
			GlobalFunction.ChangeSprite(b_item_icon, iconUrl, null);
		}
	}
	UnityEngine.UI.Image b_bg;
	UnityEngine.UI.Image b_bg1;
	point_item b_t_point_item;
	UnityEngine.UI.GridLayoutGroup b_point_grid;
	Transform b_point_total_item;
	TMPro.TextMeshProUGUI b_point_total_title;
	TMPro.TextMeshProUGUI b_point_total_value;
	Image b_total_icon;
	readonly string icon_qunxiandabi = "icon_qunxiandabi";
	readonly string icon_jifen_jingjichang = "icon_jifen_jingjichang";
	/// <summary>
	/// Set by InitOfflinePvP or InitOnlinePvP before OnRefreshPanel reads it, so those calls must
	/// stay ahead of the total icon update.
	/// </summary>
	string iconUrl = string.Empty;
    public override void SetPanlAttribite()
    {
        PanelName = this.GetType().ToString();
	}

	public override void RegNotifacationAndHandler()
	{
		RegNotifacationAndHandler(ENotificationIDs.GO_TO_MAIN_MENU, OnGotoMainMenu);
	}

	void OnGotoMainMenu( INotification noti)
	{
		GlobalFunction.ClosePanel(PanelName);
	}
	
    public override void AddComponentEvents()
    {
        Utility.SetButtonEvent(b_bg.gameObject, OnBtnClose);
		Utility.SetButtonEvent(b_bg1.gameObject, OnBtnClose);
	}
	
	public override void OnRefreshPanel(object obj)
	{
		BattleInfo battle_info = Battle.BattleManager.instance.BattleInfo;
		if (battle_info.battleType == BattleType.PVP_Offline)
		{
			InitOfflinePvP();
		}
		else
		{
			InitOnlinePvP();	
		}		
		GlobalFunction.ChangeSprite(b_total_icon, iconUrl, null);
	}


	public void InitOfflinePvP()
	{

		BattleInfo battle_info = Battle.BattleManager.instance.BattleInfo;
		Utility.RemoveAllChild(b_point_grid);
		iconUrl = icon_jifen_jingjichang;
		// The offline path shows a single row, and its total is the configured arena win score.
		TDStruct.Arena arena_config = Singleton<ArenaConfig>.instance.GetInfo();

		point_item item = GameObject.Instantiate(b_t_point_item);
		item.Init(Singleton<CommonMsgConfig>.instance.GetString(1272), arena_config.Win_add_score, iconUrl);
		item.transform.SetParent(b_point_grid.transform, false);
		b_point_total_value.text = arena_config.Win_add_score.ToString();

	}
	void InitOnlinePvP()
	{
		s2c_realtime_pvp_result info = Proxy<RealtimePvpProxy>.Instance.mPvpResult;
		Utility.RemoveAllChild(b_point_grid);
		iconUrl = icon_qunxiandabi;

		// Rows appear only for positive parts, but the total adds all three: base 10, seq 0 and
		// win streak 5 give two rows and a total of 15.
		if (info.base_score > 0)
		{
			point_item item = GameObject.Instantiate(b_t_point_item);
			item.Init(Singleton<CommonMsgConfig>.instance.GetString(1273), info.base_score, iconUrl);
			item.transform.SetParent(b_point_grid.transform, false);
		}
		if (info.seq_score > 0)
		{
			point_item item = GameObject.Instantiate(b_t_point_item);
			item.Init(Singleton<CommonMsgConfig>.instance.GetString(1274), info.seq_score, iconUrl);
			item.transform.SetParent(b_point_grid.transform, false);
		}
		if (info.win_seq_score > 0)
		{
			point_item item = GameObject.Instantiate(b_t_point_item);
			item.Init(Singleton<CommonMsgConfig>.instance.GetString(1275), info.win_seq_score, iconUrl);
			item.transform.SetParent(b_point_grid.transform, false);
		}
		
		b_point_total_value.text = (info.base_score + info.seq_score + info.win_seq_score).ToString();
	
	}
	
	public void OnBtnClose()
	{
		// Closes by the literal name, which matches PanelName because PanelName is set from the
		// type name.
		GlobalFunction.ClosePanel("ui_realtime_pvp_win");
		
		GlobalFunction.SendNotification(ENotificationIDs.ui_battle_end, null);
	}
}
