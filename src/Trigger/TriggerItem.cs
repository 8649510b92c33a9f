/*
 * Tracks trigger progress in one of two modes chosen by isGlobal. In chain mode a single current
 * trigger walks forward through TriggerConfig between rangeStart and rangeEnd. In global mode a
 * pool of triggers is built from the config's global list, leaving out ids already saved.
 * CheckTrigger evaluates a trigger's conditions through a table of check functions keyed by
 * TriggerType, then sets isExecuting and hands the trigger to TriggerMsgProxy. OnTriggerCompleted
 * clears that flag once the completion condition passes, and SetNextTrigger advances the chain or
 * retires a saved global trigger; Init or SetCurProgress must run first because they build the
 * function tables.
 */
using System;
using System.Collections.Generic;
using Game.PVE;
using NetProtocal;
using TDStruct;
using UnityEngine;

namespace Trigger
{
	public class TriggerItem
	{
		public int id;
		public int rangeStart;
		public int rangeEnd;
		public bool isGlobal;

		private TriggerInfo _curTrigger;
		/// <summary>
		/// When nothing is set, the getter falls back to config entry 0; CheckTrigger and
		/// OnTriggerCompleted treat id 0 as having no trigger.
		/// </summary>
		public TriggerInfo CurTrigger
		{
			get
			{
				if (_curTrigger == null)
				{
					_curTrigger = Singleton<TriggerConfig>.instance.GetInfo(0);
				}
				return _curTrigger;
			}
			set
			{
				_curTrigger = value;
			}
		}
		
		private List<int> _alreadyTriggered = new List<int>();

		public List<int> AlreadyTriggered
		{
			get
			{
				return _alreadyTriggered;
			}
			// Replacing the list also drops every pooled trigger whose id it contains, removing
			// only the first match per id; ids with no match are ignored.
			set
			{
				_alreadyTriggered = value;
				for (int i = 0; i < _alreadyTriggered.Count; i++)
				{
					int index = _curTriggers.FindIndex(info => { return info.id == _alreadyTriggered[i]; });
					if (index != -1)
					{
						_curTriggers.RemoveAt(index);
					}
				}
			}
		}

		/// <summary>
		/// Candidate pool, used only in global mode; it is filled by SetCurProgress(List) or the
		/// Add methods.
		/// </summary>
		private List<TriggerInfo> _curTriggers = new List<TriggerInfo>();
		
		/// <summary>
		/// Both tables are indexed directly, so a condition whose type has no registered function
		/// throws KeyNotFoundException.
		/// </summary>
		private Dictionary<TriggerType, Func<TriggerType, Condition, object, bool>> _checkFuncDic;
		private Dictionary<TriggerType, Func<Condition, object, bool>> _completedFuncDic;
		/// <summary>
		/// Set when a trigger fires and cleared on completion; while set, further firing is blocked
		/// or short-circuited.
		/// </summary>
		public bool isExecuting;

		/// <summary>
		/// A progress of 0 starts the chain at rangeStart; any other value is the id last reached,
		/// and the trigger after it up to rangeEnd becomes current.
		/// </summary>
		public void SetCurProgress(int progress)
		{
			if (_checkFuncDic == null)
			{
				InitCheckFunc();
				InitCompletedFunc();
			}
			
			if (progress == 0)
			{
				_curTrigger = Singleton<TriggerConfig>.instance.GetInfo(rangeStart);
			}
			else
			{
				_curTrigger = Singleton<TriggerConfig>.instance.GetNextInfo(progress, rangeEnd);
				// Past the last trigger of the chain, the track is left as SetNextTrigger leaves it.
				if (_curTrigger == null && Singleton<TriggerConfig>.instance.GetInfo(progress).id == progress)
				{
					_curTrigger = Singleton<TriggerConfig>.instance.GetInfo(progress);
					SetNextTrigger();
				}
			}
			
			isExecuting = false;
		}

		/// <summary>
		/// The caller's list is stored as is, so ids saved later by SetNextTrigger are added to
		/// that same list.
		/// </summary>
		public void SetCurProgress(List<int> progress)
		{
			if (_checkFuncDic == null)
			{
				InitCheckFunc();
				InitCompletedFunc();
			}
			
			_alreadyTriggered = progress;

			_curTriggers = new List<TriggerInfo>();
			var list = Singleton<TriggerConfig>.instance.GetGlobalList();
			for (int i = 0; i < list.Count; i++)
			{
				var cfg = list[i];

				if (_alreadyTriggered.Contains(cfg.Id))
				{
					continue;
				}

				_curTriggers.Add(Singleton<TriggerConfig>.instance.CfgToInfo(cfg));
			}
				
			isExecuting = false;
		}

