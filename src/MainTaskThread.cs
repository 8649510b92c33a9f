/*
 * Tracks the single current main-line task and moves it through not_received, not_accepted,
 * not_completed and completed. CheckTask handles the current state and calls itself again after
 * each change, so one event can carry the thread through acceptance, completion and on into the
 * next task from TaskConfig. Once no next task exists, the record is marked isLast. Tasks other
 * than the current one are judged only by comparing their id with the current id.
 */
using System.Collections.Generic;
using NetProtocal;
using TDStruct;
using UnityEngine;

internal class MainTaskThread : BaseTaskThread
{
    p_task _curTaskInfo;
    public MainTaskThread():base()
    {

    }

    public p_task curTaskInfo
    {
        set
        {
            // Ignores any value whose id is below the current one. This check runs before the 0
            // replacement, so an id of 0 is ignored once a task is set, and it yields the first
            // configured task only when none is set.
            if (_curTaskInfo != null && value.task_id < _curTaskInfo.task_id)
                return;
            if (value.task_id == 0)
                value = GetFirstTask();
            _curTaskInfo = value;
        }

        get
        {
            if (_curTaskInfo == null)
                _curTaskInfo = GetFirstTask();
            return _curTaskInfo;
        }
    }


    p_task GetFirstTask()
    {
        // The first task is the one TaskConfig returns after id 0, and it starts as not_completed.
        p_task task = new p_task() { task_id = TaskConfig.instance.GetNextTask(0).Task_id, task_state = e_task_state.not_completed };
        return task;
    }

    public p_task GetTaskInfo(int taskId)
    {
        if (curTaskInfo.task_id == taskId)
            return curTaskInfo;
        // Lower ids are reported completed and higher ones not_received. With current 1003, id
        // 1001 reads as completed and 1005 as not_received, and both records are new objects.
        if (curTaskInfo.task_id > taskId)
            return new p_task() { task_id = taskId, task_state = e_task_state.completed };
        else    //未到达
            return new p_task() { task_id = taskId, task_state = e_task_state.not_received };
    }
    
    public override void CheckTask(int taskId = 0, TaskConditionType tct = TaskConditionType.none, object obj = null)
    {
        if (_curTaskInfo.isLast)
            return;
        if (taskId == 0)
            taskId = _curTaskInfo.task_id;
        if (taskId < _curTaskInfo.task_id)
            return;
        switch (_curTaskInfo.task_state)
        {
            case e_task_state.not_received:
                // Only conditions whose type matches tct receive obj. The recursive calls pass no
                // event, so later checks see obj as null.
                if (CheckAcceptConditions(tct, obj))
                {
                    _curTaskInfo.task_state = e_task_state.not_accepted;
                    CheckTask();
                } 
                break;
            case e_task_state.not_accepted:
                // not_accepted is passed through at once: the task becomes not_completed, is
                // reported through TaskProxy and to the UI, and checking continues.
                _curTaskInfo.task_state = e_task_state.not_completed;
                Proxy<TaskProxy>.Instance.c2s_update_pve_task(_curTaskInfo);
                GlobalFunction.SendNotification(ENotificationIDs.ui_task_main_thread_update, null);
                CheckTask();
                break;
            case e_task_state.not_completed:
                if (CheckCompleteConditions(tct,obj))
                {
                    _curTaskInfo.task_state = e_task_state.completed;
                    Proxy<TriggerProxy>.Instance.CheckTrigger(TDStruct.TriggerType.TaskState, null);
                    if (_curTaskInfo.Cfg.Reward_template_id > 0)
                        ShowReward(_curTaskInfo.Cfg.Reward_template_id);

                    // 如果主线任务是否有关联的章节剧情任务；
                    List<TaskSecret> finishTask = TaskNewsConfig.instance.GetAllMainNews();
                    // When a main news entry ends at this task, the progress red point is raised
                    // and the completed record is sent before moving on.
                    for (int i = 0;i < finishTask.Count; i++)
                    {
                        TaskSecret task = finishTask[i];
                        if (task.Finish_task_id == taskId)
                        {
                            Proxy<RedPointProxy>.Instance.AddRedPoint(RedPointEnum.e_progress);
                            Proxy<TaskProxy>.Instance.c2s_update_pve_task(_curTaskInfo);
                            break;
                        }
                    }
                    CheckNextTask();
                }
                break;
            case e_task_state.completed:
                break;
        }
    }

    /// <summary>
    /// For the current task, finished means the local state is at or past the given one in enum
    /// order. For other ids, it only means the current task is further along.
    /// </summary>
    public bool IsTaskStateFinished(p_task taskInfo)
    {
        if (_curTaskInfo.task_id == taskInfo.task_id) //主线相等
            return _curTaskInfo.task_state >= taskInfo.task_state;
        else//服务器比客户端快
            return _curTaskInfo.task_id > taskInfo.task_id;
    }

    void CheckNextTask()
    {
        Task nextTask = TaskConfig.instance.GetNextTask(_curTaskInfo.task_id);
        if (nextTask == null)
        {
            Proxy<TaskProxy>.Instance.c2s_update_pve_task(_curTaskInfo);
            Debug.Log(CommonMsgConfig.instance.GetString(1125)+ _curTaskInfo.task_id);
            // With isLast set, every later CheckTask returns at once.
            _curTaskInfo.isLast = true;
            return;
        }
        // The same record object moves to the next id as not_received and is checked again, so its
        // accept conditions can pass immediately.
        _curTaskInfo.SetInfo(nextTask.Task_id, e_task_state.not_received);
        CheckTask();
    }

    bool CheckAcceptConditions(TaskConditionType tct, object obj)
    {
        bool[] bs = new bool[_curTaskInfo.acceptCondList.Count];
        for (int i = 0; i < _curTaskInfo.acceptCondList.Count; i++)
        {
            p_task.Condition cond = _curTaskInfo.acceptCondList[i];
            bs[i] = _checkAcceptFuncDic[cond.type](_curTaskInfo, cond, cond.type == tct ? obj : null);
        }
        // A single condition decides alone. Otherwise the task config's expression combines the
        // results, with bs indexed like acceptCondList.
        if (bs.Length == 1)
            return bs[0];
        else
        {
            bool r = Trigger.ExpressionParser.instance.Parse(_curTaskInfo.Cfg.Accept_expression, bs);
            return r;
        }
    }

    bool CheckCompleteConditions(TaskConditionType tct, object obj)
    {
        bool[] bs = new bool[_curTaskInfo.finishCondList.Count];
        for (int i = 0; i < _curTaskInfo.finishCondList.Count; i++)
        {
            p_task.Condition cond = _curTaskInfo.finishCondList[i];
            bs[i] = _checkCompleteFuncDic[cond.type](_curTaskInfo, cond, cond.type == tct ? obj : null);
        }
        if (bs.Length == 1)
            return bs[0];
        else
        {
            bool r = Trigger.ExpressionParser.instance.Parse(_curTaskInfo.Cfg.Finish_expression, bs);
            return r;
        }
    }
    
}
