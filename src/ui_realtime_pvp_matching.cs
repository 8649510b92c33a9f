/*
 * Shows the realtime PvP matching screen: two player cards with name, score and win streak, plus a
 * progress percentage for each side. When the panel opens it receives a CMatchData and asks
 * RealtimePvpProxy for base info on the right-hand player. It then fills the cards from the
 * proxy's mPvpMatchInfo, which may still be null at that point. Later notifications can replace
 * the match data and redraw everything, update one side's percentage alone, or show the reconnect
 * text.
 */
using UnityEngine;
using UnityEngine.UI;
using NetProtocal;
using DG.Tweening;

class ui_realtime_pvp_matching : BaseUIPanel
{	
	UnityEngine.UI.Button b_bg;
	Image b_bg1;

	YYRawImage b_left_head_icon;
	UnityEngine.UI.Text b_left_name; 
	TMPro.TextMeshProUGUI b_left_point; 
	TMPro.TextMeshProUGUI b_left_cur_victory; 
	
	YYRawImage b_right_head_icon;
	UnityEngine.UI.Text b_right_name;
	TMPro.TextMeshProUGUI b_right_point;
	TMPro.TextMeshProUGUI b_right_cur_victory;
	TMPro.TextMeshProUGUI b_left_bar_text;
	TMPro.TextMeshProUGUI b_right_bar_text;
	TMPro.TextMeshProUGUI b_duanxianchonglian;

	/// <summary>
	/// Match state passed as the panel body on open and as the body of the refresh notification.
	/// This panel reads only the two progress values and the right player ID from it.
	/// </summary>
	public class CMatchData
	{
		public int wait_max_time;

		public long _left_playerID;
		public string _left_name;
		public bool _left_disconect;
		public int _left_remain_time;
		public float _left_progress_value;

		public long _right_playerID;
		public string _right_name;
		public bool _right_disconect;
		public int _right_remain_time;
		public float _right_progress_value;
	}

	CMatchData m_match_data;
	int m_start_wait_time;
    public override void SetPanlAttribite()
    {
        PanelName = this.GetType().ToString();
		IsLoading = true;
	}

    public override void RegNotifacationAndHandler()
    {
		RegNotifacationAndHandler(ENotificationIDs.ui_realtime_pvp_match_refresh, OnMatchRefresh);
		RegNotifacationAndHandler(ENotificationIDs.ui_realtime_pvp_match_left_bar, OnMatchLeftBar);
		RegNotifacationAndHandler(ENotificationIDs.ui_realtime_pvp_match_right_bar, OnMatchRightBar);
		RegNotifacationAndHandler(ENotificationIDs.ui_realitme_pvp_match_reconnect, OnMathReconnect);
	}

    public override void AddComponentEvents()
    {
		Utility.AddButtonEvent(b_bg, OnClickClose);
	}

	public override void OnRefreshPanel(object obj)
	{
		m_match_data = obj as CMatchData;

		// The base-info request goes out before drawing, so this first draw uses whatever
		// mPvpMatchInfo already holds.
		Proxy<RealtimePvpProxy>.Instance.c2s_realtime_pvp_get_base_info(m_match_data._right_playerID);

		SetPanelData();

		// Adds 20 to the canvas sorting order on every refresh, so two OnRefreshPanel calls lift
		// the panel by 40 in total.
		GetComponent<Canvas>().sortingOrder += 20;
	}

	public override void  OnDestroy()
	{
		base.OnDestroy();
	}

	void OnMathReconnect(INotification notification)
	{
		b_duanxianchonglian.gameObject.SetActive(true);
	}

	void OnMatchRefresh(INotification notification)
	{
		// Replaces the stored match data and redraws both cards and both percentages.
		m_match_data = notification.Body as CMatchData;

		SetPanelData();
	}

	void OnMatchLeftBar(INotification noti)
	{
		// The body must be a boxed float, because unboxing any other type throws
		// InvalidCastException.
		float progress = (float)noti.Body;

		UpdateProgress(b_left_bar_text, progress);
	}
				
	void OnMatchRightBar(INotification noti)
	{
		float progress = (float)noti.Body;

		UpdateProgress(b_right_bar_text, progress);
	}

	/// <summary>
	/// Caps the value at 100 but leaves lower and negative values unchanged, then appends a percent
	/// sign; for example, 130.5 shows as 100% and 42.5 shows as 42.5%.
	/// </summary>
	public void UpdateProgress(TMPro.TextMeshProUGUI text, float progress)
	{
		if (progress >= 100)
		{
			progress = 100;
		}

		text.text = progress.ToString() + "%";
	}


	void SetPanelData()
	{
		if (m_match_data != null)
		{			
			UpdateProgress(b_left_bar_text, m_match_data._left_progress_value);
			UpdateProgress(b_right_bar_text, m_match_data._right_progress_value);
		}

		// Score and win-streak texts are a config string followed by the number. info1 fills the
		// left card and info2 the right, and a null side keeps its previous text.
		if (Proxy<RealtimePvpProxy>.Instance.mPvpMatchInfo != null) {
			if (Proxy<RealtimePvpProxy>.Instance.mPvpMatchInfo.info1 != null) {
				
				b_left_name.text = Proxy<RealtimePvpProxy>.Instance.mPvpMatchInfo.info1.name;
				
				b_left_point.text = Singleton<CommonMsgConfig>.instance.GetString(1268) + Proxy<RealtimePvpProxy>.Instance.mPvpMatchInfo.info1.score.ToString();

				b_left_cur_victory.text = Singleton<CommonMsgConfig>.instance.GetString(1269) + Proxy<RealtimePvpProxy>.Instance.mPvpMatchInfo.info1.win_seq.ToString();
				
			}

			if (Proxy<RealtimePvpProxy>.Instance.mPvpMatchInfo.info2 != null) {
				
				b_right_name.text = Proxy<RealtimePvpProxy>.Instance.mPvpMatchInfo.info2.name;
				
				b_right_point.text = Singleton<CommonMsgConfig>.instance.GetString(1270) + Proxy<RealtimePvpProxy>.Instance.mPvpMatchInfo.info2.score.ToString();
				
				b_right_cur_victory.text = Singleton<CommonMsgConfig>.instance.GetString(1271) + Proxy<RealtimePvpProxy>.Instance.mPvpMatchInfo.info2.win_seq.ToString();
			}

		}

	}

	void OnClickClose()
	{

	}
}
