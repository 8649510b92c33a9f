/*
 * Keeps the MiniGameDropGoldLevelCfg rows in the array the table returned, and finds one by
 * DropGoldLevelId with a linear scan.
 */
using System;
using UnityEngine;

using TD;

class MiniGameDropGoldLevelConfig : Singleton<MiniGameDropGoldLevelConfig>, IConfig
{
    private TDStruct.MiniGameDropGoldLevelCfg[] m_datas;
    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string tableName = "MiniGameDropGoldLevelCfg";
        Singleton<TD.TDRoot>.Instance.Open(tableName + ".bytes");
        TD.Table table = Singleton<TD.TDRoot>.Instance.getTable(tableName);
        m_datas = table.GetStructList<TDStruct.MiniGameDropGoldLevelCfg>(new TDStruct.MiniGameDropGoldLevelCfg());
        Singleton<TD.TDRoot>.Instance.DeleteTable(tableName);

        if (LoadComplete != null)
            LoadComplete(true, tableName);
    }


    public TDStruct.MiniGameDropGoldLevelCfg[] Get()
    {
        // Returns the stored array itself, so a caller writing into it changes what later lookups
        // see.
        return m_datas;
    }

    //根据id获取配表信息
    public TDStruct.MiniGameDropGoldLevelCfg GetInstanceCfg(int p_instance_id)
    {
        // Returns the first row whose DropGoldLevelId matches, or null if none does. m_datas is
        // null until LoadData runs, so this loop throws if called before it.
        for (int i = 0; i < m_datas.Length; i++)
        {
            var temp = m_datas[i];

            if (temp.DropGoldLevelId == p_instance_id)
            {
                return temp;
            }
        }

        return null;
    }
}
