/*
 * Loads the Monster table into a dictionary keyed by Monster_id, for lookups through Get once
 * LoadData has finished.
 */
using System.Collections.Generic;
using TD;
using TDStruct;

class MonsterConfig : Singleton<MonsterConfig>, IConfig
{
    private Dictionary<int, Monster> m_datas;
    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string table_name = "Monster";
        TDRoot.Instance.Open(table_name + ".bytes");
        Monster[] result = TDRoot.Instance.getTable(table_name).GetStructList(new Monster());
        TDRoot.Instance.DeleteTable(table_name);
        m_datas = new Dictionary<int, Monster>(result.Length);
        for (int i = 0; i < result.Length; ++i)
        {
            m_datas.Add(result[i].Monster_id, result[i]);
        }
        if (LoadComplete != null)
        {
            LoadComplete(true, table_name);
        }
    }

    public Monster Get(int id)
    {
        Monster cfg;
        // A missing id gives cfg's default value without any log.
        m_datas.TryGetValue(id, out cfg);
        return cfg;
    }
}
