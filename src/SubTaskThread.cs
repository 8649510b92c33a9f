/*
 * Tracks side tasks, any number at once, in ProgressDic keyed by task id, with three id lists
 * indexing the not_accepted, not_completed and completed ones. Init loads the server's progress,
 * and ReceiveTask, AcceptTask and CheckTask move tasks forward. Every state change goes through
 * ChageTaskState, which keeps the lists in step with the record, fires the TaskState trigger check
 * and sends the record through TaskProxy. Records in not_received are kept only in the dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NetProtocal;
using TDStruct;
using UnityEngine;

internal class SubTaskThread : BaseTaskThread
{
    Dictionary<int, p_task> ProgressDic = new Dictionary<int, p_task>();
    List<int> notAccetpedList = new List<int>();
    List<int> notCompletedList = new List<int>();
    List<int> completedList = new List<int>();
    public SubTaskThread() : base()
    {

    }

    /// <summary>
    /// Puts each id into the list for its state and stores the record. Records in other states,
    /// such as not_received, are stored but listed nowhere.
    /// </summary>
    public void Init(List<p_task> progress)
    {
        for (int i = 0; i < progress.Count; i++)
        {
            p_task info = progress[i];
            switch (info.task_state)
            {
                case e_task_state.not_accepted:
                    notAccetpedList.Add(info.task_id);
                    break;
                case e_task_state.not_completed:
                    notCompletedList.Add(info.task_id);
                    break;
                case e_task_state.completed:
                    completedList.Add(info.task_id);
                    break;
            }
            ProgressDic[info.task_id] = info;
        }
    }

    /// <summary>
    /// Returns the stored record, or else a new unstored not_received record when TaskConfig knows
    /// the id, or else null after logging.
    /// </summary>
    public p_task GetTaskInfo(int taskId)
    {
        p_task taskInfo;
        ProgressDic.TryGetValue(taskId, out taskInfo);
        if (taskInfo == null)
        {
            Task task = TaskConfig.instance.Get(taskId);
            if (task == null)
            {
                Debug.Log(CommonMsgConfig.instance.GetString(1126) + taskId);
                return taskInfo;
            }
            taskInfo = new p_task() { task_id = taskId, task_state = e_task_state.not_received };
        }
        return taskInfo;
    }

    public bool IsTaskStateFinished(p_task taskInfo)
    {
        p_task task;
        // Without a stored record this is false. Otherwise the stored state must be at or past the
        // given one in enum order.
        if (!ProgressDic.TryGetValue(taskInfo.task_id, out task))
            return false;
        return task.task_state >= taskInfo.task_state;
    }

    public List<p_task> GetProgress()
    {
        // Returns a new list of the records rather than the dictionary's live view.
        return ProgressDic.Values.ToList();
    }

    public override void CheckTask(int taskId = 0, TaskConditionType type = TaskConditionType.none, object obj = null)
    {
        p_task info;
        if (taskId == 0)
        {
            // Iterates over a copy because ChageTaskState removes completed ids from
            // notCompletedList during the loop.
            List<int> pendingIds = new List<int>(notCompletedList);
            for (int i = 0; i < pendingIds.Count; i++)
            {
                ProgressDic.TryGetValue(pendingIds[i], out info);
                if (info == null || info.task_state != e_task_state.not_completed)
                    continue;
                if (CheckCompleteTask(info))
                    ChageTaskState(info, e_task_state.completed);
            }
        }
        else
        {
            // A specific id must already be stored; an unknown id is logged as an error and
            // nothing changes.
            ProgressDic.TryGetValue(taskId, out info);
            if (info == null)
            {
                Debug.LogError(CommonMsgConfig.instance.GetString(1127) + taskId);
                return;
            }
            if (info.task_state == e_task_state.not_completed && CheckCompleteTask(info))
                ChageTaskState(info, e_task_state.completed);
        }
    }

    public p_task ReceiveTask(int taskId)
    {
        p_task info = null;
        // The first call for an id stores a not_received record, so the task is tracked even if
        // its accept conditions fail, and later calls retry them.
        if (!ProgressDic.TryGetValue(taskId, out info))//没有接收过
        {
            info = new p_task() { task_id = taskId, task_state = e_task_state.not_received };
            ProgressDic.Add(taskId, info);
        }

        if (info.task_state == e_task_state.not_received && CheckReceiveTask(info))
            ChageTaskState(info, e_task_state.not_accepted);

        return info;
    }
    bool CheckReceiveTask(p_task info)
    {
        bool[] bs = new bool[info.acceptCondList.Count];
        for (int i = 0; i < info.acceptCondList.Count; i++)
        {
            p_task.Condition cond = info.acceptCondList[i];
            // Condition checks on this path never receive an event object.
            bs[i] = _checkAcceptFuncDic[cond.type](info, cond, null);
        }
        if (bs.Length == 1)
            return bs[0];
        else
        {
            bool r = Trigger.ExpressionParser.instance.Parse(info.Cfg.Accept_expression, bs);
            return r;
        }
    }

    bool CheckCompleteTask(p_task info)
    {
        bool[] bs = new bool[info.finishCondList.Count];
        for (int i = 0; i < info.finishCondList.Count; i++)
        {
            p_task.Condition cond = info.finishCondList[i];
            bs[i] = _checkCompleteFuncDic[cond.type](info, cond, null);
        }
        if (bs.Length == 1)
            return bs[0];
        else
        {
            bool r = Trigger.ExpressionParser.instance.Parse(info.Cfg.Finish_expression, bs);
            return r;
        }
    }

    /// <summary>
    /// Moves a stored task to not_completed whatever its current state. An unknown id returns null
    /// and changes nothing.
    /// </summary>
    public p_task AcceptTask(int taskId)
    {
        p_task info;
        if (ProgressDic.TryGetValue(taskId, out info))
            ChageTaskState(info, e_task_state.not_completed);
        return info;
    }

    void ChageTaskState(p_task info, e_task_state state)
    {
        // The id is first removed from the list for the old state, so through this path the record
        // ends up listed under its new state only.
        switch (info.task_state)
        {
            case e_task_state.not_accepted:
                notAccetpedList.Remove(info.task_id);
                break;
            case e_task_state.not_completed:
                notCompletedList.Remove(info.task_id);
                break;
            case e_task_state.completed:
                completedList.Remove(info.task_id);
                break;
        }
        info.task_state = state;
        switch (info.task_state)
        {
            case e_task_state.not_accepted:
                // The IndexOf checks keep an id from being added twice, and the trigger check runs
                // only when the id is newly added.
                if (notAccetpedList.IndexOf(info.task_id) == -1)
                    notAccetpedList.Add(info.task_id);
                break;
            case e_task_state.not_completed:
                if (notCompletedList.IndexOf(info.task_id) == -1)
                {
                    notCompletedList.Add(info.task_id);
                    Proxy<TriggerProxy>.Instance.CheckTrigger(TDStruct.TriggerType.TaskState, null);
                }
                break;
            case e_task_state.completed:
                if (completedList.IndexOf(info.task_id) == -1)
                {
                    completedList.Add(info.task_id);
                    Proxy<TriggerProxy>.Instance.CheckTrigger(TDStruct.TriggerType.TaskState, null);
                }
                // Completion also opens the news notification and, when the config has a reward
                // template, the reward panel.
                ShowNotifiy(info);
                if (info.Cfg.Reward_template_id > 0)
                    ShowReward(info.Cfg.Reward_template_id);
                break;
        }
        // Every state change, including the one to not_accepted, is sent through
        // TaskProxy.c2s_update_pve_task.
        Proxy<TaskProxy>.Instance.c2s_update_pve_task(info);
    }

    //显示通知仪式
    void ShowNotifiy(p_task info)
    {
        TaskSecret secret = TaskNewsConfig.instance.GetTaskNews(info.Cfg.Secret_id);
        string[] strs = secret.Section_task.Split('$');
        // Writes onto the TaskSecret object returned by config before passing it to the panel.
        // State is complete when this task ends the story, else update.
        secret.taskId = info.task_id;
        secret.state = secret.Finish_task_id == info.task_id ? TaskSecret.TaskNewsState.complete : TaskSecret.TaskNewsState.update;
        // The panel receives the modified secret as its data.
        GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL, new OpenPanelMsg("ui_task_news_notifiy", true, null, secret));
    }


}
