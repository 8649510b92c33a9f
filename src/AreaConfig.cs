/*
 * Reads the AreaCfg table once through the TDRoot singleton, keys every row by AreaID, and answers
 * lookups by area id from that dictionary. LoadData has to finish before any getter is used, or
 * every lookup misses.
 */
using System;
using System.Collections.Generic;
using TD;

class AreaConfig : Singleton<AreaConfig>, IConfig
{
    private Dictionary<int, TDStruct.AreaCfg> m_Datas = new Dictionary<int, TDStruct.AreaCfg>();

    public void LoadData(Action<bool, string> LoadComplete)
    {

        string name = "AreaCfg";
        string fileName = name + ".bytes";
        TD.Singleton<TDRoot>.Instance.Open(fileName);
        TDStruct.AreaCfg[] areaCfgArray = TD.Singleton<TDRoot>.Instance.getTable(name).GetStructList(new TDStruct.AreaCfg());
        TD.Singleton<TDRoot>.Instance.DeleteTable(name);

        for (int i = 0; i < areaCfgArray.Length; i++)
        {
            // Dictionary.Add throws on a repeated AreaID. Since m_Datas is never cleared, a second
            // LoadData call on the same instance throws at the first row.
            this.m_Datas.Add(areaCfgArray[i].AreaID, areaCfgArray[i]);
        }
        if (LoadComplete != null)
        {
            LoadComplete(true, name);
        }
    }

    public TDStruct.AreaCfg GetAreaCfgById(int areaID)
    {
        TDStruct.AreaCfg cfg = null;
        m_Datas.TryGetValue(areaID, out cfg);
        return cfg;
    }

    public Dictionary<int, TDStruct.AreaCfg> GetAllAreaCfg()
    {
        return m_Datas;
    }

    public int GetAreaTransferTriggerID(int areaID)
    {
        // Stays 0 when the area id is unknown.
        int triggerID = 0;
        TDStruct.AreaCfg cfg = null;
        m_Datas.TryGetValue(areaID, out cfg);
        if (cfg != null)
        {
            triggerID = cfg.AreaTransferTriggerID;
        }
        return triggerID;
    }

    public List<int> GetAreaActivateTriggerID(int areaID)
    {
        TDStruct.AreaCfg cfg = null;
        m_Datas.TryGetValue(areaID, out cfg);
        if (cfg != null)
        {
            // A fresh list is returned so callers can change it without altering the config row;
            // an unknown id gives null, not an empty list.
            List<int> triggerIDList = new List<int>();
            triggerIDList.AddRange(cfg.AreaActivateTriggerIDList);
            return triggerIDList;
        }
        return null;
    }
}
