/*
 * Loads the BattleCamera table into an Id-keyed dictionary for lookups by Get. Rows are read, the
 * table is deleted, then the dictionary is filled, so Get only sees data once LoadData has
 * finished.
 */
using System.Collections.Generic;
using TD;
using TDStruct;
using UnityEngine;

public class BattleCameraConfig : Singleton<BattleCameraConfig>, IConfig
{
    private Dictionary<int, TDStruct.BattleCamera> m_scenedata;

    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string tableName = "BattleCamera";
        TD.Singleton<TDRoot>.Instance.Open(tableName + ".bytes");
        TDStruct.BattleCamera[] infolist = TD.Singleton<TDRoot>.Instance.getTable(tableName).GetStructList<TDStruct.BattleCamera>(new TDStruct.BattleCamera());
        TD.Singleton<TDRoot>.Instance.DeleteTable(tableName);
        // Capacity is set to the row count, so the fill loop does not grow the dictionary.
        m_scenedata = new Dictionary<int, TDStruct.BattleCamera>(infolist.Length);
        for (int i = 0; i < infolist.Length; i++)
        {
            m_scenedata.Add(infolist[i].Id, infolist[i]);
        }
        if (LoadComplete != null)
        {
            LoadComplete(true, tableName);
        }
    }

    public TDStruct.BattleCamera Get(int id)
    {
        TDStruct.BattleCamera ret = null;
        m_scenedata.TryGetValue(id, out ret);
        return ret;
    }
}
