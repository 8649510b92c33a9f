using System;
using UnityEngine;

using TD;

/// <summary>
/// Keeps the MiniGameMain rows as an array and looks one up by Id with a linear scan.
/// </summary>
class MiniGameMainConfig : Singleton<MiniGameMainConfig>, IConfig
{
    private TDStruct.MiniGameMain[] m_datas;
    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string tableName = "MiniGameMain";
        Singleton<TD.TDRoot>.Instance.Open(tableName + ".bytes");
        TD.Table table = Singleton<TD.TDRoot>.Instance.getTable(tableName);
        m_datas = table.GetStructList<TDStruct.MiniGameMain>(new TDStruct.MiniGameMain());

        Singleton<TD.TDRoot>.Instance.DeleteTable(tableName);

        if (LoadComplete != null)
            LoadComplete(true, tableName);
    }


    public TDStruct.MiniGameMain[] Get()
    {
        // Returns the stored array itself, not a new one.
        return m_datas;
    }
    //根据id获取配表信息
    public TDStruct.MiniGameMain GetInstanceCfg(int p_instance_id)
    {
        for (int i = 0; i < m_datas.Length; i++)
        {
            var temp = m_datas[i];

            // Returns the first row with a matching Id, or null if there is none. This throws if
            // LoadData has not yet set m_datas.
            if (temp.Id == p_instance_id)
            {
                return temp;
            }
        }

        return null;
    }
}
