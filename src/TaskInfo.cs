/*
 * Pairs a task id with its state, and Cfg looks up the config row again on each read. TaskNewsInfo
 * has no members.
 */
using NetProtocal;
using TDStruct;
using UnityEngine;

internal class TaskInfo
{
    public int id;
    public e_task_state state;
    public TaskInfo(int taskId, e_task_state taskState)
    {
        id = taskId;
        state = taskState;
    }

    public Task Cfg { get { return TaskConfig.instance.Get(id); } }
}

internal class TaskNewsInfo
{
    public TaskNewsInfo()
    {
        
    }
}
