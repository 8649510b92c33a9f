/*
 * Loads the BranchSubTask table into a dictionary keyed by Id and finds rows by sub-task id.
 */
using System.Collections.Generic;
using TD;
using TDStruct;
using UnityEngine;

internal class BranchSubTaskConfig : Singleton<BranchSubTaskConfig>, IConfig
{
    private Dictionary<int, TDStruct.BranchSubTask> m_datas;
    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string tableName = "BranchSubTask";
        TD.Singleton<TDRoot>.Instance.Open(tableName + ".bytes");
        TDStruct.BranchSubTask[] infolist = TD.Singleton<TDRoot>.Instance.getTable(tableName).GetStructList<TDStruct.BranchSubTask>(new TDStruct.BranchSubTask());
        TD.Singleton<TDRoot>.Instance.DeleteTable(tableName);
        m_datas = new Dictionary<int, TDStruct.BranchSubTask>(infolist.Length);
        for (int i = 0; i < infolist.Length; i++)
        {
            // A duplicate Id throws here and ends the load before the callback.
            m_datas.Add(infolist[i].Id, infolist[i]);
        }
        if (LoadComplete != null)
        {
            LoadComplete(true, tableName);
        }
    }
    public TDStruct.BranchSubTask GetBranchSubTaskCfg(int sub_task_id)
    {
        TDStruct.BranchSubTask m_BranchSubTask = null;
        // Scans every entry rather than using the key. The keys are these same Id values, so at
        // most one row matches, and the result equals a direct key lookup, with null when the id
        // is absent.
        foreach (KeyValuePair<int, TDStruct.BranchSubTask> branchSubTask in m_datas)
        {
            if (branchSubTask.Value.Id == sub_task_id)
            {
                m_BranchSubTask = branchSubTask.Value;
            }
        }

        return m_BranchSubTask;
    }
}
