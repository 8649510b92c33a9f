/*
 * Loads the TaskBoard table into a dictionary keyed by Id. LoadData must run before Get, which
 * logs an error and returns null for an unknown id.
 */
using System;
using System.Collections.Generic;
using TD;

internal class TaskBoardConfig : Singleton<TaskBoardConfig>, IConfig
{
    Dictionary<int, TDStruct.TaskBoard> m_datas;

    public void LoadData(Action<bool, String> LoadComplete)
    {
        string structName = "TaskBoard";
        TDRoot.Instance.Open(structName + ".bytes");
        var arr = TD.TDRoot.Instance.getTable(structName).GetStructList(new TDStruct.TaskBoard()) 
            as TDStruct.TaskBoard[];
        // The array is still used after DeleteTable, so the rows live on in m_datas.
        TDRoot.Instance.DeleteTable(structName);

        m_datas = new Dictionary<int, TDStruct.TaskBoard>(arr.Length);
        for (int i = 0; i < arr.Length; ++i)
        {
            // Add throws if two rows share an Id.
            m_datas.Add(arr[i].Id, arr[i]);
        }

        if (LoadComplete != null)
        {
            LoadComplete(true, structName);
        }
    }

    public TDStruct.TaskBoard Get(int id)
    {
        TDStruct.TaskBoard cfg = null;
        if(!m_datas.TryGetValue(id, out cfg))
        {
            UnityEngine.Debug.LogError("TaskBoard无此ID = " + id);
        }
        return cfg;
    }
}
