/*
 * Tracks the reward state of each task news entry by id and drives the e_progress red point from
 * it. A claim goes out through c2s_task_secret_reward; its successful reply sends a refresh
 * request, and the refresh reply overwrites newsRewardDic, then re-evaluates HasReward to add or
 * remove the red point. HasReward combines news config, TaskProxy's finish check and this
 * dictionary.
 */
using NetProtocal;
using System.Collections.Generic;
using UnityEngine;

class TaskNewsProxy : Proxy<TaskNewsProxy>
{
    /// <summary>
    /// Keyed by news id; filled only from the server's reward list and replaced by an empty
    /// dictionary in Clear.
    /// </summary>
    Dictionary<int, e_task_reward_state> newsRewardDic = new Dictionary<int, e_task_reward_state>();
    public TaskNewsProxy() : base()
    {
    }

    public override void Init()
    {
        RegisterNetMsg<s2c_task_secret_reward>(serviceNo.s2c_task_secret_reward, s2c_task_secret_reward);
        RegisterNetMsg<s2c_get_task_secret_reward>(serviceNo.s2c_get_task_secret_reward, s2c_get_task_secret_reward);
    }

    public void c2s_task_secret_reward(int newsId)
    {
        c2s_task_secret_reward s2c = new c2s_task_secret_reward()
        {
            id = newsId
        };
        NSocket.GetInstance().SendData(serviceNo.c2s_task_secret_reward, s2c, false);
    }

    /// <summary>
    /// On success it requests a fresh reward list, then scans newsRewardDic as last filled; the
    /// request just sent changes it only when its reply arrives. The red point is removed only when
    /// no entry is still finish_not_reward.
    /// </summary>
    void s2c_task_secret_reward(s2c_task_secret_reward s2c)
    {
        if (s2c.code != e_code.ok)
        {
            ErrorMsg.ShowErrMsg(s2c.code);
            return;
        }
        GlobalFunction.ShowTipsWords(CommonMsgConfig.instance.GetString(49));
        c2s_get_task_secret_reward();
        foreach (var kv in newsRewardDic)
        {
            if (kv.Value == e_task_reward_state.finish_not_reward)
            {
                return;
            }
        }
        Proxy<RedPointProxy>.Instance.SubRedPoint(RedPointEnum.e_progress, 0);
    }

    /// <summary>
    /// An id with no entry yields the enum's default (zero) value, since TryGetValue leaves state
    /// at its default.
    /// </summary>
    public e_task_reward_state GetNewsRewardState(int newsId)
    {
        e_task_reward_state state;
        newsRewardDic.TryGetValue(newsId, out state);
        return state;
    }

    /// <summary>
    /// 主线任务秘话领取
    /// </summary>
    public void c2s_get_task_secret_reward()
    {
        NSocket.GetInstance().SendData(serviceNo.c2s_get_task_secret_reward, null, true);
    }

    void s2c_get_task_secret_reward(s2c_get_task_secret_reward s2c)
    {
        p_task_secret_reward item;
        for (int i = 0; i < s2c.secret_reward_list.Count; i++)
        {
            item = s2c.secret_reward_list[i];
            // Entries are overwritten or added, never removed, so ids missing from this reply keep
            // their earlier state.
            newsRewardDic[item.id] = item.state;
        }
        GlobalFunction.SendNotification(ENotificationIDs.ui_task_news_reward_get);
        var isShowRed = Proxy<TaskNewsProxy>.Instance.HasReward;
        if (isShowRed)
        {
            Proxy<RedPointProxy>.Instance.AddRedPoint(RedPointEnum.e_progress, 0);
        }
        else
        {
            Proxy<RedPointProxy>.Instance.SubRedPoint(RedPointEnum.e_progress, 0);
        }
    }

    /// <summary>
    /// True when some main news's finishing task is finished according to TaskProxy and that news
    /// is still finish_not_reward. One p_task is reused, with its id and completed state set for
    /// each news before the check.
    /// </summary>
    public bool HasReward
    {
        get
        {
            var mainNewsList = TaskNewsConfig.instance.GetAllMainNews();
            p_task task = new p_task();
            foreach (var mainNews in mainNewsList)
            {
                task.task_id = mainNews.Finish_task_id;
                task.task_state = e_task_state.completed;
                e_task_reward_state state = Proxy<TaskNewsProxy>.Instance.GetNewsRewardState(mainNews.Id);
                if (Proxy<TaskProxy>.Instance.IsTaskStateFinished(task) && state == e_task_reward_state.finish_not_reward)
                {
                    return true;
                }
            }
            return false;
        }
    }

    public override void Clear()
    {
        newsRewardDic = new Dictionary<int, e_task_reward_state>();
    }



}
