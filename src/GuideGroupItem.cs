/*
 * Drives one guide group. It loads the group's config and turns each nonzero condition slot into a
 * notification subscription. On each matching notification it re-checks all conditions and, when
 * they hold and no guide is running, starts the first unfinished sub-step on a child GuideSubItem.
 * GoToNextSubGuide is the return path: it marks the current step finished, saves, and then either
 * starts the next step or announces the group's completion and moves to the config's Next group.
 * The shared GuideProxy.Is_guiding flag acts as the lock between items: SubGuide sets it, and
 * SetGuideGroupId and the end of the chain clear it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GuideGroupItem : MonoBehaviour
{
	/// <summary>
	/// Current group id; clear sets it to -1 for a linear group whose chain has no further group,
	/// and GuideProxy reads -1 as the whole linear chain being finished.
	/// </summary>
	public int _id;

	/// <summary>
	/// Child object holding the GuideSubItem that runs steps; the first SubGuide that finds a step
	/// creates it and later calls reuse it, so GoToNextSubGuide needs SubGuide to have run first.
	/// </summary>
	GameObject _sub_obj;

	TDStruct.GuideGroup _cfg;

	GuideStruct.GuideCache _guide_chache;

	/// <summary>
	/// Holds only the nonzero conditions and is read only to add or remove observers;
	/// CheckCondition reads the five pairs from _cfg directly.
	/// </summary>
	List<GuideStruct.GuideGroupCondition> t_condition_list;

	/// <summary>
	/// Step states in config order; their _finish flags are the group's progress and feed
	/// GetFinishSub, SetFinishSub and GetNextGuideSubId.
	/// </summary>
	List<GuideStruct.GuideSubState> t_sub_list;

    /// <summary>
    /// Removes the notification observers when the object is destroyed, as happens when
    /// GuideProxy.Clear destroys the guide objects.
    /// </summary>
    private void OnDestroy()
    {
        UnRegisterMsg();
    }

    public void SetGuideGroupId (int p_id)
	{
		_id = p_id;

        GuideProxy tGuideProxy = Proxy<GuideProxy>.Instance;
        // Resetting the shared flag lets CheckGuide start a step for the new group even if a step
        // of the previous group had set it.
        tGuideProxy.Is_guiding = false;

        _guide_chache = new GuideStruct.GuideCache();

		gameObject.name = "linear_guide_" + _id;

		OnStartLogic();

		// UnRegisterMsg runs after OnStartLogic rebuilt t_condition_list, so it removes observers
		// for the new group's condition types before RegisterMsg adds them again.
		UnRegisterMsg();

		RegisterMsg();
	}

	void OnStartLogic()
	{
		_cfg = Singleton<GuideGroupConfig>.instance.GetGuideGroupCfg(_id);

		t_condition_list = new List<GuideStruct.GuideGroupCondition>();

		// A condition type of 0 marks an empty slot, and only filled slots get an observer.
		// Example: filling Condition1 and Condition3 leaves a list of two.
		if (_cfg.Condition1 != 0)
		{
			t_condition_list.Add(new GuideStruct.GuideGroupCondition(_cfg.Condition1, _cfg.Para1));
		}

		if (_cfg.Condition2 != 0)
		{
			t_condition_list.Add(new GuideStruct.GuideGroupCondition(_cfg.Condition2, _cfg.Para2));
		}

		if (_cfg.Condition3 != 0)
		{
			t_condition_list.Add(new GuideStruct.GuideGroupCondition(_cfg.Condition3, _cfg.Para3));
		}

		if (_cfg.Condition4 != 0)
		{
			t_condition_list.Add(new GuideStruct.GuideGroupCondition(_cfg.Condition4, _cfg.Para4));
		}

		if (_cfg.Condition5 != 0)
		{
			t_condition_list.Add(new GuideStruct.GuideGroupCondition(_cfg.Condition5, _cfg.Para5));
		}

		t_sub_list = new List<GuideStruct.GuideSubState>();

		for (int i = 0; i < _cfg.Sub_id.Length; i++)
		{
			GuideStruct.GuideSubState t_state = new GuideStruct.GuideSubState();

			t_state._id = _cfg.Sub_id[i];

			t_state._finish = false;

			t_state._next = 0;

			// Each step records the id that follows it, and the last one keeps 0. Example: Sub_id
			// {101, 102, 103} gives _next values 102, 103 and 0.
			if (_cfg.Sub_id.Length > i + 1)
			{
				t_state._next = _cfg.Sub_id[i + 1];
			}

			t_sub_list.Add(t_state);
		}
	}

	void RegisterMsg()
	{
		// One observer per listed condition, and each type maps to one notification; every handler
		// ends in CheckGuide, so any of them re-tests all five conditions.
		for (int i = 0; i < t_condition_list.Count; i++)
		{
			switch (t_condition_list[i]._type)
			{
				case GuideStruct.ConditionType.e_scene:

					Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.guide_enter_pve_scene, OnEnterPve);
					break;

				case GuideStruct.ConditionType.e_finish_guide:

					Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.guide_finish_guide_group, OnFinishGuideGroup);
					break;

				case GuideStruct.ConditionType.e_ui_opened:

					Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.guide_ui_opened, OnUIOpened);
					break;

				case GuideStruct.ConditionType.e_trigger_state:

					Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.graph_on_trigger_updated, OnTriggerChange);
					break;

				case GuideStruct.ConditionType.e_task_state:

					Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.ui_task_main_thread_update, OnTaskChange);
					break;

				case GuideStruct.ConditionType.e_player_state:

					Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.guide_player_state_change, OnPlayerStateChange);
					break;

				default:
					break;
			}
		}
	}

	void UnRegisterMsg()
	{
		// Null before the first OnStartLogic, so an item destroyed before it got a group id has
		// nothing to remove.
		if (t_condition_list == null)
		{
			return;
		}

		for (int i = 0; i < t_condition_list.Count; i++)
		{
			switch (t_condition_list[i]._type)
			{
				case GuideStruct.ConditionType.e_scene:

					Singleton<NotificationCenter>.instance.RemoveObserver(this, ENotificationIDs.guide_enter_pve_scene, OnEnterPve);
					break;

				case GuideStruct.ConditionType.e_finish_guide:

					Singleton<NotificationCenter>.instance.RemoveObserver(this, ENotificationIDs.guide_finish_guide_group, OnFinishGuideGroup);
					break;

				case GuideStruct.ConditionType.e_ui_opened:

					Singleton<NotificationCenter>.instance.RemoveObserver(this, ENotificationIDs.guide_ui_opened, OnUIOpened);
					break;

				case GuideStruct.ConditionType.e_trigger_state:

					Singleton<NotificationCenter>.instance.RemoveObserver(this, ENotificationIDs.graph_on_trigger_updated, OnTriggerChange);
					break;

				case GuideStruct.ConditionType.e_task_state:

					Singleton<NotificationCenter>.instance.RemoveObserver(this, ENotificationIDs.ui_task_main_thread_update, OnTaskChange);
					break;

				case GuideStruct.ConditionType.e_player_state:

					Singleton<NotificationCenter>.instance.RemoveObserver(this, ENotificationIDs.guide_player_state_change, OnPlayerStateChange);
					break;

				default:
					break;
			}
		}
	}

	void OnEnterPve(INotification noti)
	{
        Debug.Log("############## OnEnterPve CheckGuide");

        CheckGuide();
	}

	void OnFinishGuideGroup(INotification noti)
	{
        Debug.Log("############## OnFinishGuideGroup CheckGuide");

        CheckGuide();
	}

	void OnUIOpened(INotification noti)
	{
		// Stores the notification body, cast to string, in the cache before the check; a body that
		// is not a string throws InvalidCastException.
		_guide_chache._opened_ui = (string)noti.Body;

        Debug.Log("############## OnUIOpened CheckGuide");

        CheckGuide();
	}

	void OnPlayerStateChange(INotification noti)
	{
        Debug.Log("############## OnPlayerStateChange CheckGuide");

        CheckGuide();
	}

	void OnTriggerChange(INotification noti)
	{
        Debug.Log("############## OnTriggerChange CheckGuide");
        CheckGuide();
	}

	void OnTaskChange(INotification noti)
	{
        Debug.Log("############## OnTaskChange CheckGuide");
        CheckGuide();
	}

    public void DoCheckGuide()
    {
        CheckGuide();
    }

    void CheckGuide()
	{
        GuideProxy tGuideProxy = Proxy<GuideProxy>.Instance;
        // All group items share this flag, so only one guide step runs at a time across them.
        if (tGuideProxy.Is_guiding)
		{
			return;
		}

		if (CheckCondition())
		{
			SubGuide();
		}
	}

	/// <summary>
	/// Starts the first unfinished step without testing Is_guiding or the conditions; CheckGuide
	/// adds those gates, while GuideProxy.GMSetGuide calls this directly.
	/// </summary>
	public void SubGuide()
	{
        Debug.Log(Singleton<CommonMsgConfig>.instance.GetString(1097) + _id);

        int t_id = GetNextGuideSubId();

        if (t_id != 0)
		{
            GuideProxy tGuideProxy = Proxy<GuideProxy>.Instance;
            // Set before the sub item starts, so a CheckGuide reached meanwhile returns early
            // instead of starting a second guide.
            tGuideProxy.Is_guiding = true;

            // The child is created once; later calls reuse its GuideSubItem and only switch the
            // step id.
            if (_sub_obj == null)
			{
				_sub_obj = new GameObject();
				_sub_obj.transform.SetParent(transform, false);
				GuideSubItem t_sub_item = _sub_obj.AddComponent<GuideSubItem>();
				t_sub_item.SetGuideSubId(t_id);
			}
			else
			{
				GuideSubItem t_sub_item = _sub_obj.GetComponent<GuideSubItem>();
				t_sub_item.SetGuideSubId(t_id);
			}
		}
        else
		{
            // No step is left, or the group is in the GM skip set; nothing starts and Is_guiding
            // keeps its value.
            Debug.Log(Singleton<CommonMsgConfig>.instance.GetString(1098) + _id);
        }
	}

	bool CheckCondition()
	{
		// && short-circuits, so later slots are skipped once one fails; empty slots pass through
		// Check as true.
		return Check(_cfg.Condition1, _cfg.Para1) &&
			   Check(_cfg.Condition2, _cfg.Para2) &&
			   Check(_cfg.Condition3, _cfg.Para3) &&
			   Check(_cfg.Condition4, _cfg.Para4) &&
			   Check(_cfg.Condition5, _cfg.Para5);
	}

	bool Check(int p_condition, string para)
	{
		if (p_condition == 0)
		{
			return true;
		}

		GuideStruct.ConditionType t_type = (GuideStruct.ConditionType)p_condition;

		switch (t_type)
		{
			case GuideStruct.ConditionType.e_scene:

				// Without a running PVE manager and its main object, the scene test fails.
				if (Game.PVE.PVEManager.GetInstance == null)
				{
					return false;
				}

				if (Game.PVE.PVEManager.Instance.PVEMonoMain == null)
				{
					return false;
				}

				int t_scene_id = 0;
				// An unparseable or zero scene id falls through to the final return false;
				// otherwise the test compares with the loaded chapter. Example: para "12" is true
				// only while ChapterId is 12.
				int.TryParse(para, out t_scene_id);
				if (t_scene_id != 0)
				{
					return Game.PVE.PVEManager.Instance.PVELoaderParam.ChapterId == t_scene_id;
				}

				break;

			case GuideStruct.ConditionType.e_finish_guide:

				int t_guide_group_id = 0;
				int.TryParse(para, out t_guide_group_id);
				if (t_guide_group_id != 0)
				{
                    GuideProxy tGuideProxy = Proxy<GuideProxy>.Instance;
                    return tGuideProxy.IsGuideGroupFinish(t_guide_group_id);
				}

				break;

			case GuideStruct.ConditionType.e_ui_opened:
				return Singleton<ViewControl>.instance.IsOpenedUI(para);

			case GuideStruct.ConditionType.e_trigger_state:

				// Para is "triggerId,state": state 1 asks that the trigger has not fired, and any
				// other nonzero state asks that it has. Example: "5,1" is true while trigger 5 is
				// untriggered, and "5,2" once it is triggered. A part count other than two, a zero
				// id or a zero state gives false.
				string[] t_ary = para.Split(',');

				if (t_ary.Length == 2)
				{
					int t_trigger_id = 0;
					int.TryParse(t_ary[0], out t_trigger_id);

					int t_state = 0;
					int.TryParse(t_ary[1], out t_state);

					if (t_trigger_id != 0 && t_state != 0)
					{
						if (t_state == 1)
						{
                            TriggerProxy tTriggerProxy = Proxy<TriggerProxy>.Instance;
                            return !tTriggerProxy.IsTriggered(t_trigger_id);
						}

						else
						{
                            TriggerProxy tTriggerProxy = Proxy<TriggerProxy>.Instance;
                            return tTriggerProxy.IsTriggered(t_trigger_id);
						}
					}
				}

				break;

			case GuideStruct.ConditionType.e_task_state:

				// Para is "taskId,state", where state 1, 2 or 3 matches not_accepted,
				// not_completed or completed; any other state, or a part count other than two,
				// gives false.
				string[] t_ary2 = para.Split(',');

				if (t_ary2.Length == 2)
				{
					int t_task_id = 0;
					int.TryParse(t_ary2[0], out t_task_id);

					int t_state = 0;
					int.TryParse(t_ary2[1], out t_state);

					NetProtocal.p_task t_info = Proxy<TaskProxy>.Instance.GetTaskInfo(t_task_id);

					if (t_state == 1)
					{
						return t_info.task_state == NetProtocal.e_task_state.not_accepted;
					}
					else if (t_state == 2)
					{
						return t_info.task_state == NetProtocal.e_task_state.not_completed;
					}
					else if (t_state == 3)
					{
						return t_info.task_state == NetProtocal.e_task_state.completed;
					}
				}

				break;

			case GuideStruct.ConditionType.e_player_state:

				// State 1 asks for an idle player traveller and any other nonzero value for a
				// non-idle one; 0 or an unparseable value gives false.
				int t_state1 = 0;
				int.TryParse(para, out t_state1);

				if (t_state1 != 0)
				{
					if (t_state1 == 1)
					{
						return Game.PVE.PVEManager.Instance.PlayerTraveller.TravellerState == Game.Graph.TravellerState.Idle;
					}

					else
					{
						return Game.PVE.PVEManager.Instance.PlayerTraveller.TravellerState != Game.Graph.TravellerState.Idle;
					}
				}

				break;

			default:
				break;
		}

		// Unknown types and every failed parse end here as false.
		return false;
	}

	/// <summary>
	/// Returns the first unfinished sub-step, or 0; 0 also while this group is in the GM skip set.
	/// The sub-steps of a skipped group are passed over, not marked finished.
	/// </summary>
	int GetNextGuideSubId()
	{
		int t_id = 0;

		for (int i = 0; i < t_sub_list.Count; i++)
		{
			if (!t_sub_list[i]._finish)
			{
				t_id = t_sub_list[i]._id;

                if (Proxy<SystemActiveProxy>.Instance.m_gm_skip_guide_group.Contains(_id))
				{
					t_id = 0;
				}
				else
				{
					break;
				}
			}
		}
		return t_id;
	}

	/// <summary>
	/// Marks every entry with this id finished and sends one c2s_guides_changed for each match.
	/// </summary>
	void FinishSub(int p_id)
	{
		for (int i = 0; i < t_sub_list.Count; i++)
		{
			if (t_sub_list[i]._id == p_id)
			{
				t_sub_list[i]._finish = true;

                GuideProxy tGuideProxy = Proxy<GuideProxy>.Instance;
                tGuideProxy.c2s_guides_changed(p_id);
			}
		}
	}

	public void GoToNextSubGuide()
	{
		// Reads back from the sub item the step that was just shown; this needs the _sub_obj
		// created by an earlier SubGuide.
		GuideSubItem t_sub_item = _sub_obj.GetComponent<GuideSubItem>();

		FinishSub(t_sub_item.GetGuideSubId());

		// Progress is saved only when the finished step asks for it.
		if (t_sub_item.IsSave())
		{
			DoSave();
		}

		int t_id = GetNextGuideSubId();

		if (t_id != 0)
		{
            Debug.Log(Singleton<CommonMsgConfig>.instance.GetString(1099) + t_id);
            t_sub_item.SetGuideSubId(t_id);
		}
		else
		{
            Debug.Log(Singleton<CommonMsgConfig>.instance.GetString(1100) + _id);

            // Is_guiding is still true here, so any CheckGuide reached while this notification is
            // handled returns early; the next group is started below instead.
            GlobalFunction.SendNotification(ENotificationIDs.guide_finish_guide_group, _id);

			t_sub_item.ClearSubGuide();

			int t_next_id = GetNextGuideGroup();

			if (t_next_id != 0)
			{
				// SetGuideGroupId reloads the config, resets Is_guiding and re-subscribes, and
				// CheckGuide then starts the next group at once if its conditions already hold.
				SetGuideGroupId(t_next_id);
				CheckGuide();
			}
			else
			{
                // End of the chain: this releases the guide lock and, for a linear group, clear
                // marks the item with -1.
                GuideProxy tGuideProxy = Proxy<GuideProxy>.Instance;
                tGuideProxy.Is_guiding = false;
				clear();
			}
		}
	}

	public void DoSave()
	{
        // While the GM system switch is on, nothing is saved.
        if (Proxy<SystemActiveProxy>.Instance.m_gm_system_active)
        {
            return;
        }

        GuideStruct.GuideSaveItem t_save = new GuideStruct.GuideSaveItem();
		t_save._group_id = _id;
		t_save._finish_sub_list = GetFinishSub();
		// Version 1 marks the entry as not yet confirmed, which GuideProxy needs before it uploads
		// the entry.
		t_save._version = 1;

		GuideProxy t_proxy = Proxy<GuideProxy>.Instance;

		// Type 1 is the linear chain; other types are saved as a one-entry non-linear batch.
		if (_cfg.Type == 1)
		{
			t_proxy.SaveLinear(t_save);
		}
		else
		{
			List<GuideStruct.GuideSaveItem> t_save_list = new List<GuideStruct.GuideSaveItem>();

			t_save_list.Add(t_save);

			t_proxy.SaveNonlinear(t_save_list);
		}
	}

	public List<int> GetFinishSub()
	{
		List<int> t_list = new List<int>();

		for (int i = 0; i < t_sub_list.Count; i++)
		{
			if (t_sub_list[i]._finish)
			{
				TDStruct.GuideSub t_sub = Singleton<GuideSubConfig>.instance.GetGuideSubCfg(t_sub_list[i]._id);

				// A finished step with Save 2 stands for the whole group, so the result becomes
				// every configured step id. Example: with Sub_id {101, 102, 103}, 101 finished
				// (Save 1) and 102 finished (Save 2), the method returns {101, 102, 103}; without
				// the Save 2 step it returns only the finished ids in config order.
				if (t_sub.Save == 2)
				{
					t_list.Clear();
					t_list.AddRange(_cfg.Sub_id);

					return t_list;
				}
				else
				{
					t_list.Add(t_sub_list[i]._id);
				}
			}
		}

		return t_list;
	}

	public void SetFinishSub(List<int> p_finish_list)
	{
		// Only adds finished flags: ids not in this group are ignored, and steps already finished
		// stay finished. The list must not be null.
		for (int i = 0; i < t_sub_list.Count; i++)
		{
			if (p_finish_list.Contains(t_sub_list[i]._id))
			{
				t_sub_list[i]._finish = true;
			}
		}
	}

	public bool IsAllFinish()
	{
		// Also true for a group with no steps and for a group in the GM skip set.
		int t_id = GetNextGuideSubId();

		return t_id == 0;
	}

	public int GetNextGuideGroup()
	{
		return _cfg.Next;
	}

	public void clear()
	{
		UnRegisterMsg();

		// Only a linear group gets the -1 id; a non-linear item keeps its id after its observers
		// are removed.
		if (_cfg.Type == 1)
		{
			_id = -1;

			gameObject.name = "linear_guide_" + _id;
		}
	}
}