		public void Init()
		{
			_alreadyTriggered = new List<int>();
			_curTriggers = new List<TriggerInfo>();
			InitCheckFunc();
			InitCompletedFunc();
		}

		public void AddTriggerInfo(TriggerInfo info)
		{
			_curTriggers.Add(info);
		}

		public void AddTriggerInfoList(List<TriggerInfo> list)
		{
			_curTriggers.AddRange(list);
		}

		public void RemoveTriggerInfo(int triggerId)
		{
			var index = _curTriggers.FindIndex(info => { return info.id == triggerId; });
			if(index > -1)
				_curTriggers.RemoveAt(index);
		}

		public TriggerInfo GetTriggerInfo(int triggerId)
		{
			return _curTriggers.Find(info => { return info.id == triggerId; });
		}
		
		public void ClearAllTrigger()
		{
			_curTriggers.Clear();
		}
		
		private void InitCheckFunc()
		{
			_checkFuncDic = new Dictionary<TriggerType, Func<TriggerType, Condition, object, bool>>();
			_checkFuncDic[TriggerType.Node] = CheckNode;
			_checkFuncDic[TriggerType.Battle] = CheckBattle;
			_checkFuncDic[TriggerType.Story] = CheckStory;
			_checkFuncDic[TriggerType.Killed] = CheckKilled;
			_checkFuncDic[TriggerType.ReceiveSocketMSG] = CheckReceiveSocketMSG;
			_checkFuncDic[TriggerType.MainThreadProgress] = CheckTriggerProgress;
			_checkFuncDic[TriggerType.TaskState] = CheckTaskState;
			_checkFuncDic[TriggerType.TrialState] = CheckTrialState;
			_checkFuncDic[TriggerType.WonderlandState] = CheckWonderlandState;
			_checkFuncDic[TriggerType.False] = CheckFalse;
		}

		#region CheckFunc
		/// <summary>
		/// A null obj counts as 0: with int_1 = 3, obj 3 passes and null fails; a boxed value that
		/// is not an int throws on the cast.
		/// </summary>
		bool CheckNode(TriggerType tt, Condition condition, object obj)
		{
			return condition.int_1 == (obj == null ? 0 : (int)obj);
		}

		/// <summary>
		/// Passes for any Battle event, whatever the condition holds.
		/// </summary>
		bool CheckBattle(TriggerType tt, Condition condition, object obj)
		{
			return tt == TriggerType.Battle;
		}

		bool CheckStory(TriggerType tt, Condition condition, object obj)
		{
			return tt == TriggerType.Story;
		}

		/// <summary>
		/// Passes only when no attachment listed in intarr still exists in PVEManager; an empty
		/// intarr passes.
		/// </summary>
		bool CheckKilled(TriggerType tt, Condition condition, object obj)
		{
			for (int i = 0; i < condition.intarr.Length; i++)
			{
				if (PVEManager.Instance.GetAttachment(condition.intarr[i]) != null)
				{
					return false;
				}
			}

			return true;
		}
		
		bool CheckReceiveSocketMSG(TriggerType tt, Condition condition, object obj)
		{
			SocketMSGType messageType = (SocketMSGType)condition.intarr[0];
			NetProtocal.serviceNo serKey = (NetProtocal.serviceNo)condition.intarr[1];
			bool result = false;

			return result;
		}

		/// <summary>
		/// intarr[0] below 5 selects a chain track, which passes when its progress lies in
		/// (intarr[1], intarr[2] + 1]; with {1, 10, 12} progress 11 to 13 passes while 10 and 14
		/// fail. Otherwise it passes when intarr[1] is among that type's saved global ids.
		/// </summary>
		bool CheckTriggerProgress(TriggerType tt, Condition condition, object obj)
		{
			var triggerType = condition.intarr[0];
			var progress = condition.intarr[1];

			if (triggerType < 5)
			{
				var progressLimit = condition.intarr[2] + 1;
				var curProgress = Proxy<TriggerProxy>.Instance.GetCurrentProgress(triggerType);
				return curProgress > progress && curProgress <= progressLimit;
			}

			var list = Proxy<TriggerProxy>.Instance.GetGlobalAlreadyTriggered(triggerType);
			if (list == null)
			{
				return false;
			}
			
			return list.IndexOf(progress) != -1;
		}

