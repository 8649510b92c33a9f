/*
 * Loads the EnergyBase table into a dictionary keyed by Id, and exposes only the row whose Id is
 * 1.
 */
using UnityEngine;
using System.Collections.Generic;
using TD;
using TDStruct;

/// <summary>
/// base energy
/// </summary>
class EnergyBaseConfig : Singleton<EnergyBaseConfig>, IConfig
{
    /// <summary>
    /// Created with the object rather than in LoadData, so a second LoadData call adds onto the
    /// same dictionary and Add throws at the first Id already present.
    /// </summary>
    private Dictionary<int, TDStruct.EnergyBase> m_Datas = new Dictionary<int, TDStruct.EnergyBase>();

    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string tableName = "EnergyBase";
        Singleton<TD.TDRoot>.Instance.Open(tableName + ".bytes");
        TD.Table table = Singleton<TD.TDRoot>.Instance.getTable(tableName);
        TDStruct.EnergyBase[] dataDef = table.GetStructList<TDStruct.EnergyBase>(new TDStruct.EnergyBase());
        Singleton<TD.TDRoot>.Instance.DeleteTable(tableName);

        for (int i = 0; i < dataDef.Length; ++i)
        {
            m_Datas.Add(dataDef[i].Id, dataDef[i]);
        }

        if (LoadComplete != null)
            LoadComplete(true, tableName);
    }

    //获取基础体力信息
    public TDStruct.EnergyBase GetEnergyBaseData()
    {
        TDStruct.EnergyBase data = null;
        // TryGetValue leaves data null when no row has Id 1.
        m_Datas.TryGetValue(1, out data);
        return data;
    }

}
