/*
 * Loads DrawConsume rows keyed by Pool_id and finds the cost row for a given cost type.
 */
using System.Collections.Generic;
using TD;
using TDStruct;
using UnityEngine;

internal class DrawConsumeConfig : Singleton<DrawConsumeConfig>, IConfig
{
    private Dictionary<int, TDStruct.DrawConsume> m_datas;
    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string tableName = "DrawConsume";
        TD.Singleton<TDRoot>.Instance.Open(tableName + ".bytes");
        TDStruct.DrawConsume[] infolist = TD.Singleton<TDRoot>.Instance.getTable(tableName).GetStructList<TDStruct.DrawConsume>(new TDStruct.DrawConsume());
        TD.Singleton<TDRoot>.Instance.DeleteTable(tableName);
        m_datas = new Dictionary<int, TDStruct.DrawConsume>(infolist.Length);
        for (int i = 0; i < infolist.Length; i++)
        {
            // Pool_id is the key, but GetCost searches by Cost_type, and nothing here keeps
            // Cost_type unique.
            m_datas.Add(infolist[i].Pool_id, infolist[i]);
        }
        if (LoadComplete != null)
        {
            LoadComplete(true, tableName);
        }
    }

    public TDStruct.DrawConsume GetCost(int type1)
    {
        // Returns the first row whose Cost_type matches, in dictionary enumeration order, or null
        // when none does. When several pools share a cost type, only one of them is ever returned.
        foreach (KeyValuePair<int, TDStruct.DrawConsume> dataInfo in m_datas)
        {
            if (type1 == dataInfo.Value.Cost_type)
            {
                return dataInfo.Value;
            }
        }
        return null;
    }
}
