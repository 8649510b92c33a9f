/*
 * Keeps the MiniGameDropSequenceCfg rows as loaded, and finds one by a linear scan over
 * DropTemplateId.
 */
using System;
using UnityEngine;

using TD;

class MiniGameDropSequenceConfig : Singleton<MiniGameDropSequenceConfig>, IConfig
{
    private TDStruct.MiniGameDropSequenceCfg[] m_datas;
    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string tableName = "MiniGameDropSequenceCfg";
        Singleton<TD.TDRoot>.Instance.Open(tableName + ".bytes");
        TD.Table table = Singleton<TD.TDRoot>.Instance.getTable(tableName);
        m_datas = table.GetStructList<TDStruct.MiniGameDropSequenceCfg>(new TDStruct.MiniGameDropSequenceCfg());
        Singleton<TD.TDRoot>.Instance.DeleteTable(tableName);

        if (LoadComplete != null)
            LoadComplete(true, tableName);
    }


    public TDStruct.MiniGameDropSequenceCfg[] Get()
    {
        // Returns the stored array itself, so changes a caller makes to its elements show up in
        // later lookups.
        return m_datas;
    }

    //根据id获取配表信息
    public TDStruct.MiniGameDropSequenceCfg GetInstanceCfg(int p_instance_id)
    {
        for (int i = 0; i < m_datas.Length; i++)
        {
            var temp = m_datas[i];

            // The match is on DropTemplateId. The first matching row wins, and null comes back
            // when none matches. LoadData must run first, because m_datas starts null.
            if (temp.DropTemplateId == p_instance_id)
            {
                return temp;
            }
        }

        return null;
    }
}
