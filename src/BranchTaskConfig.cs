/*
 * Loads BranchTask rows keyed by Task_id and offers lookup by task id or by map id.
 * GetBranchTaskByMapId walks every row, so its cost grows with the table.
 */
using System.Collections.Generic;
using TD;
using TDStruct;
using UnityEngine;
internal class BranchTaskConfig : Singleton<BranchTaskConfig>, IConfig
{
    private Dictionary<int, TDStruct.BranchTask> m_datas;

    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string tableName = "BranchTask";
        TD.Singleton<TDRoot>.Instance.Open(tableName + ".bytes");
        TDStruct.BranchTask[] infolist = TD.Singleton<TDRoot>.Instance.getTable(tableName).GetStructList<TDStruct.BranchTask>(new TDStruct.BranchTask());
        TD.Singleton<TDRoot>.Instance.DeleteTable(tableName);
        m_datas = new Dictionary<int, TDStruct.BranchTask>(infolist.Length);
        for (int i = 0; i < infolist.Length; i++)
        {
            // The key is Task_id rather than Id, so Task_id values must be unique.
            m_datas.Add(infolist[i].Task_id, infolist[i]);
        }
        if (LoadComplete != null)
        {
            LoadComplete(true, tableName);
        }
    }
    public TDStruct.BranchTask GetBranchTaskCfg(int task_id)
    {
        TDStruct.BranchTask m_BranchTask = null;
        // Keys are Task_id, so at most one entry matches; the scan returns it, or null.
        foreach (KeyValuePair<int, TDStruct.BranchTask> dataInfo in m_datas)
        {
            if (dataInfo.Value.Task_id == task_id)
            {
                m_BranchTask = dataInfo.Value;
            }
        }

        return m_BranchTask;
    }

    public List<TDStruct.BranchTask> GetBranchTaskByMapId(int p_map_id)
    {
        List<TDStruct.BranchTask> ret = new List<TDStruct.BranchTask>();
        foreach (KeyValuePair<int, TDStruct.BranchTask> dataInfo in m_datas)
        {
            // A row is included when its Map array contains p_map_id anywhere, and one row can
            // list several maps. The result follows dictionary enumeration order, and an empty
            // list means no task uses that map. A null Map makes Array.IndexOf throw
            // ArgumentNullException.
            if (System.Array.IndexOf(dataInfo.Value.Map, p_map_id) != -1)
            {
                ret.Add(dataInfo.Value);
            }
        }

        return ret;
    }
}
