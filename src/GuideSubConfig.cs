/*
 * Loads the GuideSub table keyed by Id and returns one row per id.
 */
using UnityEngine;
using System.Collections.Generic;
using TD;
using TDStruct;

class GuideSubConfig : Singleton<GuideSubConfig>, IConfig
{
    private Dictionary<int, TDStruct.GuideSub> m_datas;

    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string tableName = "GuideSub";
        Singleton<TD.TDRoot>.Instance.Open(tableName + ".bytes");
        TD.Table table = Singleton<TD.TDRoot>.Instance.getTable(tableName);
        TDStruct.GuideSub[] dataDef = table.GetStructList<TDStruct.GuideSub>(new TDStruct.GuideSub());
        Singleton<TD.TDRoot>.Instance.DeleteTable(tableName);
        // Add throws on a repeated Id, so Ids must be unique.
        m_datas = new Dictionary<int, GuideSub>(dataDef.Length);

        for (int i = 0; i < dataDef.Length; ++i)
        {
            m_datas.Add(dataDef[i].Id, dataDef[i]);
        }

        if (LoadComplete != null)
            LoadComplete(true, tableName);
    }

    public TDStruct.GuideSub GetGuideSubCfg(int p_guide_group)
    {
        TDStruct.GuideSub cfg = null;

        // Scans every row and compares the parameter with each GuideSub Id. Because Id is also the
        // key, at most one row matches, and null comes back when none does.
        foreach (var guide in m_datas)
        {
            if (guide.Value.Id == p_guide_group)
            {
                cfg = guide.Value;
            }
        }

        return cfg;
    }
}
