/*
 * Holds guide progress for the single linear chain and for non-linear groups in three places: the
 * GuideGroupItem objects, the local SQLite store through SqliteProxy, and the server. Init creates
 * the linear item at group 1 and registers the two server replies. The download reply replaces
 * m_server_cache and merges it into local state with version 0. Saves write SQLite first, then
 * upload entries whose joined step list differs from the server cache. The update reply copies the
 * sent list into that cache and resets non-linear versions to 0. Is_guiding is the lock the group
 * items share.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

class GuideProxy : Proxy<GuideProxy>
{
	/// <summary>
	/// Hosts the one linear GuideGroupItem; Clear recreates it at group 1.
	/// </summary>
	GameObject _guide_obj;

	/// <summary>
	/// Hosts the non-linear GuideGroupItem; the first NonLinearGuide call creates it, and every
	/// later non-linear group reuses it.
	/// </summary>
	GameObject nonlinear_guide_obj;

	/// <summary>
	/// Local non-linear progress keyed by group id; an entry whose _version is above 0 has not yet
	/// been confirmed by the server.
	/// </summary>
	Dictionary<int, GuideStruct.GuideSaveItem> _guide_nonlinear;

	bool is_guiding;

	bool _guide_ui_state;

	/// <summary>
	/// Last known server state per group; state holds the same joined step string as
	/// GuideSaveItem.GetSubList, so equal strings mean no upload is needed.
	/// </summary>
	List<NetProtocal.guide> m_server_cache;

    /// <summary>
    /// Reused for every upload; s2c_update_guides reads its guide1 list back as the list the server
    /// accepted, so it holds the most recently sent batch.
    /// </summary>
    NetProtocal.c2s_update_guides t_c2s_update_guides_msg = new NetProtocal.c2s_update_guides();

    public bool m_guide_battle_noclick;
    public bool m_guide_click_only_ui_show;

    /// <summary>
    /// Set once the UI load is requested, so repeated game starts load the guide UI only once.
    /// </summary>
    public bool m_is_load_guide_ui = false;

    public override void Init()
    {
		_guide_nonlinear = new Dictionary<int, GuideStruct.GuideSaveItem>();

		m_server_cache = new List<NetProtocal.guide>();

		// The linear item starts at group 1; downloaded or saved progress later moves it through
		// LoadLinear.
		if (_guide_obj == null)
		{
			_guide_obj = new GameObject("guide_group_" + 1);
			GuideGroupItem t_linear_item = _guide_obj.AddComponent<GuideGroupItem>();
			t_linear_item.SetGuideGroupId(1);
		}

		RegisterNetMsg<NetProtocal.s2c_update_guides>(NetProtocal.serviceNo.s2c_update_guides, s2c_update_guides);
		RegisterNetMsg<NetProtocal.s2c_download_guide_info>(NetProtocal.serviceNo.s2c_download_guide_info, s2c_download_guide_info);

        Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.GAME_START_INFOMATION, OnGameStart);
    }

    private void OnGameStart(INotification noti)
    {
		GuideGroupItem t_linear_item = _guide_obj.GetComponent<GuideGroupItem>();
		bool t_non_linear = IsHaveNonLinerGuide();

		// The guide UI is needed when the linear chain is not finished (id other than -1) or any
		// non-linear group is still open.
		if(t_linear_item._id != -1 || t_non_linear)
        {
			LoadGuideUI();
		}
	}

    private void LoadGuideUI()
    {
		if (m_is_load_guide_ui)
        {
			return;
        }
		// The flag is set before the load is requested, so a second call made before
		// load_call_back runs does not start another load.
		m_is_load_guide_ui = true;
		Proxy<GameStoryProxy>.Instance.LoadGameObject("ui_guide", load_call_back);
	}

	void load_call_back(string p_name, GameObject p_obj)
	{
		p_obj.transform.SetParent(Main.GetUIRoot(), false);
		// The panel is parented under the UI root but left inactive; sorting order 9998 draws it
		// above canvases with lower orders on the UI camera.
		p_obj.gameObject.SetActive(false);

		Canvas canvas = p_obj.GetComponent<Canvas>();
		if (null != canvas)
		{
			canvas.renderMode = RenderMode.ScreenSpaceCamera;
			canvas.worldCamera = Main.UIRootCamera();
			canvas.sortingOrder = 9998;
		}

		// The loaded name also serves as the script type name; binding adds that script, and the
		// panel then hooks its events and notifications and refreshes once with no data.
		Type t_script_type = Type.GetType(p_name);
		Component c = ScriptTools.AutoBindScriptAndField(p_obj, t_script_type, false);
		if (null != c)
		{
			BaseUIPanel tBaseUIPanel = c.GetComponent<BaseUIPanel>();
			if (null != tBaseUIPanel)
			{
				tBaseUIPanel.AddComponentEvents();
				tBaseUIPanel.RegNotifacationAndHandler();
				tBaseUIPanel.OnRefreshPanel(null);
			}
		}
	}

	public void SaveLinear(GuideStruct.GuideSaveItem p_data)
	{
		// SQLite is written whatever the version; only a _version above 0 leads to an upload.
		Proxy<SqliteProxy>.Instance.SaveLinear(p_data);

		if (p_data._version > 0)
		{
			GuideStruct.GuideSaveItem t_item = p_data;

			string t_str = t_item.GetSubList();

			NetProtocal.guide t_item2 = GetServerCahce(t_item._group_id);

			// Skips the upload when the server already holds this exact step string.
			if (t_item2 != null && t_item2.state == t_str)
			{
				return;
			}

			List<NetProtocal.guide> t_list = new List<NetProtocal.guide>();

			t_list.Add(new NetProtocal.guide { id = t_item._group_id, state = t_str });

			if (t_list.Count > 0)
			{
				c2s_update_guides(t_list);
			}
		}
	}

	public void LoadLinear(GuideStruct.GuideSaveItem p_data)
	{
		// Group id 0 means no linear progress was stored.
		if (p_data._group_id == 0)
		{
			return;
		}

		GuideGroupItem t_linear_item = _guide_obj.GetComponent<GuideGroupItem>();
		// The group is set before its finished steps are restored, because SetGuideGroupId
		// rebuilds the step list and would drop the flags.
		t_linear_item.SetGuideGroupId(p_data._group_id);
		t_linear_item.SetFinishSub(p_data._finish_sub_list);

		// A fully finished group advances to its Next group with no finished steps; with no Next
		// group, clear sets the id to -1. Example: a saved group 4 that is complete and has Next 5
		// leaves the item on group 5.
		if (t_linear_item.IsAllFinish())
		{
			int t_next = t_linear_item.GetNextGuideGroup();

			if (t_next != 0)
			{
				t_linear_item.SetGuideGroupId(t_next);
				return;
			}
			else
			{
				t_linear_item.clear();
				return;
			}
		}
	}

	/// <summary>
	/// Existing entries are replaced and new group ids are added. Then every changed
	/// entry with _version &gt; 0 is uploaded in one request.
	/// </summary>
	public void SaveNonlinear(List<GuideStruct.GuideSaveItem> p_data)
	{
		Proxy<SqliteProxy>.Instance.SaveNonlinear(p_data);

		for (int i = 0; i < p_data.Count; i++)
		{
			// Indexer assignment replaces an existing entry instead of throwing on a duplicate
			// group id.
			_guide_nonlinear[p_data[i]._group_id] = p_data[i];
		}

		List<NetProtocal.guide> t_list = new List<NetProtocal.guide>();

		// Scans the whole dictionary, not just p_data, so earlier entries that are still
		// unconfirmed are sent again in the same request.
		foreach (KeyValuePair<int, GuideStruct.GuideSaveItem> kvp in _guide_nonlinear)
		{
			if (kvp.Value._version > 0)
			{
				GuideStruct.GuideSaveItem t_item = kvp.Value;

				string t_str = t_item.GetSubList();

				NetProtocal.guide t_item2 = GetServerCahce(t_item._group_id);

				if (t_item2 != null && t_item2.state == t_str)
				{
					continue;
				}

				t_list.Add(new NetProtocal.guide { id = t_item._group_id, state = t_str });
			}
		}

		if (t_list.Count > 0)
		{
			c2s_update_guides(t_list);
		}
	}

	public void LoadNonlinear(List<GuideStruct.GuideSaveItem> p_data)
	{
		// Replaces all local entries; Dictionary.Add throws ArgumentException if p_data holds the
		// same group id twice.
		_guide_nonlinear.Clear();

		for (int i = 0; i < p_data.Count; i++)
		{
			_guide_nonlinear.Add(p_data[i]._group_id, p_data[i]);
		}
	}

	void SetGuideLocalData()
	{
		NetProtocal.guide t_linear_item = GetMaxIdLinearGuide();

		if (t_linear_item != null)
		{
			GuideGroupItem t_linear_guide = _guide_obj.GetComponent<GuideGroupItem>();

			// Server progress replaces the local linear group only when the server's group id is
			// at least as high. Example: local 3 and server 5 loads group 5, while local 7 keeps
			// group 7. A finished chain at -1 is reloaded from the server entry, since -1 is below
			// any positive id.
			if (t_linear_guide._id <= t_linear_item.id)
			{
				GuideStruct.GuideSaveItem t_item = new GuideStruct.GuideSaveItem();

				t_item._group_id = t_linear_item.id;

				t_item.SetSubList(t_linear_item.state);
				// Version 0 marks the entry as already matching the server.
				t_item._version = 0;

				LoadLinear(t_item);

				Proxy<SqliteProxy>.Instance.SaveLinear(t_item);
			}
		}

		List<GuideStruct.GuideSaveItem> t_list = new List<GuideStruct.GuideSaveItem>();

		for (int i = 0; i < m_server_cache.Count; i++)
		{
			TDStruct.GuideGroup t_cfg = Singleton<GuideGroupConfig>.instance.GetGuideGroupCfg(m_server_cache[i].id);

			// Linear entries are handled above; only non-linear entries are collected here.
			if (t_cfg.Type == 1)
			{
				continue;
			}
			else
			{
				GuideStruct.GuideSaveItem t_nonlinear_item = new GuideStruct.GuideSaveItem();

				t_nonlinear_item._group_id = m_server_cache[i].id;

				t_nonlinear_item.SetSubList(m_server_cache[i].state);
				t_nonlinear_item._version = 0;

				t_list.Add(t_nonlinear_item);
			}
		}

		if (t_list.Count > 0)
		{
			for (int i = 0; i < t_list.Count; i++)
			{
				GuideStruct.GuideSaveItem t_save = t_list[i];

				GuideStruct.GuideSaveItem t_item = null;

				_guide_nonlinear.TryGetValue(t_save._group_id, out t_item);

				// Local entries win: a server entry is added only for a group that has no local
				// entry.
				if (t_item == null)
				{
					_guide_nonlinear.Add(t_save._group_id, t_save);
				}
			}

			Proxy<SqliteProxy>.Instance.SaveNonlinear(t_list);
		}
	}

	/// <summary>
	/// Returns null when the cache has no linear entry; t_id starts at -1, so any id is accepted.
	/// </summary>
	public NetProtocal.guide GetMaxIdLinearGuide()
	{
		NetProtocal.guide t_item = null;

		int t_id = -1;

		for (int i = 0; i < m_server_cache.Count; i++)
		{
			TDStruct.GuideGroup t_cfg = Singleton<GuideGroupConfig>.instance.GetGuideGroupCfg(m_server_cache[i].id);

			if (t_cfg.Type != 1)
			{
				continue;
			}
			else
			{
				if (m_server_cache[i].id > t_id)
				{
					t_id = m_server_cache[i].id;
					t_item = m_server_cache[i];
				}
			}
		}

		return t_item;
	}

	/// <summary>
	/// A group counts as open when it has no local entry or its finished list differs from Sub_id
	/// in length, value or order. Example: Sub_id {1, 2} with a saved list of {2, 1} is still open.
	/// </summary>
	bool IsHaveNonLinerGuide()
	{
		List<TDStruct.GuideGroup> t_list = Singleton<GuideGroupConfig>.instance.GetAllNonLinearGuide();

		for (int i = 0; i < t_list.Count; i++)
		{
			if (_guide_nonlinear.ContainsKey(t_list[i].Id))
			{
                GuideStruct.GuideSaveItem t_guide_item = null;
                _guide_nonlinear.TryGetValue(t_list[i].Id, out t_guide_item);

                if (!IsEquals(t_list[i].Sub_id, t_guide_item._finish_sub_list.ToArray()))
				{
					return true;
				}
			}
			else
			{
				return true;
			}
		}

		return false;
	}

	bool IsEquals(int[] a, int[] b)
	{
		if (a.Length != b.Length)
		{
			return false;
		}

		for (int i = 0; i < a.Length; i++)
		{
			if (a[i] != b[i])
			{
				return false;
			}
		}

		return true;
	}

	void c2s_update_guides(List<NetProtocal.guide> p_data)
	{
		Debug.Log("######## c2s_update_guides");

		// Overwrites the previous batch in the reusable message before sending.
		t_c2s_update_guides_msg.guide1 = p_data;
		NSocket.GetInstance().SendData(NetProtocal.serviceNo.c2s_update_guides, t_c2s_update_guides_msg,true);
	}

	void s2c_update_guides(NetProtocal.s2c_update_guides s2c)
	{
		Debug.Log("######## s2c_update_guides");

		// On an error code the cache and versions stay unchanged, so the next SaveNonlinear sends
		// unconfirmed non-linear entries again.
		if (s2c.code != NetProtocal.e_code.ok)
		{
			ErrorMsg.ShowErrMsg(s2c.code);
			return;
		}

		for (int i = 0; i < t_c2s_update_guides_msg.guide1.Count; i++)
		{
			NetProtocal.guide t_item = t_c2s_update_guides_msg.guide1[i];

			// Each sent item updates the matching cache entry or is added as a new one, so later
			// saves with the same step string are skipped.
			NetProtocal.guide t_assign = GetServerCahce(t_item.id);

			if (t_assign != null)
			{
				t_assign.state = t_item.state;
			}
			else
			{
				m_server_cache.Add(t_item);
			}

			List<GuideStruct.GuideSaveItem> t_sqlite_list = new List<GuideStruct.GuideSaveItem>();

			GuideStruct.GuideSaveItem t_sqlite_item = null;

			_guide_nonlinear.TryGetValue(t_item.id, out t_sqlite_item);

			// Only non-linear groups have a local entry here; resetting its version to 0 marks it
			// confirmed, and the change is written to SQLite.
			if (t_sqlite_item != null)
			{
				t_sqlite_item._version = 0;
				t_sqlite_list.Add(t_sqlite_item);
			}

			if (t_sqlite_list.Count > 0)
			{
				Proxy<SqliteProxy>.Instance.SaveNonlinear(t_sqlite_list);
			}
		}
	}

	public void c2s_download_guide_info()
	{
		Debug.Log("######## c2s_download_guide_info");

		NetProtocal.c2s_download_guide_info c2s = new NetProtocal.c2s_download_guide_info();

		NSocket.GetInstance().SendData(NetProtocal.serviceNo.c2s_download_guide_info, c2s, true);
	}

	void s2c_download_guide_info(NetProtocal.s2c_download_guide_info s2c)
	{
		Debug.Log("######## s2c_download_guide_info");

		// The server list replaces the cache as a whole before it is merged into local state.
		m_server_cache = s2c.guide1;

		SetGuideLocalData();

        Proxy<SystemActiveProxy>.Instance.GetServerData(s2c.actives);
    }

    NetProtocal.guide GetServerCahce(int p_id)
	{
		for (int i = 0; i < m_server_cache.Count; i++)
		{
			if (m_server_cache[i].id == p_id)
			{
				return m_server_cache[i];
			}
		}

		return null;
	}

	/// <summary>
	/// GuideGroupItem.FinishSub sends this once per finished step, separately from the batched
	/// progress upload.
	/// </summary>
	public void c2s_guides_changed(int p_id)
	{
		NetProtocal.c2s_guides_changed t_c2s = new NetProtocal.c2s_guides_changed();
		t_c2s.id = p_id;

		NSocket.GetInstance().SendData(NetProtocal.serviceNo.c2s_guides_changed, t_c2s, true);
	}

	public bool IsGuideGroupFinish(int p_guide_group_id, int p_guide_sub = 0)
    {
        // With the GM system switch on, every group reads as finished.
        if (Proxy<SystemActiveProxy>.Instance.m_gm_system_active)
        {
            return true;
        }

        TDStruct.GuideGroup t_info = Singleton<GuideGroupConfig>.instance.GetGuideGroupCfg(p_guide_group_id);

		if (t_info.Type == 1)
		{
			GuideGroupItem t_linear_guide = _guide_obj.GetComponent<GuideGroupItem>();

			// -1 means the linear chain has ended, so every linear group counts as finished.
			if (t_linear_guide._id == -1)
			{
				return true;
			}

			else if (t_linear_guide._id == p_guide_group_id)
			{
				// Sub 0 asks about the whole group, so the joined finished list must equal the
				// joined Sub_id; any other value asks only whether that step is finished.
				if (p_guide_sub == 0)
				{
                    return GlobalFunction.GetIntArrayToString(t_linear_guide.GetFinishSub().ToArray()) == GlobalFunction.GetIntArrayToString(t_info.Sub_id);
				}
				else
				{
					return t_linear_guide.GetFinishSub().Contains(p_guide_sub);
				}
			}
			else
			{
				// For another linear group, finished means its id is below the current one.
				// Example: with current group 5, group 3 is finished and group 8 is not.
				return t_linear_guide._id > p_guide_group_id;
			}
		}

		else
		{
			GuideStruct.GuideSaveItem t_item = null;
			_guide_nonlinear.TryGetValue(p_guide_group_id, out t_item);

			// Non-linear groups ignore p_guide_sub; no entry means not finished, and finished
			// means the saved step string equals the joined Sub_id.
			if (t_item == null)
			{
				return false;
			}

			else
			{
				if (t_item.GetSubList() == GlobalFunction.GetIntArrayToString(t_info.Sub_id))
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}
	}

	#region tool

	/// <summary>
	/// GuideGroupItem.SubGuide sets it; SetGuideGroupId, the end of a chain and Clear clear it.
	/// CheckGuide starts nothing while it is true.
	/// </summary>
	public bool Is_guiding
	{
		set
		{
			is_guiding = value;
		}
		get
		{
			return is_guiding;
		}
	}

	public bool Guide_ui_state
	{
		set
		{
			_guide_ui_state = value;
		}
		get
		{
			return _guide_ui_state;
		}
	}

	public void SetGuideProgress(int p_id)
	{
		TDStruct.GuideGroup t_cfg = Singleton<GuideGroupConfig>.instance.GetGuideGroupCfg(p_id);

		// An unknown group only logs an error.
		if (t_cfg == null)
		{
            Debug.LogError(Singleton<CommonMsgConfig>.instance.GetString(1101));

			return;
		}

		if (t_cfg.Type == 1)
		{
			// Switches the linear item to this group and starts it only if its conditions hold and
			// no guide is running.
			GuideGroupItem t_linear_item = _guide_obj.GetComponent<GuideGroupItem>();

			t_linear_item.SetGuideGroupId(p_id);
			t_linear_item.DoCheckGuide();
		}

		else
		{
			// Non-linear groups reuse the single non-linear item, replacing whatever group it
			// held.
			NonLinearGuide(p_id);

			GuideGroupItem t_nonlinear_item = nonlinear_guide_obj.GetComponent<GuideGroupItem>();
			t_nonlinear_item.DoCheckGuide();
		}
	}

	public void GMSetGuide(int p_id)
	{
		TDStruct.GuideGroup t_cfg = Singleton<GuideGroupConfig>.instance.GetGuideGroupCfg(p_id);

		if (t_cfg == null)
		{
            Debug.LogError(Singleton<CommonMsgConfig>.instance.GetString(1102));

            return;
		}

		if (t_cfg.Type == 1)
		{
			GuideGroupItem t_linear_item = _guide_obj.GetComponent<GuideGroupItem>();

			t_linear_item.SetGuideGroupId(p_id);
			// Unlike SetGuideProgress, this calls SubGuide directly, starting the first unfinished
			// step without checking conditions or Is_guiding.
			t_linear_item.SubGuide();
		}
		else
		{
			NonLinearGuide(p_id);

			GuideGroupItem t_nonlinear_item = nonlinear_guide_obj.GetComponent<GuideGroupItem>();
			t_nonlinear_item.SubGuide();
		}
	}

	public void FinishNonLinearGuide()
	{
		List<GuideStruct.GuideSaveItem> t_data = new List<GuideStruct.GuideSaveItem>();

		List<TDStruct.GuideGroup> t_list = Singleton<GuideGroupConfig>.instance.GetAllNonLinearGuide();

		for (int i = 0; i < t_list.Count; i++)
		{
			GuideStruct.GuideSaveItem t_item = new GuideStruct.GuideSaveItem();

			t_item._group_id = t_list[i].Id;

			t_item._finish_sub_list.AddRange(t_list[i].Sub_id);

			// Every configured non-linear group is marked fully finished with version 1, so
			// SaveNonlinear writes them all and uploads those whose step string the server cache
			// does not already match.
			t_item._version = 1;

			t_data.Add(t_item);
		}

		SaveNonlinear(t_data);
	}

	public void FinishLinearGuide()
	{
		TDStruct.GuideGroup t_last = Singleton<GuideGroupConfig>.instance.GetLastLinearGuide();

		GuideStruct.GuideSaveItem t_item = new GuideStruct.GuideSaveItem();

		t_item._group_id = t_last.Id;

		t_item._finish_sub_list.AddRange(t_last.Sub_id);

		t_item._version = 1;

		// Saved only when the config's last linear group is really of linear type.
		if (t_last.Type == 1)
		{
			SaveLinear(t_item);
		}
	}

	public void WaitAnimationFinish(Animation p_anima, string p_name)
	{
		AnimationClip t_clip = p_anima.GetClip(p_name);

		// Waits for the clip's length plus one more frame, then sends guide_sub_anima_end with the
		// clip name.
		Singleton<TimerManager>.instance.AddTimerAction(t_clip.length, obj =>
		{
			Singleton<TimerManager>.instance.AddFrameTimerAction(1, item =>
			{
				GlobalFunction.SendNotification(ENotificationIDs.guide_sub_anima_end, p_name);
			});
		});
	}

	public void NonLinearGuide(int p_id)
	{
		if (nonlinear_guide_obj == null)
		{
			// The object keeps the name of the first group id it was created for.
			nonlinear_guide_obj = new GameObject("nonlinear_guide_group_" + p_id);
			GuideGroupItem t_nonlinear_item = nonlinear_guide_obj.AddComponent<GuideGroupItem>();
			t_nonlinear_item.SetGuideGroupId(p_id);
		}
		else
		{
			GuideGroupItem t_nonlinear_item = nonlinear_guide_obj.GetComponent<GuideGroupItem>();
			t_nonlinear_item.SetGuideGroupId(p_id);
		}
	}

	public override void Clear()
	{
		_guide_nonlinear = new Dictionary<int, GuideStruct.GuideSaveItem>();
		m_server_cache = new List<NetProtocal.guide>();

		if (_guide_obj != null)
		{
			// GameObject.Destroy takes effect at the end of the frame, and
			// GuideGroupItem.OnDestroy then removes the old item's observers.
			GameObject.Destroy(_guide_obj);
		}

		_guide_obj = new GameObject("guide_group_" + 1);
		GuideGroupItem t_linear_item = _guide_obj.AddComponent<GuideGroupItem>();
		t_linear_item.SetGuideGroupId(1);

		if (nonlinear_guide_obj != null)
		{
			GameObject.Destroy(nonlinear_guide_obj);
		}

		// Cleared so the next NonLinearGuide call creates a fresh object.
		nonlinear_guide_obj = null;

		is_guiding = false;
		_guide_ui_state = false;

        m_guide_battle_noclick = false;
	    m_guide_click_only_ui_show = false;
    }

	#endregion
}
