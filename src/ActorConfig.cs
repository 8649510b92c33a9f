/*
 * Loads the Major table into a dictionary keyed by Major_id and answers lookups from it. LoadData
 * must run before Get or GetAll, because m_datas stays null until then.
 */
using System.Collections.Generic;
using TD;
using TDStruct;

class ActorConfig : Singleton<ActorConfig>, IConfig
{
    private Dictionary<int, Major> m_datas;
    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string table_name = "Major";
        TDRoot.Instance.Open(table_name + ".bytes");
        Major[] result = TDRoot.Instance.getTable(table_name).GetStructList(new Major());
        // The table is dropped once its rows are copied out, so only the dictionary keeps the
        // data.
        TDRoot.Instance.DeleteTable(table_name);
        m_datas = new Dictionary<int, Major>(result.Length);
        for (int i = 0; i < result.Length; ++i)
        {
            // Dictionary.Add throws on a repeated Major_id, so the table needs unique ids.
            m_datas.Add(result[i].Major_id, result[i]);
        }

        if (LoadComplete != null)
        {
            LoadComplete(true, table_name);
        }
    }

    public Major Get(int id)
    {
        Major cfg;
        if (!m_datas.TryGetValue(id, out cfg))
        {
            UnityEngine.Debug.LogError("无此主角 ID= " + id);
        }
        return cfg;
    }

    public ICollection<Major> GetAll()
    {
        return m_datas.Values;
    }
}
