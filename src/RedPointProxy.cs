/*
 * Tracks red-dot badges for each RedPointEnum key and stores them through SqliteProxy. A
 * RedpointItem holds an on/off state, an optional list of ids that each keep the badge lit, and a
 * flag that marks the item for saving. Full server lists, single updates and task-reward
 * notifications all become AddRedPoint or SubRedPoint calls. Those calls update the dictionary,
 * save marked items and notify the UI with the key. LoadDB replaces the dictionary with stored
 * items.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NetProtocal;
using DG.Tweening;
using ProtoBuf;

public class RedpointItem
{
	public RedPointEnum _type;
	public int _state;
	public List<long> _list;
	public bool _save_local; //是否保存本地

	/// <summary>
	/// Starts marked for saving, so the next SaveDB writes a newly created item.
	/// </summary>
	public RedpointItem (bool p_save_local = true)
	{
		_type = RedPointEnum.e_none;
		_state = 0;
		_list = new List<long> ();
		
		_save_local = p_save_local;
	}

	//按照_list的顺序保存
	public string GetList ()
	{
		// Writes each id followed by a comma. For example, [3, 7] gives "3,7," and an empty list
		// gives an empty string.
		string _str = string.Empty;
		for (int i = 0; i < _list.Count; i++) {
			_str += _list [i];
			_str += ",";
		}
		return _str;
	}


	public void SetList (string p_list_str)
	{
		_list.Clear ();
		// Empty entries, including the one after GetList's trailing comma, are dropped; a token
		// that fails to parse is stored as 0.
		string[] arr = p_list_str.Split (new char[]{ ',' }, StringSplitOptions.RemoveEmptyEntries);
		for (int i = 0; i < arr.Length; i++) {
			if (string.IsNullOrEmpty (arr [i]))
				continue;
			long _id = 0;
			long.TryParse (arr [i], out _id);
			_list.Add (_id);
		}
	}
}

class RedPointProxy : Proxy<RedPointProxy>
{
	public Dictionary<RedPointEnum, RedpointItem> _dic;


	public RedPointProxy()
	{
    }

	public override void Init()
	{
        _dic = new Dictionary<RedPointEnum, RedpointItem>();
		RegisterNetMsg<NetProtocal.s2c_red_tip>(NetProtocal.serviceNo.s2c_red_tip, s2c_red_tip);
		RegisterNetMsg<NetProtocal.s2c_update_red_tip>(NetProtocal.serviceNo.s2c_update_red_tip, s2c_update_red_tip);
		// Works out the progress badge again whenever the task notification fires.
		Singleton<NotificationCenter>.instance.AddObserver (this, ENotificationIDs.ui_task_main_thread_update, OnTaskChange);
	}

	public override void Clear ()
	{
		_dic.Clear ();
		base.Clear ();
	}

	void OnTaskChange (INotification noti)
	{
		bool has_reward = Proxy<TaskNewsProxy>.Instance.HasReward;
		if (has_reward)
			AddRedPoint (RedPointEnum.e_progress);
		else
			SubRedPoint (RedPointEnum.e_progress);
	}

	public void c2s_red_tip()
	{
		Debug.Log("######## c2s_red_tip");
		NetProtocal.c2s_red_tip send = new NetProtocal.c2s_red_tip();
		NSocket.GetInstance().SendData((ushort)NetProtocal.serviceNo.c2s_red_tip, send, true);
	}

	void s2c_red_tip(NetProtocal.s2c_red_tip s2c)
	{
		Debug.Log("######## s2c_red_tip");
		if (s2c.red_tip_list == null)
		{
			return;
		}
		for (int i = 0; i < s2c.red_tip_list.Count; i++)
		{
			NetProtocal.p_red_tip item = s2c.red_tip_list[i];
			// A positive count lights the key and zero or less clears it; keys missing from the
			// list stay as they were.
			if(item.num > 0)
		        AddRedPoint((RedPointEnum)item.key);
			else
				SubRedPoint((RedPointEnum)item.key);
		}
	}

	void s2c_update_red_tip(NetProtocal.s2c_update_red_tip s2c)
	{
		Debug.Log("######## s2c_update_red_tip");
		NetProtocal.p_red_tip update_red_tip = s2c.update_red_tip;
		if(update_red_tip.num > 0)
		   AddRedPoint((RedPointEnum)update_red_tip.key);
		else
			SubRedPoint((RedPointEnum)update_red_tip.key);
	}

	public void SaveDB()
	{
		Debug.Log("red point db save....");
		// Writes only marked items and then unmarks them, so each save writes just what changed
		// since the last one.
		foreach (KeyValuePair<RedPointEnum,RedpointItem> item in _dic) {
			if (item.Value._save_local)
			{
				Proxy<SqliteProxy>.Instance.SaveRedPointItem (item.Value);
				item.Value._save_local = false;
			}
		}

	}

	public void LoadDB(List<RedpointItem> p_data)
	{
		Debug.Log ("red point db load finish....");
		_dic.Clear ();
		for (int i = 0; i < p_data.Count; i++) {
			RedpointItem _item = GetRedpointItem (p_data [i]._type);
			if (_item == null) {
				// The first stored item for a key is kept; later duplicates are logged and
				// skipped.
				_dic.Add (p_data[i]._type, p_data[i]);
			} else {
				Debug.LogError ("######## red point db have same key...");
			}
		}
	}

	public RedpointItem GetRedpointItem(RedPointEnum p_type)
	{
		RedpointItem _item = null;
		_dic.TryGetValue (p_type, out _item);
		return _item;
	}

	public void AddRedPoint (RedPointEnum p_type, long p_id = 0)
	{
        // A key whose system is inactive is logged and ignored; a key with no mapping counts as
        // active.
        if (!IsSystemActive(p_type))
        {
            Debug.Log(Singleton<CommonMsgConfig>.instance.GetString(1119) + p_type + Singleton<CommonMsgConfig>.instance.GetString(1120) + p_id);
            return;
        }
		RedpointItem _item = GetRedpointItem (p_type);
		if (_item == null)
		{
			_item = new RedpointItem();
			_item._state = 1;
			_item._type = p_type;
			// An id of 0 stands for the badge as a whole, so it never goes into the list.
			if(p_id != 0)
				_item._list.Add(p_id);
			_dic.Add (p_type, _item);
		}
		else
		{
			// Adding an id that is already listed, or lighting an already lit badge without an id,
			// returns before saving or notifying.
			if (p_id != 0)
			{
				if(!_item._list.Contains(p_id))
				   _item._list.Add(p_id);
				else
					return;
			}
			else
			{
				if (_item._state == 1)
					return;
			}
			_item._state = 1;
			_item._save_local = true;
		}
		SaveDB();
		GlobalFunction.SendNotification (ENotificationIDs.ui_red_info, p_type);
	}

	public void SubRedPoint(RedPointEnum p_type, long p_id = 0)
	{
		RedpointItem _item = GetRedpointItem (p_type);
		if (_item == null)
		{
			return;
		}
		if (p_id != 0)
		{
			if(_item._list.Contains(p_id))
			{
				_item._list.Remove(p_id);
				// Removing one id clears the badge only if it was the last id. The item is saved
				// either way, but the UI is notified only when the badge turns off.
				bool has_remove = false;
				if(_item._list.Count == 0)
				{
					_item._state = 0;
					has_remove = true;
				}
				_item._save_local = true;
				SaveDB();
				if(has_remove)
				   GlobalFunction.SendNotification (ENotificationIDs.ui_red_info, p_type);
			}
			else
			{
				Debug.LogError(Singleton<CommonMsgConfig>.instance.GetString(1121) + p_type + p_id);
			}
		}
		else
		{
			if(_item._state == 0)
				return;
			// Clearing without an id also drops every listed id.
			_item._list.Clear();
			_item._state = 0;
			_item._save_local = true;
			SaveDB();
			GlobalFunction.SendNotification (ENotificationIDs.ui_red_info, p_type);
		}
	}


	public bool IsRed(RedPointEnum p_type, long p_id = 0)
	{
		RedpointItem _item = GetRedpointItem (p_type);
		if (_item == null)
		{
			return false;
		}
		if (_item._state == 1)
		{
			// With an id, the badge counts as red only when that id is listed. For example, state
			// 1 with list [5] gives true for 5 and false for 6.
			if (p_id == 0)
				return true;
			else
				return _item._list.Contains(p_id);
		}
		else
			return false;
	}

    /// <summary>
    /// 系统是否激活，只检测所有入口红点
    /// </summary>
    /// <param name="p_type"></param>
    /// <returns></returns>
    bool IsSystemActive(RedPointEnum p_type)
    {
        switch (p_type)
        {
            case RedPointEnum.e_achievement:
                return Proxy<SystemActiveProxy>.Instance.IsSystemActive(SystemType.e_achievement);
            case RedPointEnum.e_daily_task:
                return Proxy<SystemActiveProxy>.Instance.IsSystemActive(SystemType.e_daily);
            case RedPointEnum.e_exp_room:
                return Proxy<SystemActiveProxy>.Instance.IsSystemActive(SystemType.e_exp_room);
            case RedPointEnum.e_friend:
                return Proxy<SystemActiveProxy>.Instance.IsSystemActive(SystemType.e_friends);
            case RedPointEnum.e_goods:
                return Proxy<SystemActiveProxy>.Instance.IsSystemActive(SystemType.e_package);
            case RedPointEnum.e_partner:
                return Proxy<SystemActiveProxy>.Instance.IsSystemActive(SystemType.e_partner);
            case RedPointEnum.e_partner_equip:
                return Proxy<SystemActiveProxy>.Instance.IsSystemActive(SystemType.e_equipment);
            case RedPointEnum.e_partner_skin:
                return Proxy<SystemActiveProxy>.Instance.IsSystemActive(SystemType.e_awake);
            case RedPointEnum.e_progress:
                return Proxy<SystemActiveProxy>.Instance.IsSystemActive(SystemType.e_task_progress);
            case RedPointEnum.e_rank:
                return Proxy<SystemActiveProxy>.Instance.IsSystemActive(SystemType.e_ttjj);
            case RedPointEnum.e_role:
                return Proxy<SystemActiveProxy>.Instance.IsSystemActive(SystemType.e_major);
            case RedPointEnum.e_role_pet:
                return Proxy<SystemActiveProxy>.Instance.IsSystemActive(SystemType.e_pet);
            case RedPointEnum.e_role_skill:
                return Proxy<SystemActiveProxy>.Instance.IsSystemActive(SystemType.e_majir_skill);
            case RedPointEnum.e_role_skin:
                return Proxy<SystemActiveProxy>.Instance.IsSystemActive(SystemType.e_major_skin);
            case RedPointEnum.e_sign:
                return Proxy<SystemActiveProxy>.Instance.IsSystemActive(SystemType.e_sign_in);

            default:
                return true;
        }
    }
}
