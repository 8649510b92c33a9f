/*
 * Base for task threads: it builds two tables mapping a condition type to a predicate that takes
 * the task, one of its conditions and an optional event object, one table for accept checks and
 * one for completion checks. Subclasses look up each condition by its type, combine the results,
 * and call ShowReward when a task finishes. The constructor fills both tables before any subclass
 * constructor body runs.
 */
using System;
using System.Collections.Generic;
using NetProtocal;
using TDStruct;
using UnityEngine;


internal class BaseTaskThread
{

    /// <summary>
    /// Indexing with a type that was never registered throws KeyNotFoundException, so every
    /// condition type used in task config needs an entry here.
    /// </summary>
    protected Dictionary<TaskConditionType, Func<p_task, p_task.Condition, object, bool>> _checkAcceptFuncDic;
    protected Dictionary<TaskConditionType, Func<p_task, p_task.Condition, object, bool>> _checkCompleteFuncDic;
    public BaseTaskThread()
    {
        InitCheckAcceptFunc();
        InitCheckCompleteFunc();
    }

    protected void InitCheckAcceptFunc()
    {
        _checkAcceptFuncDic = new Dictionary<TaskConditionType, Func<p_task, p_task.Condition, object, bool>>();
        _checkAcceptFuncDic[TaskConditionType.none] = ReturnTrue;
        _checkAcceptFuncDic[TaskConditionType.auto] = ReturnTrue;
        _checkAcceptFuncDic[TaskConditionType.trigger] = CheckTrigger;
        _checkAcceptFuncDic[TaskConditionType.playerLevel] = CheckPlayerLevel;
        _checkAcceptFuncDic[TaskConditionType.killMonster] = CheckKillMonster;
    }

    protected void InitCheckCompleteFunc()
    {
        _checkCompleteFuncDic = new Dictionary<TaskConditionType, Func<p_task, p_task.Condition, object, bool>>();
        _checkCompleteFuncDic[TaskConditionType.none] = ReturnTrue;
        _checkCompleteFuncDic[TaskConditionType.auto] = ReturnTrue;
        _checkCompleteFuncDic[TaskConditionType.trigger] = CheckTrigger;
        _checkCompleteFuncDic[TaskConditionType.playerLevel] = CheckPlayerLevel;
        _checkCompleteFuncDic[TaskConditionType.killMonster] = CheckKillMonster;
    }

    public virtual void CheckTask(int taskId = 0, TaskConditionType type = TaskConditionType.none, object obj = null)
    {
    }

    public virtual bool CheckTaskConditions()
    {
        return false;
    }

    private bool ReturnTrue(p_task taskInfo, p_task.Condition condition, object obj = null)
    {
        return true;
    }

    bool CheckTrigger(p_task taskInfo, p_task.Condition condition, object obj = null)
    {
        // The condition's intValue is the trigger id that TriggerProxy is asked about.
        return Proxy<TriggerProxy>.Instance.IsTriggered(condition.intValue);
    }

    bool CheckPlayerLevel(p_task taskInfo, p_task.Condition condition, object obj = null)
    {
        // Passes once the player's level reaches the condition's value: with intValue 10, level 10
        // or 12 passes and level 9 fails.
        return Proxy<PlayerProxy>.Instance.PlayerInfo.Level >= condition.intValue;
    }

    bool CheckKillMonster(p_task taskInfo, p_task.Condition condition, object obj = null)
    {
        return true;
    }


    /// <summary>
    /// Builds the reward panel data from the RewardConfig row, opens the panel, then records the
    /// same reward id locally.
    /// </summary>
    protected void ShowReward(int rewardId)
    {
        ui_reward.C_reward info = new ui_reward.C_reward();
        RewardTemplate rewardCfg = RewardConfig.instance.Get(rewardId);
        info._rewardCfgId = rewardId;
        info._title = rewardCfg.Name;
        info._list = rewardCfg.GetRewardList();
        Proxy<RewardProxy>.Instance.ShowRewardPanel(info);
        Proxy<RewardProxy>.Instance.AddLocalReward(rewardId, null);
    }
}
