/*
 * Loads the BattleFights table into an Id-keyed dictionary and returns either single rows by id or
 * the full key set. Wave decoding for a row lives in the GetWaveList extension.
 */
using System.Collections.Generic;
using System.Linq;
using TD;
using TDStruct;
using UnityEngine;

internal class BattleFightsConfig : Singleton<BattleFightsConfig>, IConfig
{
    private Dictionary<int, TDStruct.BattleFights> m_scenedata;

    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string tableName = "BattleFights";
        TD.Singleton<TDRoot>.Instance.Open(tableName + ".bytes");
        TDStruct.BattleFights[] infolist = TD.Singleton<TDRoot>.Instance.getTable(tableName).GetStructList<TDStruct.BattleFights>(new TDStruct.BattleFights());
        TD.Singleton<TDRoot>.Instance.DeleteTable(tableName);
        m_scenedata = new Dictionary<int, TDStruct.BattleFights>(infolist.Length);
        for (int i = 0; i < infolist.Length; i++)
        {
            m_scenedata.Add(infolist[i].Id, infolist[i]);
        }
        if (LoadComplete != null)
        {
            LoadComplete(true, tableName);
        }
    }

    public TDStruct.BattleFights Get(int id)
    {
        TDStruct.BattleFights ret = null;
        // Returns null for ids not in the table.
        m_scenedata.TryGetValue(id, out ret);
        return ret;
    }

    /// <summary>
    /// Before LoadData this returns an empty array instead of throwing. After the load it returns a
    /// new array of every Id, in dictionary enumeration order.
    /// </summary>
    public int[] GetAllIds()
    {
        if (m_scenedata == null)
        {
            return new int[0];
        }

        return m_scenedata.Keys.ToArray();
    }
}