		bool CheckTaskState(TriggerType tt, Condition condition, object obj)
		{
			var taskId = condition.intarr[0];
			var taskState = condition.intarr[1];
			
			return Proxy<TaskProxy>.Instance.IsTaskStateFinished(new NetProtocal.p_task(){task_id = taskId, task_state = (NetProtocal.e_task_state)taskState});
		}
		
		bool CheckTrialState(TriggerType tt, Condition condition, object obj)
		{
			if (tt == TriggerType.TrialState)
			{
				int type = condition.intarr[0];
				return Singleton<CTrialManager>.instance.CheckTrialEntered(type);
			}
			return false;
		}
		
		/// <summary>
		/// intarr[1] equal to 1 asks whether the chapter was entered; any other value asks whether
		/// it was finished.
		/// </summary>
		bool CheckWonderlandState(TriggerType tt, Condition condition, object obj)
		{
			if (tt == TriggerType.WonderlandState)
			{
				int chapterId = condition.intarr[0];
				if (condition.intarr[1] == 1)
					return Proxy<WonderlandProxy>.Instance.IsWonderlandEntered(chapterId);
				return Proxy<WonderlandProxy>.Instance.IsWonderlandFinished(chapterId);
			}
			return false;
		}
		
		/// <summary>
		/// Used by the placeholder SetNextTrigger builds past the chain's end, so that trigger can
		/// never fire.
		/// </summary>
		bool CheckFalse(TriggerType tt, Condition condition, object obj)
		{
			return false;
		}
		#endregion

		/// <summary>
		/// Only Story and Battle have completion handlers.
		/// </summary>
		private void InitCompletedFunc()
		{
			_completedFuncDic = new Dictionary<TriggerType, Func<Condition, object, bool>>();
			_completedFuncDic[TriggerType.Story] = OnCompletedStory;
			_completedFuncDic[TriggerType.Battle] = OnCompletedBattle;
		}

		/// <summary>
		/// isExecuting is cleared here only when a value arrives, even if it does not match int_1;
		/// a null obj is compared as 0.
		/// </summary>
		bool OnCompletedStory(Condition condition, object obj)
		{
			if (obj != null)
			{
				isExecuting = false;
			}
			return condition.int_1 == (obj == null ? 0 : (int) obj);
		}
		
		
		/// <summary>
		/// Clears isExecuting before comparing, so the flag drops even when the battle result does
		/// not match.
		/// </summary>
		bool OnCompletedBattle(Condition condition, object obj)
		{
				isExecuting = false;
			return condition.int_1 == (obj == null ? 0 : (int) obj);
		}

		/// <summary>
		/// Bubble messages finish when the player leaves the node, without any completion event.
		/// </summary>
		public void CompleteTriggerByNodeLeave()
		{
			if (_curTrigger != null)
			{
				if (_curTrigger.msg == MessageType.BubbleStory || _curTrigger.msg == MessageType.BubbleFunction)
				{
					isExecuting = false;
				}
			}
		}

		/// <summary>
		/// While a trigger is executing this reports true without checking anything. In global mode
		/// the first pooled trigger that passes, in list order, becomes current.
		/// </summary>
		public bool CheckTrigger(TriggerType tt, object obj)
		{
			if (isExecuting)
			{
				return true;
			}
			
			bool bIsComplete = false;
			
			if (isGlobal)
			{
				for (int i = 0; i < _curTriggers.Count; i++)
				{
					var info = _curTriggers[i];
					bIsComplete = CheckTriggerConditions(tt, obj, info);
					if (bIsComplete)
					{
						_curTrigger = info;
						break;
					}
				}
			}
			else
			{
				if (_curTrigger == null || _curTrigger.id == 0)
				{
					return false;
				}

				bIsComplete = CheckTriggerConditions(tt, obj, null);
			}
			
			if (bIsComplete)
			{
				isExecuting = true;
				Proxy<TriggerMsgProxy>.Instance.OnTrigger(_curTrigger, obj);

				return true;
			}

			return false;
		}

