/*
 * Loads the Pet table into a dictionary keyed by Pet_id, answered by Get once LoadData has run.
 * Missing ids return the default value without logging.
 */
using System.Collections.Generic;
using TD;
using TDStruct;

class SoulPetConfig : Singleton<SoulPetConfig>, IConfig
{
    private Dictionary<int, Pet> m_datas;
    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string table_name = "Pet";
        TDRoot.Instance.Open(table_name + ".bytes");
        Pet[] result = TDRoot.Instance.getTable(table_name).GetStructList(new Pet());
        TDRoot.Instance.DeleteTable(table_name);
        m_datas = new Dictionary<int, Pet>(result.Length);
        for (int i = 0; i < result.Length; ++i)
        {
            m_datas.Add(result[i].Pet_id, result[i]);
        }

        if (LoadComplete != null)
        {
            LoadComplete(true, table_name);
        }
    }

    public Pet Get(int id)
    {
        Pet cfg;
        m_datas.TryGetValue(id, out cfg);
        return cfg;
    }
}
