/*
 * Holds the client's task data: the main task and side tasks through two thread objects, plus the
 * daily task list, claimed activity tiers and the activity point total. Task ids are routed by
 * their config Type to the main or side thread. Progress goes to the server on save and update,
 * updates are also written through SqliteProxy, and a server load fills both threads and is copied
 * to SqliteProxy. Daily data comes from the server list and is then patched locally by each claim
 * reply, after which CheckRedPoint may clear the daily red point. Init must run before the
 * thread-based methods.
 */
using NetProtocal;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

class TaskProxy : Proxy<TaskProxy>
{
    MainTaskThread mainTaskThread;
    SubTaskThread subTaskThread;
    /// <summary>
    /// dailyTaskList and activeRewardedList stay null until Clear runs or the first daily list
    /// arrives, and the claim handlers read them directly.
    /// </summary>
    List<p_daily_task> dailyTaskList; // 日常任务列表
    List<int> activeRewardedList; // 已领奖励的活跃度
    int activePoint; // 当前已拥有的活跃度
    public TaskProxy() : base()
    {
    }

    public override void Init()
    {
        /// 保存主、支线任务给客户端
        RegisterNetMsg<s2c_save_pve_task>(serviceNo.s2c_save_pve_task, s2c_save_pve_task);
        /// 获取主支线任务列表
        RegisterNetMsg<s2c_load_pve_task>(serviceNo.s2c_load_pve_task, s2c_load_pve_task);
        RegisterNetMsg<s2c_get_daily_task_list>(serviceNo.s2c_get_daily_task_list, s2c_get_daily_task_list);
        RegisterNetMsg<s2c_task_daily_reward>(serviceNo.s2c_task_daily_reward, s2c_task_daily_reward);
        RegisterNetMsg<s2c_task_daily_active_reward>(serviceNo.s2c_task_daily_active_reward, s2c_task_daily_active_reward);
        mainTaskThread = new MainTaskThread();
        subTaskThread = new SubTaskThread();
    }
    
    /// <summary>
    /// A taskId of 0 checks both threads; otherwise the config's Type picks one thread, and types
    /// other than MAIN and SUB are ignored.
    /// </summary>
    public void CheckTask(int taskId = 0, TaskConditionType tct = TaskConditionType.none, object obj = null)
    {
        if (taskId == 0)
        {
            mainTaskThread.CheckTask(taskId, tct, obj);
            subTaskThread.CheckTask(taskId, tct, obj);
        }
        else
        {
            TDStruct.Task taskCfg = TaskConfig.instance.Get(taskId);
            TaskType taskType = (TaskType)taskCfg.Type;
            if (taskType == TaskType.MAIN)
            {
                mainTaskThread.CheckTask(taskId, tct, obj);
            }
            else if (taskType == TaskType.SUB)
            {
                subTaskThread.CheckTask(taskId, tct, obj);
            }
        }
    }

    /// <summary>
    /// Only side tasks can be received; any other type returns null without touching either thread.
    /// </summary>
    public p_task ReceiveTask(int taskId)
    {
        TDStruct.Task taskCfg = TaskConfig.instance.Get(taskId);
        TaskType taskType = (TaskType)taskCfg.Type;
        if (taskType == TaskType.SUB)
        {
            return subTaskThread.ReceiveTask(taskId);
        }
        return null;
    }
    /// <summary>
    /// 领取秘闻任务
    /// </summary>
    public void ReceiveNewsTaskList(int newsId)
    {
        // Each section task is received and then accepted, both through the side thread, in config
        // order; AcceptTask goes to the side thread even for an id ReceiveTask skipped.
        var newsCfg = TaskNewsConfig.instance.GetTaskNews(newsId);
        foreach (var taskId in newsCfg.Section_task_new)
        {
            ReceiveTask(taskId);
            /// 接取秘闻任务分段的第一个关联任务
            AcceptTask(taskId);
        }
    }

    public p_task AcceptTask(int taskId)
    {
        return subTaskThread.AcceptTask(taskId);
    }

    public p_task GetMainTaskInfo()
    {
        return mainTaskThread.curTaskInfo;
    }

    public List<p_task> GetSubTaskList()
    {
        return subTaskThread.GetProgress();
    }