		public bool CheckTrigger(int triggerId, TriggerType tt, object obj)
		{
			// && binds before ||, so this blocks a chain item while executing, or a global item
			// whose executing trigger is saved; a chain item never fires through this overload, as
			// bIsComplete stays false.
			if (isExecuting && !isGlobal || isExecuting && isGlobal && _curTrigger != null && _curTrigger.isSave )
			{
				return false;
			}
			
			bool bIsComplete = false;

			if (isGlobal)
			{
				for (int i = 0; i < _curTriggers.Count; i++)
				{
					if (_curTriggers[i].id == triggerId)
					{
						var info = _curTriggers[i];
						// A trigger with a null or empty condition list fires as soon as its id is
						// requested.
						if (info.triggerConditions == null || info.triggerConditions.Count == 0)
						{
							bIsComplete = true;
						}
						else
						{
							bIsComplete = CheckTriggerConditions(tt, obj, info);
						}
						if (bIsComplete)
						{
							_curTrigger = info;
							break;
						}
					}
				}
			}
			
			if (bIsComplete)
			{
				isExecuting = true;
				Proxy<TriggerMsgProxy>.Instance.OnTrigger(_curTrigger, obj);

				return true;
			}

			return false;
			
		}
		
		public bool CheckTriggerConditions(TriggerType tt, object obj, TriggerInfo triggerInfo = null)
		{
			if (triggerInfo == null)
			{
				triggerInfo = _curTrigger;
			}

			if (triggerInfo == null)
			{
				return false;
			}

			var conds = triggerInfo.triggerConditions;
			if (conds.Count == 0)
			{
				return true;
			}

			Condition condition;
			var results = new bool[conds.Count];
			for (int i = 0; i < conds.Count; i++)
			{
				condition = conds[i];
				// The event's obj goes only to conditions of the same type; the rest receive null,
				// so CheckNode, for example, compares against 0.
				results[i] = _checkFuncDic[condition.type].Invoke(tt, condition, condition.type == tt ? obj : null);
			}
			
			// One condition is returned directly; with more, the trigger's expression combines the
			// results by index.
			if (results.Length == 1)
			{
				return results[0];
			}
			
			bool bResult = Singleton<ExpressionParser>.instance.Parse(triggerInfo.expression, results);
			
			return bResult;

		}

		/// <summary>
		/// Only the first completion condition is checked; a trigger without any completes
		/// immediately.
		/// </summary>
		public bool OnTriggerCompleted(TriggerType tt, object obj = null)
		{
			if(_curTrigger == null || _curTrigger.id == 0)
			{
				return false;
			}
				
			if (!isExecuting)
			{
				return false;
			}

			if (_curTrigger.completeConditions != null && _curTrigger.completeConditions.Count > 0)
			{
				var condition = _curTrigger.completeConditions[0];
				bool bResult = _completedFuncDic[condition.type].Invoke(condition, condition.type == tt ? obj : null);
				if (!bResult)
				{
					return false;
				}
			}
			isExecuting = false;

			return true;
		}

		/// <summary>
		/// _curTrigger must be set, since both branches dereference it. A saved global trigger is
		/// recorded and leaves the pool; an unsaved one stays and can fire again.
		/// </summary>
		public void SetNextTrigger()
		{

			if (isGlobal)
			{
				if (_curTrigger.isSave)
				{
					_alreadyTriggered.Add(_curTrigger.id);
					var index = _curTriggers.FindIndex(info => { return info.id == _curTrigger.id; });
					if (index == -1)
					{
						return;
					}
					_curTriggers.RemoveAt(index);
				}
			}
			else
			{
				var id = _curTrigger.id;
				_curTrigger = Singleton<TriggerConfig>.instance.GetNextInfo(_curTrigger.id, rangeEnd);
				// Past the chain's end a placeholder with id + 1 is built, say 26 after 25, whose
				// False condition keeps the track halted while its nonzero id keeps CheckTrigger
				// from returning early.
				if (_curTrigger == null)
				{
					_curTrigger = new TriggerInfo
					{
						id = id + 1,
						triggerConditions = new List<Condition>() { new Condition() { type = TriggerType.False } },
						expression = string.Empty,
						msg = MessageType.none,
						param = string.Empty,
						isSave = false,
						next = 0,
						scene_monster_id = 0,
						completeConditions = new List<Condition>(),
					};
					Debug.Log(Singleton<CommonMsgConfig>.instance.GetString(51));
				}
			}
		}

		/// <summary>
		/// Returns to config entry 0, which the chain checks treat as no trigger, and empties both
		/// lists in place.
		/// </summary>
		public void Reset()
		{
			_curTrigger = Singleton<TriggerConfig>.instance.GetInfo(0);
			isExecuting = false;
			_curTriggers.Clear();
			_alreadyTriggered.Clear();
		}
	}
}
