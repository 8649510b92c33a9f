/*
 * Keeps the MiniGameDropTemplate rows in loaded order, and finds one by DropTemplateId with a
 * linear scan.
 */
using System;
using UnityEngine;

using TD;

class MiniGameDropTemplateConfig : Singleton<MiniGameDropTemplateConfig>, IConfig
{
    private TDStruct.MiniGameDropTemplate[] m_datas;
    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string tableName = "MiniGameDropTemplate";
        Singleton<TD.TDRoot>.Instance.Open(tableName + ".bytes");
        TD.Table table = Singleton<TD.TDRoot>.Instance.getTable(tableName);
        m_datas = table.GetStructList<TDStruct.MiniGameDropTemplate>(new TDStruct.MiniGameDropTemplate());
        Singleton<TD.TDRoot>.Instance.DeleteTable(tableName);

        if (LoadComplete != null)
            LoadComplete(true, tableName);
    }


    public TDStruct.MiniGameDropTemplate[] Get()
    {
        // Returns the same array this config holds, so edits by a caller persist.
        return m_datas;
    }

    //根据id获取配表信息
    public TDStruct.MiniGameDropTemplate GetInstanceCfg(int p_instance_id)
    {
        for (int i = 0; i < m_datas.Length; i++)
        {
            var temp = m_datas[i];

            // The earliest row in array order with a matching DropTemplateId is returned, or null
            // if none matches. m_datas must already be loaded.
            if (temp.DropTemplateId == p_instance_id)
            {
                return temp;
            }
        }

        return null;
    }
}