    /// <summary>
    /// Any type other than MAIN, not only SUB, is looked up in the side thread.
    /// </summary>
    public p_task GetTaskInfo(int taskId)
    {
        TDStruct.Task taskCfg = TaskConfig.instance.Get(taskId);
        TaskType taskType = (TaskType)taskCfg.Type;
        if (taskType == TaskType.MAIN)
        {
            return mainTaskThread.GetTaskInfo(taskId);
        }
        else
        {
            return subTaskThread.GetTaskInfo(taskId);
        }
    }
    /// <summary>
    /// 判断某个任务是否完成。只有完成的任务才能领取奖励。
    /// </summary>
    public bool IsTaskStateFinished(p_task taskInfo)
    {
        if (taskInfo.Cfg.Type == (int)TaskType.MAIN)
        {
            return mainTaskThread.IsTaskStateFinished(taskInfo);
        }
        return subTaskThread.IsTaskStateFinished(taskInfo);
    }

    /// <summary>
    /// Sends the full snapshot: the current main task and the side thread's whole progress list.
    /// </summary>
    public void c2s_save_pve_task()
    {
        var ms = new c2s_save_pve_task()
        {
            main_task = mainTaskThread.curTaskInfo,
            sub_task_list = subTaskThread.GetProgress()
        };
        NSocket.GetInstance().SendData(serviceNo.c2s_save_pve_task, ms, true);
    }

    void s2c_save_pve_task(s2c_save_pve_task s2c)
    {
        // A failed save shows the error and schedules the same full save again through
        // TimerManager, so each failure queues another attempt.
        if (s2c.code != e_code.ok)
        {
            ErrorMsg.ShowErrMsg(s2c.code);
            Singleton<TimerManager>.instance.AddTimerAction(3, (obj) =>
            {
                c2s_save_pve_task();
            });
        }
        else
        {
            Proxy<LoginProxy>.Instance.SetSyncState(s2c);
        }
    }

    /// <summary>
    /// 更新任务到数据库
    /// </summary>
    public void c2s_update_pve_task(p_task taskInfo)
    {
        // The main task is always included; the side list holds taskInfo only when it is a SUB
        // task, so a main-task update sends an empty side list. The SqliteProxy write happens
        // before the network send.
        var ms = new c2s_update_pve_task
        {
            main_task = mainTaskThread.curTaskInfo,
            sub_task_list = new List<p_task>()
        };
        if (taskInfo.Cfg.Type == (int)TaskType.SUB)
        {
            ms.sub_task_list.Add(taskInfo);
        }
        Proxy<SqliteProxy>.Instance.c2s_update_pve_task(taskInfo);
        NSocket.GetInstance().SendData(serviceNo.c2s_update_pve_task, ms, true);
    }

    public void c2s_load_pve_task()
    {
        NSocket.GetInstance().SendData(serviceNo.c2s_load_pve_task, null, true);
    }

    /// <summary>
    /// Replaces both threads' data with the reply. Only server replies (isLocal false) are
    /// forwarded to SqliteProxy; passing true loads data without writing it back.
    /// </summary>
    public void s2c_load_pve_task(s2c_load_pve_task s2c, bool isLocal)
    {
        mainTaskThread.curTaskInfo = s2c.main_task;
        subTaskThread.Init(s2c.sub_task_list);
        if (!isLocal)
        {
            Proxy<SqliteProxy>.Instance.s2c_load_pve_task(s2c);
        }
    }

    void s2c_load_pve_task(s2c_load_pve_task s2c)
    {
        s2c_load_pve_task(s2c, false);
    }

    /// <summary>
    /// 获取每日任务
    /// </summary>
    public List<p_daily_task> GetDailyTaskList()
    {
        return dailyTaskList;
    }

    public List<int> GetActiveRewardedList()
    {
        return activeRewardedList;
    }

    /// <summary>
    /// 当前已拥有的活跃度
    /// </summary>
    public int ActivePoint
    {
        get
        {
            return activePoint;
        }
    }

    public void c2s_get_daily_task_list()
    {
        NSocket.GetInstance().SendData(serviceNo.c2s_get_daily_task_list, null, true);
    }

    /// <summary>
    /// Replaces the daily list, claimed tiers and point total with the server's values, then tells
    /// the daily UI to redraw.
    /// </summary>
    void s2c_get_daily_task_list(s2c_get_daily_task_list s2c)
    {
        dailyTaskList = s2c.daily_task_list;
        activeRewardedList = s2c.reward_active_id_list;
        activePoint = s2c.total_active;
        GlobalFunction.SendNotification(ENotificationIDs.ui_task_daily_list);
    }
    /// <summary>
    /// 领取日常任务奖励
    /// </summary>
    /// <param name="taskId">任务id</param>
    public void c2s_task_daily_reward(int taskId)
    {
        c2s_task_daily_reward s2c = new c2s_task_daily_reward()
        {
            task_id = taskId
        };
        NSocket.GetInstance().SendData(serviceNo.c2s_task_daily_reward, s2c, false);
    }

