/*
 * Loads the SystemActive table keyed by Id. It returns the row for a SystemType value and also
 * exposes the whole dictionary.
 */
using UnityEngine;
using System.Collections.Generic;
using TD;
using TDStruct;

class SystemActiveConfig : Singleton<SystemActiveConfig>, IConfig
{
    private Dictionary<int, TDStruct.SystemActive> m_datas;

    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string tableName = "SystemActive";
        Singleton<TD.TDRoot>.Instance.Open(tableName + ".bytes");
        TD.Table table = Singleton<TD.TDRoot>.Instance.getTable(tableName);
        TDStruct.SystemActive[] dataDef = table.GetStructList<TDStruct.SystemActive>(new TDStruct.SystemActive());
        Singleton<TD.TDRoot>.Instance.DeleteTable(tableName);
        m_datas = new Dictionary<int, SystemActive>(dataDef.Length);

        for (int i = 0; i < dataDef.Length; ++i)
        {
            m_datas.Add(dataDef[i].Id, dataDef[i]);
        }

        if (LoadComplete != null)
            LoadComplete(true, tableName);
    }

    public TDStruct.SystemActive GetSystemActiveCfg(SystemType p_system_type)
    {
        TDStruct.SystemActive cfg = null;

        foreach (var active in m_datas)
        {
            // The enum is cast to its int value and compared with Id. Since Id is the key, at most
            // one row matches, and null comes back when none does.
            if (active.Value.Id == (int)p_system_type)
            {
                cfg = active.Value;
            }
        }

        return cfg;
    }

    public Dictionary<int, TDStruct.SystemActive> GetAll()
    {
        // Returns the live dictionary, so adding or removing entries through it changes what
        // GetSystemActiveCfg finds.
        return m_datas;
    }
}
