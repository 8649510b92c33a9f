/*
 * Loads the ExpUp table keyed by Trigger_id and answers queries against a progress value. It can
 * return the first row past that value, the largest Trigger_id, or sums of Value over rows already
 * reached, split by Acc_type 1 and 2.
 */
using UnityEngine;
using System.Collections.Generic;
using TD;
using TDStruct;

/// <summary>
/// exp collect
/// </summary>
class ExpUpConfig : Singleton<ExpUpConfig>, IConfig
{
    private Dictionary<int, TDStruct.ExpUp> m_datas;

    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string tableName = "ExpUp";
        Singleton<TD.TDRoot>.Instance.Open(tableName + ".bytes");
        TD.Table table = Singleton<TD.TDRoot>.Instance.getTable(tableName);
        TDStruct.ExpUp[] dataDef = table.GetStructList<TDStruct.ExpUp>(new TDStruct.ExpUp());
        Singleton<TD.TDRoot>.Instance.DeleteTable(tableName);
        m_datas = new Dictionary<int, ExpUp>(dataDef.Length);

        for (int i = 0; i < dataDef.Length; ++i)
        {
            m_datas.Add(dataDef[i].Trigger_id, dataDef[i]);
        }

        if (LoadComplete != null)
            LoadComplete(true, tableName);
    }


    /// <summary>
    /// 直升表中和某个值相近的那一种
    /// </summary>
    public TDStruct.ExpUp GetExpUpCfg(int id)
    {
        TDStruct.ExpUp ret = null;
        foreach (var kv in m_datas)
        {
            // Returns the first entry met during enumeration whose Trigger_id is strictly greater
            // than id, so the result follows dictionary enumeration order. Returns null when no
            // Trigger_id exceeds id.
            if (kv.Value.Trigger_id > id)
            {
                return kv.Value;
            }
        }

        return ret;
    }

    /// <summary>
    /// 获取直升表中最大id段
    /// </summary>
    /// <returns></returns>
    public int GetMaxExpUpConfig()
    {
       // Starting at 0 means an empty table, or one with only non-positive Trigger_id values,
       // returns 0.
       int ret = 0;
        foreach (var kv in m_datas)
        {
            if (kv.Value.Trigger_id > ret)
            {
                ret = kv.Value.Trigger_id;
            }
        }

        return ret;
    }

    //获取加成值
    public int GetAddedExp(int p_trigger_progress)
    {
        int ret = 0;
        // Sums Value over Acc_type 1 rows whose Trigger_id is at or below the progress. With rows
        // (10, type 1, 5), (20, type 1, 7) and (30, type 2, 3), progress 25 gives 12.
        foreach (var kv in m_datas)
        {
            if (kv.Value.Acc_type == 1)
            {
                if (kv.Value.Trigger_id <= p_trigger_progress)
                {
                    ret += kv.Value.Value;
                }
            } 
        }

        return ret;
    }

    //获取加成比例
    public int GetAddedPercent(int p_trigger_progress)
    {
        int ret = 0;
        foreach (var kv in m_datas)
        {
            // Applies the same rule to Acc_type 2 rows. In that example, progress 25 gives 0 and
            // progress 30 gives 3.
            if (kv.Value.Acc_type == 2)
            {
                if (kv.Value.Trigger_id <= p_trigger_progress)
                {
                    ret += kv.Value.Value;
                }
            } 
        }

        return ret;
    }

}
