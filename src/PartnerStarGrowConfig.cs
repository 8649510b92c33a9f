/*
 * Loads the PartnerStarGrow table keyed by Id. Rows can also be found by partner and star, but
 * that path scans the table instead of using the key.
 */
using System.Collections.Generic;
using TD;
using TDStruct;

class PartnerStarGrowConfig : Singleton<PartnerStarGrowConfig>, IConfig
{
    private Dictionary<int, PartnerStarGrow> m_datas;
    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string table_name = "PartnerStarGrow";
        TDRoot.Instance.Open(table_name + ".bytes");
        PartnerStarGrow[] result = TDRoot.Instance.getTable(table_name).GetStructList(new PartnerStarGrow());
        TDRoot.Instance.DeleteTable(table_name);
        m_datas = new Dictionary<int, PartnerStarGrow>(result.Length);
        for (int i = 0; i < result.Length; ++i)
        {
            m_datas.Add(result[i].Id, result[i]);
        }

        if (LoadComplete != null)
        {
            LoadComplete(true, table_name);
        }
    }

    public PartnerStarGrow Get(int id)
    {
        PartnerStarGrow cfg;
        m_datas.TryGetValue(id, out cfg);
        return cfg;
    }

    /// <summary>
    /// Here id is compared against Partner_id, not the row Id. The first row matching both partner
    /// and star is returned, or null when none matches, so a repeated pair yields whichever row the
    /// enumeration meets first.
    /// </summary>
    public PartnerStarGrow Get(int id, int star)
    {
        PartnerStarGrow cfg = null;

        foreach (KeyValuePair<int, PartnerStarGrow> var in m_datas)
        {
            if (var.Value.Partner_id == id && var.Value.Star == star)
            {
                return var.Value;
            }
        }
        return cfg;
    }
}
