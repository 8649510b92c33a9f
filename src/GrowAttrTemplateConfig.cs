/*
 * Loads the GrowAttrTemplate table into a dictionary keyed by Id. Get returns the row, or its
 * default when the id is absent, with no log.
 */
using System.Collections.Generic;
using TD;
using TDStruct;

class GrowAttrTemplateConfig : Singleton<GrowAttrTemplateConfig>, IConfig
{
    private Dictionary<int, GrowAttrTemplate> m_datas;
    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string table_name = "GrowAttrTemplate";
        TDRoot.Instance.Open(table_name + ".bytes");
        GrowAttrTemplate[] result = TDRoot.Instance.getTable(table_name).GetStructList(new GrowAttrTemplate());
        TDRoot.Instance.DeleteTable(table_name);
        m_datas = new Dictionary<int, GrowAttrTemplate>(result.Length);
        for (int i = 0; i < result.Length; ++i)
        {
            // A repeated Id makes Add throw, which stops the load before the callback runs.
            m_datas.Add(result[i].Id, result[i]);
        }

        if (LoadComplete != null)
        {
            LoadComplete(true, table_name);
        }
    }

    public GrowAttrTemplate Get(int id)
    {
        GrowAttrTemplate cfg;
        m_datas.TryGetValue(id, out cfg);
        return cfg;
    }
}
