/*
 * Loads the DungeonChallengeCount table keyed by Id and answers two scans over it: the row for a
 * given type and purchase count, and how many rows a type has. LoadData must run first.
 */
using UnityEngine;
using System.Collections.Generic;
using TD;
using TDStruct;

class DungeonTimesConfig : Singleton<DungeonTimesConfig>, IConfig
{
    private Dictionary<int, TDStruct.DungeonChallengeCount> m_datas;
    

    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string tableName = "DungeonChallengeCount";
        Singleton<TD.TDRoot>.Instance.Open(tableName + ".bytes");
        TD.Table table = Singleton<TD.TDRoot>.Instance.getTable(tableName);
        TDStruct.DungeonChallengeCount[] dataDef = table.GetStructList<TDStruct.DungeonChallengeCount>(new TDStruct.DungeonChallengeCount());
        Singleton<TD.TDRoot>.Instance.DeleteTable(tableName);
        m_datas = new Dictionary<int, DungeonChallengeCount>(dataDef.Length);

        for (int i = 0; i < dataDef.Length; ++i)
        {
            m_datas.Add(dataDef[i].Id, dataDef[i]);
        }

        if (LoadComplete != null)
            LoadComplete(true, tableName);
    }

    // 获取对应次数的
    public TDStruct.DungeonChallengeCount GetDungeonCfg(int type,int buy_times)
    {
        TDStruct.DungeonChallengeCount ret = null;
        // Both Type_id and Buy_count must match. With duplicates the last enumerated row wins, and
        // null comes back when nothing matches.
        foreach (var kv in m_datas)
        {
            if (kv.Value.Type_id == type && kv.Value.Buy_count == buy_times)
            {
                ret = kv.Value;
            }
        }
        return ret;
    }

    //花费表中玩家某类关卡的购买次数的上限
    public int GetBuyTimes(int type)
    {
        int ret = 0;

        // Counts rows, not a field value: three rows with Type_id 2 give 3, and a type absent from
        // the table gives 0.
        foreach (var kv in m_datas)
        {
            if (kv.Value.Type_id == type)
            {
                ++ret;
            }
        }
        return ret;
    }

}
