/*
 * Loads the PartnerUpStar table into a dictionary keyed by Star, so Get's parameter is a star
 * value rather than a row id.
 */
using System.Collections.Generic;
using TD;
using TDStruct;

class PartnerUpStarConfig : Singleton<PartnerUpStarConfig>, IConfig
{
    private Dictionary<int, PartnerUpStar> m_datas;
    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string table_name = "PartnerUpStar";
        TDRoot.Instance.Open(table_name + ".bytes");
        PartnerUpStar[] result = TDRoot.Instance.getTable(table_name).GetStructList(new PartnerUpStar());
        TDRoot.Instance.DeleteTable(table_name);
        m_datas = new Dictionary<int, PartnerUpStar>(result.Length);
        for (int i = 0; i < result.Length; ++i)
        {
            // Star must be unique in the table, or Add throws.
            m_datas.Add(result[i].Star, result[i]);
        }

        if (LoadComplete != null)
        {
            LoadComplete(true, table_name);
        }
    }

    public PartnerUpStar Get(int id)
    {
        PartnerUpStar cfg;
        // A missing star gives cfg's default value.
        m_datas.TryGetValue(id, out cfg);
        return cfg;
    }
}
