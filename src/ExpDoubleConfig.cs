/*
 * Loads the ExpDouble table into a dictionary keyed by Id and returns one row per lookup.
 */
using UnityEngine;
using System.Collections.Generic;
using TD;
using TDStruct;

/// <summary>
/// 双倍体验相关
/// </summary>
class ExpDoubleConfig : Singleton<ExpDoubleConfig>, IConfig
{
    private Dictionary<int, TDStruct.ExpDouble> m_datas;
    

    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string tableName = "ExpDouble";
        Singleton<TD.TDRoot>.Instance.Open(tableName + ".bytes");
        TD.Table table = Singleton<TD.TDRoot>.Instance.getTable(tableName);
        TDStruct.ExpDouble[] dataDef = table.GetStructList<TDStruct.ExpDouble>(new TDStruct.ExpDouble());
        Singleton<TD.TDRoot>.Instance.DeleteTable(tableName);
        // Rebuilt on each LoadData call and sized to the row count. Add throws if two rows share
        // an Id.
        m_datas = new Dictionary<int, ExpDouble>(dataDef.Length);

        for (int i = 0; i < dataDef.Length; ++i)
        {
            m_datas.Add(dataDef[i].Id, dataDef[i]);
        }

        if (LoadComplete != null)
            LoadComplete(true, tableName);
    }

    public TDStruct.ExpDouble GetExpDoubleCfg(int id)
    {
        TDStruct.ExpDouble ret;
        // The out parameter is set to null on a miss, so a missing id returns null rather than
        // throwing.
        m_datas.TryGetValue(id, out ret);
        return ret;
    }
}
