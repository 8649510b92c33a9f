/*
 * Loads the EnergyBuy table keyed by each row's Count field, so a purchase count maps straight to
 * its row.
 */
using UnityEngine;
using System.Collections.Generic;
using TD;
using TDStruct;

/// <summary>
/// buy energy
/// </summary>
class EnergyBuyConfig : Singleton<EnergyBuyConfig>, IConfig
{
    private Dictionary<int, TDStruct.EnergyBuy> m_Datas = new Dictionary<int, TDStruct.EnergyBuy>();

    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string tableName = "EnergyBuy";
        Singleton<TD.TDRoot>.Instance.Open(tableName + ".bytes");
        TD.Table table = Singleton<TD.TDRoot>.Instance.getTable(tableName);
        TDStruct.EnergyBuy[] dataDef = table.GetStructList<TDStruct.EnergyBuy>(new TDStruct.EnergyBuy());
        Singleton<TD.TDRoot>.Instance.DeleteTable(tableName);

        for (int i = 0; i < dataDef.Length; ++i)
        {
            // Keyed by Count, not Id, so two rows with the same Count make Add throw. The
            // dictionary is built with the object, so repeated LoadData calls add onto it.
            m_Datas.Add(dataDef[i].Count, dataDef[i]);
        }

        if (LoadComplete != null)
            LoadComplete(true, tableName);
    }

    public TDStruct.EnergyBuy GetEnergyBuyData(int count)
    {
        TDStruct.EnergyBuy data = null;
        m_Datas.TryGetValue(count, out data);
        return data;
    }

    public int GetBuyCountUpLimit()
    {
        // Gives the number of distinct Count keys: rows for counts 1 to 5 give 5, whether or not
        // the counts are consecutive.
        return m_Datas.Keys.Count;
    }

}
