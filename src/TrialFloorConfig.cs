/*
 * Loads the TrialFloorMon table and indexes its rows by Floor_index for lookup. LoadData opens the
 * table, copies its rows out as structs, releases it from TDRoot, fills the map, and then reports
 * true to the callback.
 */
using UnityEngine;
using System.Collections.Generic;
using TD;

class TrialFloorConfig : Singleton<TrialFloorConfig>, IConfig
{
    private Dictionary<int, TDStruct.TrialFloorMon> m_Datas
        = new Dictionary<int, TDStruct.TrialFloorMon>();
    
    public TrialFloorConfig()
    {
    }

    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string tableName = "TrialFloorMon";

        TDRoot.Instance.Open(tableName + ".bytes");

        TDStruct.TrialFloorMon[] _array = TDRoot.Instance.getTable(tableName).GetStructList<TDStruct.TrialFloorMon>(new TDStruct.TrialFloorMon());

        TDRoot.Instance.DeleteTable(tableName);

        for (int i = 0; i < _array.Length; i++)
        {
            // Dictionary.Add throws on a repeated Floor_index, and m_Datas is never cleared, so
            // LoadData must run only once per instance.
            m_Datas.Add(_array[i].Floor_index, _array[i]);
        }

        if (LoadComplete != null)
        {
            LoadComplete.Invoke(true, tableName);
        }
    }

    public TDStruct.TrialFloorMon GetTrialFloorMonById(int iID)
    {
        TDStruct.TrialFloorMon target = null;
        m_Datas.TryGetValue(iID, out target);
        return target;
    }
}
