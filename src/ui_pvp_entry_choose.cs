/*
 * Panel for choosing up to four partners before joining global PVP matchmaking. The partner list
 * is sorted and shown through a recycling scroll view. A short tap on a partner adds it to
 * m_choose_list and a tap on a filled top slot removes it; each change rebuilds the pooled top
 * slots through SetPanelData. Holding a partner for half a second opens its info panel instead of
 * selecting it. The match button sends a join or leave request and hides itself; the server's
 * matching and idle notifications drive StartMatch and StopMatch, which re-show it, while a
 * one-second loop timer counts seconds during matching.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using PoolManager;
using System.Collections.Generic;
class ui_pvp_entry_choose : BaseUIPanel
{
	/// <summary>
	/// Component on each top slot; m_id is the chosen partner's id, or 0 for an empty slot, which
	/// taps ignore.
	/// </summary>
	public class role_item : MonoBehaviour
	{
		public YYRawImage b_icon;
		public YYRawImage b_seal;
		public YYRawImage b_name;
		public Button b_item;
		public long m_id;
	}
	private YYRawImage b_bg1;
	private YYRawImage b_bg2;
	private Button b_back;
	private GridLayoutGroup b_bus_Grid;
	private YYUIWarpContent b_ScrollView;
	private GridLayoutGroup b_partner_Grid;
	private Button b_role_click;
	private YYRawImage b_role_icon;
	private Button b_change_role;
	private Button b_matching;
	private TMPro.TextMeshProUGUI b_match_desc;
	private TMPro.TextMeshProUGUI b_match_time;
	private role_item b_t_role_item;
	private partner_item b_t_partner_item;
	/// <summary>
	/// Changed only through StartMatch and StopMatch; while true, selection changes, role change
	/// and the long-press panel are blocked.
	/// </summary>
	private bool m_is_matching = false;
	private int m_matching_time = 0;
	/// <summary>
	/// Component on each scroll-view entry; b_chuzhan is shown when the entry's partner is in
	/// m_choose_list.
	/// </summary>
	public class partner_item : MonoBehaviour
	{
		public UnityEngine.UI.Image b_quality;
		public YYRawImage b_icon;
		public Image b_chuzhan;
		public Button b_item;
		public long m_id;
	}
	public override void SetPanlAttribite()
	{
		PanelName = this.GetType().ToString();
		IsInStack = true;
	}
	/// <summary>
	/// Chosen partner ids in slot order; m_can_get_bus caps both the list's length and the number
	/// of top slots spawned.
	/// </summary>
	List<long> m_choose_list = new List<long>();
	int m_can_get_bus = 4;
	public override void AddComponentEvents()
	{
		Utility.AddButtonEvent(b_back,OnClickBack);
		Utility.AddButtonEvent(b_matching,OnClickMatching);
		Utility.AddButtonEvent(b_role_click,OnClickChangeRole);
		Utility.AddButtonEvent(b_change_role,OnClickChangeRole);
	}
	/// <summary>
	/// The pool must exist before SetPanelData, which spawns the top slots from the pool group.
	/// </summary>
	public override void OnRefreshPanel(object obj)
	{
		PoolCreate();
		LoadBg();
		TimerPanel();
		SetPanelData();
	}

	private int m_timer_id = 0;
	/// <summary>
	/// Stops the long-press timer and the match loop timer before the pool group is destroyed.
	/// </summary>
	public override void OnDestroy()
	{
		CloseTimer();
        StopTimer();
        base.OnDestroy();
		PoolDelete();
	}
	PoolGroup m_bus1_pool_group;
	PrefabPool m_bus1_pool;
	void PoolCreate()
	{
		m_bus1_pool_group = PoolManager.PoolManager.groups.Create("pvp_choose_item");
    	m_bus1_pool = new PrefabPool();
		m_bus1_pool.logMessages = false;
		m_bus1_pool.prefab = b_t_role_item.transform;
		m_bus1_pool_group.CreatePool(m_bus1_pool);
	}
	void PoolDelete()
	{
		if(m_bus1_pool_group!=null)
			m_bus1_pool_group.Destroy();
	}
	void LoadBg()
	{
		GlobalFunction.ChangeRawImage(b_bg1,"bg/ui_background_1.png", (RawImage a) => { if (a != null) a.gameObject.SetActive(true); }, false, false);
		GlobalFunction.ChangeRawImage(b_bg2, "bg/ui_js_diban_02.png", (RawImage a) => { if (a != null) a.gameObject.SetActive(true); }, false, false);
	}
	/// <summary>
	/// Despawns every slot and respawns m_can_get_bus of them, so the top row is rebuilt from
	/// m_choose_list each time.
	/// </summary>
	void SetPanelData()
	{
		m_bus1_pool_group.DespawnAll();
		for (int i = 0; i < m_can_get_bus; ++i)
		{

			role_item bus_item = m_bus1_pool_group.Spawn(b_t_role_item.transform,b_bus_Grid.transform).GetComponent<role_item>();
			bus_item.transform.SetParent(b_bus_Grid.transform, false);
			SetGridItem(bus_item,i);
		}

		var partnerList = Proxy<PlayerProxy>.Instance.PlayerInfo.partnerList;
		// The parameters are named in reverse, so each subtraction is second minus first, giving
		// descending order. A level 20 partner sorts ahead of a level 10 one, and ties fall to
		// star, then quality, then id. List.Sort reorders the player's own list in place.
		partnerList.Sort((Assets.Game.Proxy.Player.PartnerInfo b, Assets.Game.Proxy.Player.PartnerInfo a) => {
			if (a.Level == b.Level)
			{
				if (a.star == b.star)
				{
					if(a.cfg.Quality == b.cfg.Quality)
					{
						long off = a.id - b.id;
						return (int)off;
					}
					return a.cfg.Quality - b.cfg.Quality;
				}
				return a.star - b.star;
			}
			return a.Level - b.Level;
		});


		YYUIWarpContent cop = b_ScrollView.GetComponent<YYUIWarpContent>();
		// When the warp content needs a rebuild for this count, old children are removed and the
		// callback fills each entry from the sorted list by index; otherwise the existing entries
		// are only refreshed.
		if(cop.isNeedInit(partnerList.Count))
		{
			Utility.RemoveAllChild(b_partner_Grid);
			cop.Init(partnerList.Count,(GameObject obj,int index) => {
				partner_item item = obj.GetComponent<partner_item>();
				int cur_id = index;

				GlobalFunction.ChangeSprite(item.b_quality, GlobalFunction.GetHeadQualityBg(partnerList[cur_id].cfg.Quality), null, false, false, null);
				TDStruct.PartnerSkin sk = Singleton<PartnerSkinConfig>.instance.Get(partnerList[cur_id]._curSkin);
				GlobalFunction.ChangeRawImage(item.b_icon,string.Format("headicon/{0}.png", sk.Icon), (RawImage a) => { a.gameObject.SetActive(true); }, false, false);
				item.b_chuzhan.gameObject.SetActive(GetInChooseList(partnerList[cur_id].id));
				item.m_id = partnerList[index].id;
				// Taps and holds both go through OnPressBottomItem; no separate click handler is
				// bound to partner entries.
				GlobalFunction.AddLongPress(item.b_item.gameObject, OnPressBottomItem);
				
			},null,true);
		}else
		{
			cop.ForceReflush();
			cop.RefreshShowItems();
		}
		SetChallengeButtonState();
		SetMatch();
		GlobalFunction.ChangeRawImage(b_role_icon,string.Format("lihui/{0}.png",Proxy<PlayerProxy>.Instance.PlayerInfo.CurActorInfo.SkinCfg.Imagehalf),false,false);
	}

	/// <summary>
	/// Slot i shows the partner at m_choose_list[i] with portrait and name. When fewer partners are
	/// chosen it shows a placeholder, and an index beyond capacity shows the seal image.
	/// </summary>
	void SetGridItem(role_item p_item,int p_index)
	{
		p_item.m_id = 0;
		p_item.b_seal.gameObject.SetActive(false);
		p_item.b_name.gameObject.SetActive(false);
		if (p_index <= m_can_get_bus - 1)
		{
			if(m_choose_list.Count > p_index)
			{
				var partner = Proxy<PlayerProxy>.Instance.GetPartnerInfo(m_choose_list[p_index]);
				if(partner==null)
				{
					Debug.LogError("partner id error ...");
					return;
				}
				p_item.m_id = partner.id;
    			TDStruct.PartnerSkin sk = Singleton<PartnerSkinConfig>.instance.Get(partner._curSkin);
				GlobalFunction.ChangeRawImage(p_item.b_icon, string.Format("lihui/{0}.png", sk.Imagehalf), (RawImage a) => { a.gameObject.SetActive(true); }, false, false);
				GlobalFunction.ChangeRawImage(p_item.b_name,string.Format("rolename/{0}.png",partner.cfg.Name_icon),false,true);
				p_item.b_name.gameObject.SetActive(true);
			}else
			{
				GlobalFunction.ChangeRawImage(p_item.b_icon, string.Format("lihui/{0}.png", "ui_image_change5"), (RawImage a) => { a.gameObject.SetActive(true); }, false, false);
			}
		}else
		{
			GlobalFunction.ChangeRawImage(p_item.b_seal, string.Format("lihui/{0}.png", "ui_shilianmijing_jiemian_fengyin"), (RawImage a) => { a.gameObject.SetActive(true); }, false, false);
		}
		Utility.SetButtonEvent(p_item.b_item,OnClickTopItem);
	}
	/// <summary>
	/// The match button is greyed out while no partner is chosen.
	/// </summary>
	void SetChallengeButtonState()
	{
		if(m_choose_list.Count == 0)
			GlobalFunction.SetImgToGray(b_matching.image);
		else
			GlobalFunction.SetImgGrayToNormal(b_matching.image);
	}
	bool GetInChooseList(long p_id)
	{
		for(int i =0;i<m_choose_list.Count;i++)
		{
			if (m_choose_list[i] == p_id)
				return true;
		}
		return false;
	}
	void SetMatch()
	{
		b_match_time.gameObject.SetActive(m_is_matching);
		if (m_is_matching)
		{
			b_match_desc.text = Singleton<CommonMsgConfig>.instance.GetString(138);
			b_match_time.text = GlobalFunction.GetSecondString(m_matching_time);
		}
		else
			b_match_desc.text = Singleton<CommonMsgConfig>.instance.GetString(139);
	}
	void TimerPanel()
    {
        // Ticks every second for the panel's life but counts only while matching; OnClickMatching
        // resets the count to 0 when a new match starts.
        m_timer_id = Singleton<TimerManager>.instance.AddLoopTimerAction(1f, (object a) =>
        {
            if (m_is_matching == false)
                return;
            m_matching_time++;
            b_match_time.text = GlobalFunction.GetSecondString(m_matching_time);

        }, null, -1, false);
    }
	void StopTimer()
    {
        if (m_timer_id >= 0)
        {
            Singleton<TimerManager>.instance.RemoveTimer(m_timer_id);
        }
    }

	void OnClickBack()
	{
		Singleton<ViewControl>.instance.DoBack();
	}
	/// <summary>
	/// The button is hidden until a matching or idle notification re-shows it, so it cannot be
	/// pressed again while a request is pending.
	/// </summary>
	void OnClickMatching()
	{
		Debug.Log(Singleton<CommonMsgConfig>.instance.GetString(1252));
		if(m_is_matching)
		{
			SendCancelMatch();
		}else
		{
			m_matching_time = 0;
			SendMatchInfoToServer();
		}
		b_matching.gameObject.SetActive(false);
	}
	/// <summary>
	/// Offers every actor and preselects the first; the callback only stores the new actor id, and
	/// b_role_icon is redrawn on the next SetPanelData.
	/// </summary>
	void OnClickChangeRole()
	{
		if (m_is_matching)
			return;
		ui_role_change.CRoleList rlist = new ui_role_change.CRoleList();
		rlist._ids = new List<int>();
		var act_li = Proxy<PlayerProxy>.Instance.PlayerInfo.actorList;
		if (act_li.Count > 0)
		{
			rlist._choose_id = act_li[0].id;
		}

		for(int i =0;i<act_li.Count;i++)
		{
			rlist._ids.Add(act_li[i].id);
		}
		rlist._call_back = (int cfgId) => {
			Debug.Log("Major Selected:" + cfgId);
			Proxy<PlayerProxy>.Instance.PlayerInfo.CurActorId = cfgId;
		};
		GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL,new OpenPanelMsg("ui_role_change",true,null,rlist));
	}
	//回调方法
	void OnClickTopItem(Button p_bt)
	{
		if (p_bt == null)
			return;
		// The slot component sits on the button's parent. Removing an id shifts later chosen
		// partners up one slot when the row is rebuilt.
		role_item _choose_item = p_bt.transform.parent.GetComponent<role_item>();
		if (_choose_item == null)
			return;
		if (_choose_item.m_id == 0)
			return;
		if (m_is_matching)
			return;
		Debug.Log(Singleton<CommonMsgConfig>.instance.GetString(1253) + _choose_item.m_id);
		if(m_choose_list.Contains(_choose_item.m_id))
		{
			m_choose_list.Remove(_choose_item.m_id);
			SetPanelData();
		}
	}
	void OnClickBottomItem(Button p_bt)
	{
		if (p_bt == null)
			return;
		partner_item _choose_item = p_bt.transform.parent.GetComponent<partner_item>();
		if (_choose_item == null)
			return;
		if (_choose_item.m_id == 0)
			return;
		if (m_is_matching)
			return;
		var partner = Proxy<PlayerProxy>.Instance.GetPartnerInfo(_choose_item.m_id);
		if(partner==null)
			return;
		Debug.Log(Singleton<CommonMsgConfig>.instance.GetString(1254) + _choose_item.m_id);
		// Tapping an already chosen partner does nothing here; it is removed from the top row
		// instead. At capacity, tip message 141 is shown and nothing is added.
		if(!m_choose_list.Contains(_choose_item.m_id))
		{
			if(m_choose_list.Count>=m_can_get_bus)
			{
				GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(141));
				return;
			}
			m_choose_list.Add(_choose_item.m_id);
			SetPanelData();
		}
	}
	bool m_press_long = false;
	int m_press_timer = 0;
	/// <summary>
	/// Press starts a 0.5 s one-shot timer; if it fires first, m_press_long is set and the partner
	/// info panel opens, so the release does not select. An earlier release counts as a tap and
	/// calls OnClickBottomItem. Either way the release resets the flag and the timer.
	/// </summary>
	void OnPressBottomItem(GameObject obj,bool isDown)
	{
		if (isDown)
		{
			CloseTimer();
			m_press_timer = Singleton<TimerManager>.instance.AddTimerAction(0.5f, (object id) => {
				m_press_long = true;
				if (m_is_matching)
					return;
				ui_role.OpenPanel((GameObject a, object b) =>
				{
					partner_item _choose_item = obj.transform.parent.GetComponent<partner_item>();
					if (_choose_item == null)
						return;
					if (_choose_item.m_id == 0)
						return;
					GlobalFunction.SendNotification(ENotificationIDs.role_partner_info, _choose_item.m_id);

				}, RolePanelType.E_Partner);
			},null,false);
		}else
		{
			if(!m_press_long)
			{
				var btn = obj.GetComponent<Button>();
				OnClickBottomItem(btn);
			}
			m_press_long = false;
			CloseTimer();
		}
	}
	/// <summary>
	/// A press timer id of 0 means no timer is pending.
	/// </summary>
	void CloseTimer()
	{
		if(m_press_timer>0)
		{
			Singleton<TimerManager>.instance.RemoveTimer(m_press_timer);
			m_press_timer = 0;
		}
	}
	/// <summary>
	/// Sends the current actor and the chosen partner ids; the matching state changes only when the
	/// server notifies.
	/// </summary>
	void SendMatchInfoToServer()
	{
		int actor_id = Proxy<PlayerProxy>.Instance.PlayerInfo.CurActorId;
		List<long> partner_ids = m_choose_list;
		Proxy<PVPGlobalProxy>.Instance.c2s_pvp_global_join(actor_id, partner_ids);
	}
	void SendCancelMatch()
	{
		Proxy<PVPGlobalProxy>.Instance.c2s_pvp_global_leav();
	}

	void StartMatch()
	{
		b_matching.gameObject.SetActive(true);
		m_is_matching = true;
		SetMatch();
	}
	void StopMatch()
	{
		b_matching.gameObject.SetActive(true);
		m_is_matching = false;
		SetMatch();
	}

	/// <summary>
	/// Server state notifications drive the match button and texts through StartMatch and
	/// StopMatch.
	/// </summary>
	public override void RegNotifacationAndHandler()
	{
		base.RegNotifacationAndHandler();
		RegNotifacationAndHandler(ENotificationIDs.ui_pvp_global_matching, (INotification noti) =>{
			StartMatch();
		});
		RegNotifacationAndHandler(ENotificationIDs.ui_pvp_glboal_idle, (INotification noti) =>{
			StopMatch();
		});
	}
}
