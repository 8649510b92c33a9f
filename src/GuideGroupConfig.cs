/*
 * Loads the GuideGroup table keyed by Id and serves guide groups either by id or by Type. Type 2
 * rows are returned as a list, and the last Type 1 row is singled out.
 */
using UnityEngine;
using System.Collections.Generic;
using TD;
using TDStruct;

class GuideGroupConfig : Singleton<GuideGroupConfig>, IConfig
{
    private Dictionary<int, TDStruct.GuideGroup> m_datas;

    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string tableName = "GuideGroup";
        Singleton<TD.TDRoot>.Instance.Open(tableName + ".bytes");
        TD.Table table = Singleton<TD.TDRoot>.Instance.getTable(tableName);
        TDStruct.GuideGroup[] dataDef = table.GetStructList<TDStruct.GuideGroup>(new TDStruct.GuideGroup());
        Singleton<TD.TDRoot>.Instance.DeleteTable(tableName);
        m_datas = new Dictionary<int, GuideGroup>(dataDef.Length);

        for (int i = 0; i < dataDef.Length; ++i)
        {
            m_datas.Add(dataDef[i].Id, dataDef[i]);
        }

        if (LoadComplete != null)
            LoadComplete(true, tableName);
    }

    public TDStruct.GuideGroup GetGuideGroupCfg(int p_guide_group)
    {
        TDStruct.GuideGroup cfg = null;

        // Scans every row even though the key is Id. Since keys are unique, the result equals a
        // direct lookup, and null is returned when no row matches.
        foreach (var guide in m_datas)
        {
            if (guide.Value.Id == p_guide_group)
            {
                cfg = guide.Value;
            }
        }

        return cfg;
    }

    //所有的非线性向导
    public List<TDStruct.GuideGroup> GetAllNonLinearGuide()
    {
        // A new list is built on each call in enumeration order; it is empty when no row has Type
        // 2.
        List<TDStruct.GuideGroup> list = new List<TDStruct.GuideGroup>();

        foreach (var cfg in m_datas)
        {
            if (cfg.Value.Type == 2)
            {
                list.Add(cfg.Value);
            }
        }
        return list;
    }

    //获取最后一个线性向导
    public TDStruct.GuideGroup GetLastLinearGuide()
    {
        TDStruct.GuideGroup cfg = null;

        // Keeps overwriting cfg, so the answer is the Type 1 row enumerated last, or null if there
        // is none.
        foreach (var guide in m_datas)
        {
            if (guide.Value.Type == 1)
            {
                cfg = guide.Value;
            }
        }
        return cfg;
    }
}
