/*
 * Loads the Task table keyed by Task_id and keeps two id lists in table order: rows of Type 1 go
 * in idArr and rows of Type 2 in subArr, while other types stay only in m_datas. GetNextTask walks
 * idArr as a chain, so main tasks follow the order in which they appear in the table.
 */
using System;
using System.Collections.Generic;
using TD;
using System.Linq;

internal class TaskConfig : Singleton<TaskConfig>, IConfig
{
    Dictionary<int, TDStruct.Task> m_datas;
    List<int> idArr = new List<int>();
    List<int> subArr = new List<int>();
    //按照配置表里的顺序排列
    public void LoadData(Action<bool, String> LoadComplete)
    {
        string structName = "Task";
        TDRoot.Instance.Open(structName + ".bytes");
        var arr = TD.TDRoot.Instance.getTable(structName).GetStructList(new TDStruct.Task()) 
            as TDStruct.Task[];
        TDRoot.Instance.DeleteTable(structName);
        m_datas = new Dictionary<int, TDStruct.Task>(arr.Length);
        int mainTask = 1;
        int subTask = 2;
        for (int i = 0; i < arr.Length; ++i)
        {
            m_datas.Add(arr[i].Task_id, arr[i]);
            if(arr[i].Type == mainTask)
            {
                idArr.Add(arr[i].Task_id);
            }
            else if(arr[i].Type == subTask)
            {
                subArr.Add(arr[i].Task_id);
            }
        }

        if (LoadComplete != null)
        {
            LoadComplete(true, structName);
        }
    }

    public TDStruct.Task Get(int taskId)
    {
        TDStruct.Task info = null;
        if (!m_datas.TryGetValue(taskId, out info))
        {
            UnityEngine.Debug.LogError("无此任务 ID = " + taskId);
        }
        return info;
    }

    /// <summary>
    ///  根据当前ID，查找下一个任务
    /// </summary>
    /// <param name="taskId">Task identifier.</param>
    public TDStruct.Task GetNextTask(int taskId)
    {
        //还没有接引导任务
        if(taskId == 0)
        {
            // Needs at least one Type 1 row, because First throws on an empty idArr.
            return Get(idArr.First());
        }
        
        int index = idArr.IndexOf(taskId);
        if (index == -1)
        {
            UnityEngine.Debug.LogError("当前没有此任务 id =" + taskId);
            return null;
        }
        // With idArr [101, 102], id 101 gives index 1 and returns task 102; id 102 gives index 2,
        // which is past the end, so the result is null.
        index++;
        if(index >= this.idArr.Count)
        {
            return null;
        }
        int nextId = idArr[index];
        return this.Get(nextId);
    }

    public List<int> GetAllSubTask()
    {
        // Returns the cached list itself, so any change a caller makes alters it.
        return subArr;
    }
}
