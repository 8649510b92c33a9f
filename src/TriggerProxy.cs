/*
 * Tracks trigger progress across seven threads, each owning a fixed id range. Threads 0 to 4 are
 * sequential: each has one current trigger, and an id counts as passed once the current id is past
 * it. Threads 5 and 6 are global and keep a list of ids already fired, and the dynamic helpers add
 * triggers to thread 6 by default. Callers check triggers by type or id. OnTriggerCompleted
 * advances the thread whose current trigger completed, saves progress and chains to the next
 * check, and Clear resets every thread.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class TriggerProxy : Proxy<TriggerProxy>
{
    /// <summary>
    /// Indexes into triggers that name the two global threads; progress on dynamicThread is never
    /// saved.
    /// </summary>
    public const int globalThread = 5;
    public const int dynamicThread = 6;

    /// <summary>
    /// Equals rangeStart of thread 5, the first global id.
    /// </summary>
    public const int globalStart = 1000000;

    public readonly List<int> wonderlandExit = new List<int>() { 792, 1060 };

    public const int cTrialExit = 563;
    //解锁系统功能的指引列表
    public readonly int[] unlockTriggerIdList = { 1, 30, 50, 100, 1020010, 250, 460, 300 };

    /// <summary>
    /// Ranges do not overlap and are searched in order, so an id maps to at most one thread. Ids
    /// below 1, and ids from 500000 to 999999, map to none. Example: 250 falls in thread 0, and
    /// 1020010 falls in thread 5.
    /// </summary>
    private readonly Trigger.TriggerItem[] triggers = new Trigger.TriggerItem[] { 
        new Trigger.TriggerItem() { id = 0, rangeStart = 1, rangeEnd = 99999 },
        new Trigger.TriggerItem() { id = 1, rangeStart = 100000, rangeEnd = 199999 },
        new Trigger.TriggerItem() { id = 2, rangeStart = 200000, rangeEnd = 299999 },
        new Trigger.TriggerItem() { id = 3, rangeStart = 300000, rangeEnd = 399999 },
        new Trigger.TriggerItem() { id = 4, rangeStart = 400000, rangeEnd = 499999 },
        new Trigger.TriggerItem() { id = 5, rangeStart = 1000000, rangeEnd = 99999999, isGlobal = true},
        new Trigger.TriggerItem() { id = 6, rangeStart = 100000000, rangeEnd = int.MaxValue, isGlobal = true }
    };

    /// <summary>
    /// 是否在进行触发判定
    /// </summary>
    public bool IsExecuting
    {
        // Only sequential threads count; an executing global thread does not make this true.
        get
        {
            for (int i = 0; i < triggers.Length; i++)
            {
                var trigger = triggers[i];
                if (trigger.isGlobal)
                {
                    continue;
                }
                if (trigger.isExecuting)
                {
                    return true;
                }
            }
            return false;
        }
    }
    /// <summary>
    /// 获取线程下正在执行触发的Id
    /// </summary>
    public Trigger.TriggerItem GetTriggerThread(int threadIndex)
    {
        return triggers[threadIndex];
    }
    /// <summary>
    /// 获取线程下已经执行过的触发id
    /// </summary>
    public List<int> GetGlobalAlreadyTriggered(int triggerIndex = globalThread)
    {
        return triggers[triggerIndex].AlreadyTriggered;
    }

    /// <summary>
    /// 设置线程下已经执行列表
    /// </summary>
    public void SetGlobalAreadyTriggered(List<int> triggerList, int triggerIndex = globalThread)
    {
        triggers[triggerIndex].AlreadyTriggered = triggerList;
    }

    /// <summary>
    /// 获取线程下 执行的 触发信息
    /// </summary>

    public Trigger.TriggerInfo GetThreadTriggerInfo(int threadIndex)
    {
        return triggers[threadIndex].CurTrigger;
    }

    /// <summary>
    /// Returns int.MaxValue when the thread has no current trigger, so any id compares below it.
    /// </summary>
    public int GetCurrentProgress(int triggerIndex = 0)
    {
        if (triggers[triggerIndex].CurTrigger == null)
        {
            return int.MaxValue;
        }
        return triggers[triggerIndex].CurTrigger.id;
    }

    /// <summary>
    /// Keeps at most one id per thread: the first id in list order whose thread's current trigger
    /// id is at or below it. Example: with thread 0 at 200, the list [250, 300] returns [250]. Ids
    /// outside every range are dropped.
    /// </summary>
    public List<int> GetNearestTrigger(List<int> list)
    {
        List<int> re = new List<int>();
        if (list == null)
        {
            return re;
        }
        int trigger;
        Trigger.TriggerItem item;
        List<int> records = new List<int>(triggers.Length);
        for (int i = 0;i < list.Count;++i)
        {
            trigger = list[i];
            for (int j = 0; j < triggers.Length; ++j)
            {
                item = triggers[j];
                if (trigger >= item.rangeStart && trigger <= item.rangeEnd)
                {
                    if (item.CurTrigger.id <= trigger && !records.Contains(j))
                    {
                        records.Add(j);
                        re.Add(trigger);
                    }
                    break;
                }
            }
        }
        return re;
    }
    /// <summary>
    /// 判断某触发是否已经触发过
    /// </summary>
    public bool IsTriggered(int triggerId)
    {
        // Global threads answer from their fired list. Sequential threads count an id as passed
        // when the current id is greater, so with a current id of 300, id 250 is triggered and 300
        // is not. An id in no range, including 0, gives false.
        var item = GetTriggerThreadById(triggerId);
        if (item == null)
        {
            return false;
        }
        if (item.isGlobal)
        {
            return item.AlreadyTriggered.IndexOf(triggerId) > -1;
        }
        return item.CurTrigger.id > triggerId;
    }

    /// <summary>
    /// Linear scan over the ranges; returns null for an id no thread covers.
    /// </summary>
    public Trigger.TriggerItem GetTriggerThreadById(int triggerId)
    {
        for (int i = 0; i < triggers.Length; i++)
        {
            var trigger = triggers[i];
            if (triggerId >= trigger.rangeStart && triggerId <= trigger.rangeEnd)
            {
                return trigger;
            }
        }
        return null;
    }

    /// <summary>
    /// 判断某些触发是否已经触发过
    /// </summary>
    public bool[] IsTriggered(List<int> list, int triggerIndex = 0)
    {
        var result = new bool[list.Count];
        for (int i = 0; i < list.Count; i++)
        {
            result[i] = true;
        }
        return result;
    }

    #region 初始化

    /// <summary>
    /// 【新手指引】
    /// </summary>
    public override void Init()
    {
        triggers[6].Init();
    }
    #endregion

    /// <summary>
    /// 触发条件结点
    /// </summary>
    /// <returns></returns>
    public bool CheckTrigger(TDStruct.TriggerType tt = TDStruct.TriggerType.none, object obj = null)
    {
        
        // Tries only sequential threads, in index order, and stops at the first that fires, so a
        // lower thread takes precedence.
        for (int i = 0; i < triggers.Length; i++)
        {
            var trigger = triggers[i];
            if (trigger.isGlobal)
            {
                continue;
            }
            if (trigger.CheckTrigger(tt, obj))
            {
                return true;
            }
        }
        return false;
    }

    public bool CheckTrigger(int triggerId, TDStruct.TriggerType tt = TDStruct.TriggerType.none, object obj = null)
    {
        // Id 0 is never checked. A global thread tests the given id directly, while a sequential
        // thread fires only when that id is its current trigger. Either success also runs
        // EnableClick.
        if (triggerId == 0)
        { 
            return false;
        }
        var trigger = GetTriggerThreadById(triggerId);
        if (trigger == null)
        {
            return false;
        }
        if (trigger.isGlobal)
        {
            if (trigger.CheckTrigger(triggerId, tt, obj))
            {
                EnableClick(tt);
                return true;
            }
        }
        else
        {
            if (trigger.CurTrigger.id == triggerId)
            {
                if (trigger.CheckTrigger(tt, obj))
                {
                    EnableClick(tt);
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// For battle, story and node triggers, raises the wait counter and lowers it again after 0.5
    /// seconds, keeping the Add and Sub calls paired.
    /// </summary>
    private void EnableClick(TDStruct.TriggerType tt)
    {
        if (tt == TDStruct.TriggerType.Battle
            || tt == TDStruct.TriggerType.Story
            || tt == TDStruct.TriggerType.Node)
        {
            Main.AddWaitOther();
            TimerManager.instance.AddTimerAction(0.5f, a =>
            {
                Main.SubWaitOther();
            });
        }
    }

    /// <summary>
    /// Stops at the first id that fires, so later ids in the list are not checked.
    /// </summary>
    public bool CheckTrigger(List<int> triggerList, TDStruct.TriggerType tt = TDStruct.TriggerType.none, object obj = null)
    {
        for (int i = 0; i < triggerList.Count; ++i)
        {
            if (CheckTrigger(triggerList[i], tt, obj))
            {
                return true;
            }
        }
        
        return false;
    }

    /// <summary>
    /// Collects ids whose conditions pass without firing them. Ids of 0, and sequential ids that
    /// are not their thread's current trigger, are skipped. A passing id in thread 0 is returned
    /// through mainTrigger and ends the scan, so the list holds only passing ids found before it.
    /// </summary>
    public List<int> GetListCanTrigger(List<int> triggerList, out int mainTrigger, TDStruct.TriggerType tt = TDStruct.TriggerType.none, object obj = null)
    {
        List<int> ret = new List<int>();
        mainTrigger = 0;
        for (int i = 0; i < triggerList.Count; ++i)
        {
            int trigger = triggerList[i];
            if (trigger == 0)
            {
                continue;
            }
            var item = GetTriggerThreadById(trigger);
            if (!item.isGlobal && item.CurTrigger.id != trigger)
            {
                continue;
            }
            Trigger.TriggerInfo triggerInfo = Trigger.TriggerConfig.instance.GetInfo(trigger);
            bool state = item.CheckTriggerConditions(tt, obj, triggerInfo);
            if (state)
            {
                if (item.id == 0)
                {
                    mainTrigger = trigger;
                    break;
                }
                ret.Add(trigger);
                
            }
        }
        return ret;
    }


    /// <summary>
    /// 触发完成action,服务器触发条件完成(比如战斗结束)后回调此函数。
    /// </summary>
    /// <param name="tt"></param>
    /// <param name="obj"></param>
    /// <returns></returns>
    public void OnTriggerCompleted(TDStruct.TriggerType tt = TDStruct.TriggerType.none, object obj = null)
    {
        // Only the first thread whose current trigger reports completion is processed; the loop
        // breaks after it.
        int next = 0;
        int triggerId = 0;
        for (int i = 0; i < triggers.Length; i++)
        {
            var trigger = triggers[i];
            if (trigger.CurTrigger == null)
            {
                continue;
            }
            // The id and next are read before SetNextTrigger replaces the current trigger, so
            // saving, the unlock check and chaining all use the completed trigger's values.
            triggerId = trigger.CurTrigger.id;
            next = trigger.CurTrigger.next;
            if (trigger.OnTriggerCompleted(tt, obj))
            {
                SaveProgress(triggerId, i);
                trigger.SetNextTrigger();

                //奖励
                RewardProxy.Instance.c2s_pve_battle_reward();

                // Runs after SetNextTrigger but uses the saved id, so the task check receives the
                // completed trigger's id.
                Proxy<TaskProxy>.Instance.CheckTask(0,TaskConditionType.trigger, triggerId);
                // Only thread 0 completions send graph_on_trigger_updated.
                if (i == 0)
                {
                    GlobalFunction.SendNotification(ENotificationIDs.graph_on_trigger_updated);
                }
                if (Array.Exists(unlockTriggerIdList, tTriggerId => tTriggerId == triggerId))
                {
                    GlobalFunction.SendNotification(ENotificationIDs.system_active_trigger_complete);
                }

                // A positive next id is checked directly; otherwise every sequential thread is
                // checked for the same type and object.
                if (next  > 0)
                {
                    CheckTrigger(next, tt, obj);
                }
                else
                {
                    CheckTrigger(tt, obj);
                }
                break;
            }
        }

    }

    //节点离开后完成触发
    public void CompleteTriggerByNodeLeave()
    {
        // Forwards to every thread, global ones included.
        for (int i = 0; i < triggers.Length; ++i)
        {
            var trigger = triggers[i];
            trigger.CompleteTriggerByNodeLeave();
        }
    }


    /// <summary>
    /// The dynamic trigger helpers default to thread 6 but accept any index into triggers.
    /// </summary>
    public void AddDynamicTrigger(Trigger.TriggerInfo info, int triggerIndex = 6)
    {
        triggers[triggerIndex].AddTriggerInfo(info);
    }

    public void AddDynamicTriggerList(List<Trigger.TriggerInfo> list, int triggerIndex = 6)
    {
        triggers[triggerIndex].AddTriggerInfoList(list);
    }

    public void RemoveDynamicTrigger(int triggerId, int triggerIndex = 6)
    {
        triggers[triggerIndex].RemoveTriggerInfo(triggerId);
    }

    public Trigger.TriggerInfo GetTriggerInfo(int triggerId, int triggerIndex = 6)
    {
        return triggers[triggerIndex].GetTriggerInfo(triggerId);
    }

    public void ClearAllDynamicTrigger(int triggerIndex = 6)
    {
        triggers[triggerIndex].ClearAllTrigger();
    }

    /// <summary>
    /// 保存到本地
    /// </summary>
    /// <param name="triggerId"></param>
    /// <param name="triggerIndex"></param>
    private void SaveProgress(int triggerId, int triggerIndex)
    {
        // Dynamic thread progress is not saved at all. Other threads always save the PVE scene
        // info, and a global trigger with isSave false stops after that. The rest are saved to
        // SQLite, and only non-battle triggers are also uploaded.
        if (triggerIndex == dynamicThread)
        {
            return;
        }
        Game.PVE.PVEProxy.Instance.SavePveSceneInfo();
        
        var info = Trigger.TriggerConfig.instance.GetInfo(triggerId);
        if (triggerIndex == globalThread && !info.isSave)
        {
            return;
        }
        SqliteProxy.Instance.SaveTrigger(triggerId, triggerIndex);
        if (info.msg == Trigger.MessageType.Battle)
        {
            return;
        }
        RewardProxy.Instance.c2s_upload_pve(new List<int>() { triggerId });
    }

    public override void Clear()
    {
        for (int i = 0; i < triggers.Length; i++)
        {
            triggers[i].Reset();
        }
    }
}
