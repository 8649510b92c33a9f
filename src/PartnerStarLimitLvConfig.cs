/*
 * Reduces the PartnerStarLimitLv table to a map from Star to Max_lv, so only those two columns
 * survive loading.
 */
using System.Collections.Generic;
using TD;
using TDStruct;

class PartnerStarLimitLvConfig : Singleton<PartnerStarLimitLvConfig>, IConfig
{
    private Dictionary<int, int> m_datas;
    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string table_name = "PartnerStarLimitLv";
        TDRoot.Instance.Open(table_name + ".bytes");
        PartnerStarLimitLv[] result = TDRoot.Instance.getTable(table_name).GetStructList(new PartnerStarLimitLv());
        TDRoot.Instance.DeleteTable(table_name);
        m_datas = new Dictionary<int, int>(result.Length);
        for (int i = 0; i < result.Length; ++i)
        {
            // Each star value may appear only once, because a repeat makes Add throw.
            m_datas.Add(result[i].Star, result[i].Max_lv);
        }
        if (LoadComplete != null)
        {
            LoadComplete(true, table_name);
        }
    }

    public int Get(int id)
    {
        int cfg;
        // An unknown star returns 0, the int default.
        m_datas.TryGetValue(id, out cfg);
        return cfg;
    }
}
