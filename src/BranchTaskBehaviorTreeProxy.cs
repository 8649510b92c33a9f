/*
 * Runs branch-task behavior trees each frame while a shared status flag is set to running. Init
 * configures behaviac for local C# trees and starts running. AddBranchTask loads one tree per
 * branch id and restarts a stopped runner, while RemoveBranchTask drops a branch from the list.
 * Update executes each branch and then its running sub-tasks, and Clear stops the runner and
 * unloads every tree before emptying the list.
 */
using System.Collections.Generic;
using UnityEngine;
using FENVEFEN;

public class BranchTaskBehaviorTreeProxy : Proxy<BranchTaskBehaviorTreeProxy>
{
    public List<BranchTask> BTList = new List<BranchTask>();
    private behaviac.EBTStatus status;
    public override void Init()
    {
        // Turns off the debugger socket and hot reload and selects the C# tree format before
        // running.
        behaviac.Config.IsSocketing = false;
        behaviac.Config.IsHotReload = false;
        var path = behaviac.Workspace.Instance;
        path.FileFormat = behaviac.Workspace.EFileFormat.EFF_cs;
        Run();
    }

    public void AddBranchTask(int branchId)
    {
        // Id 0 is ignored, and an id already in the list is not loaded a second time.
        if (branchId == 0)
        {
            return;
        }
        if (BTList.Exists(item => item.id == branchId))
        {
            return;
        }
        BranchTask branch = new BranchTask();
        branch.id = branchId;
        // For id 12, the tree loaded and made current is "branch/BranchTask_12".
        string behaviorTreeName = string.Format("branch/BranchTask_{0}", branchId);
        branch.btload(behaviorTreeName);
        branch.btsetcurrent(behaviorTreeName);
        BTList.Add(branch);
        // Adding a task restarts a runner that Stop or Clear has halted.
        if (status != behaviac.EBTStatus.BT_RUNNING)
        {
            Run();
        }
    }

    /// <summary>
    /// 移除支线
    /// </summary>
    /// <param name="branchId"></param>
    public void RemoveBranchTask(int branchId)
    {
        if (branchId == 0)
        {
            return;
        }
        int index = BTList.FindIndex(item => item.id == branchId);
        if (index != -1)
        {
            BTList.RemoveAt(index);
        }
    }

    /// <summary>
    /// 事件帧
    /// </summary>
    public void Update()
    {
        // A stopped runner skips every tree; otherwise each branch runs before its own sub-tasks,
        // in list order.
        if (status == behaviac.EBTStatus.BT_RUNNING)
        {
            for (int i = 0; i < BTList.Count; i++)
            {
                BranchTask branch = BTList[i];
                branch.btexec();
                UpdateSubTask(branch);
            }
        }
    }
    /// <summary>
    /// 执行子任务
    /// </summary>
    /// <param name="branch"></param>
    private void UpdateSubTask(BranchTask branch)
    {
        // A branch with no sub-tasks is logged with its id and skipped.
        if (branch.subTaskList.Count == 0)
        {
            Debug.LogError(Singleton<CommonMsgConfig>.instance.GetString(1079) + branch.id);
            return;
        }
        for (int i = 0; i < branch.subTaskList.Count; i++)
        {
            SubTask subTask = branch.subTaskList[i];
            // Only sub-tasks whose state is running are executed.
            if (subTask.subTaskState != behaviac.EBTStatus.BT_RUNNING)
            {
                continue;
            }
            subTask.btexec();
        }
    }

    /// <summary>
    /// 停止
    /// </summary>
    public void Stop()
    {
        status = behaviac.EBTStatus.BT_INVALID;
    }

    /// <summary>
    /// 运行中
    /// </summary>
    public void Run()
    {
        status = behaviac.EBTStatus.BT_RUNNING;
    }

    /// <summary>
    /// 清除
    /// </summary>
    public override void Clear()
    {
        // Each branch's sub-task trees are unloaded before the branch's own tree.
        Stop();
        for (int i = 0; i < BTList.Count; i++)
        {
            for (int j = 0; j < BTList[i].subTaskList.Count; j++)
            {
                BTList[i].subTaskList[j].btunloadall();
            }
            BTList[i].btunloadall();
        }
        BTList.Clear();
    }
}