    void s2c_task_daily_reward(s2c_task_daily_reward s2c)
    {
        if (s2c.code != e_code.ok)
        {
            ErrorMsg.ShowErrMsg(s2c.code);
        }
        else
        {
            var task = TaskConfig.instance.Get(s2c.task_id);
            // The client adds the task's activity points itself and marks the task claimed in its
            // list, because this reply carries only the task id.
            activePoint += task.Active;
            for (int i = 0; i < dailyTaskList.Count; i++)
            {
                if (dailyTaskList[i].task_id == s2c.task_id)
                {
                    dailyTaskList[i].state = e_task_reward_state.reward;
                }
            }
            GlobalFunction.ShowTipsWords(CommonMsgConfig.instance.GetString(50));
            GlobalFunction.SendNotification(ENotificationIDs.ui_task_daily_get_reward, s2c.task_id);
            CheckRedPoint();
        }
    }

    /// <summary>
    /// Only ever removes the daily red point: it returns early while any daily task is
    /// finish_not_reward or any activity tier is reached but unclaimed. Example: 60 points with a
    /// 50-point tier not in activeRewardedList keeps the red point.
    /// </summary>
    void CheckRedPoint()
    {
        for (int i = 0; i < dailyTaskList.Count; i++)
        {
            // The state is read from the list the server sent, with each task claimed since then
            // marked by its reward reply.
            if (dailyTaskList[i].state == e_task_reward_state.finish_not_reward)
            {
                return;
            }
        }
        var activeIdList = ActivePointConfig.instance.GetActiveIdList();
        foreach (var id in activeIdList)
        {
            TDStruct.DailyTaskActiveReward task = ActivePointConfig.instance.GetAcitveInfoByActiveId(id);
            if (activePoint >= task.Need_active && !activeRewardedList.Contains(id))
            {
                return;
            }
        }
        Proxy<RedPointProxy>.Instance.SubRedPoint(RedPointEnum.e_daily_task, 0);
    }

    /// <summary>
    /// 领取每日任务活跃度奖励
    /// </summary>
    /// <param name="activeRewardId">活跃度需求id</param>
    public void c2s_task_daily_active_reward(int activeRewardId)
    {
        c2s_task_daily_active_reward s2c = new c2s_task_daily_active_reward()
        {
            active_id = activeRewardId
        };
        NSocket.GetInstance().SendData(serviceNo.c2s_task_daily_active_reward, s2c, false);
    }

    void s2c_task_daily_active_reward(s2c_task_daily_active_reward s2c)
    {
        if (s2c.code != e_code.ok)
        {
            ErrorMsg.ShowErrMsg(s2c.code);
        }
        else
        {
            // The tier is recorded before CheckRedPoint so it no longer counts as reached but
            // unclaimed.
            activeRewardedList.Add(s2c.active_id);
            GlobalFunction.ShowTipsWords(CommonMsgConfig.instance.GetString(1128));
            GlobalFunction.SendNotification(ENotificationIDs.ui_task_daily_list);
            CheckRedPoint();
            // 弹出物品奖励提示框
            TDStruct.DailyTaskActiveReward activePointTemp = ActivePointConfig.instance.GetAcitveInfoByActiveId(s2c.active_id);
            // The panel is built from the tier's Reward_id: the reward template supplies the title
            // and the item list.
            var _RewardCfg = new ui_reward.C_reward();
            TDStruct.RewardTemplate Cfg = RewardConfig.instance.Get(activePointTemp.Reward_id);
            _RewardCfg._rewardCfgId = activePointTemp.Reward_id;
            _RewardCfg._title = Cfg.Name;
            _RewardCfg._list = Cfg.GetRewardList();
            Proxy<RewardProxy>.Instance.ShowRewardPanel(_RewardCfg);
        }
    }


    /// <summary>
    /// Replaces both threads and the daily data with fresh empty ones and zeroes the points, so the
    /// thread-based methods still work after Clear.
    /// </summary>
    public override void Clear()
    {
        mainTaskThread = new MainTaskThread();
        subTaskThread = new SubTaskThread();
        dailyTaskList = new List<p_daily_task>();
        activeRewardedList = new List<int>();
        activePoint = 0;
    }

}
