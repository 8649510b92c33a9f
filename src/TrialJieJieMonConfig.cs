/*
 * Loads the TrialJieJieMon table and keeps its rows keyed by Trial_id. The table is opened, read
 * into structs and deleted from TDRoot before the map is filled. The callback then receives true
 * and the table name.
 */
using System.Collections.Generic;
using TD;

class TrialJieJieMonConfig : Singleton<TrialJieJieMonConfig>, IConfig
{
    private Dictionary<int, TDStruct.TrialJieJieMon> m_Datas
        = new Dictionary<int, TDStruct.TrialJieJieMon>();

    public TrialJieJieMonConfig()
    {
    }

    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string tableName = "TrialJieJieMon";

        TDRoot.Instance.Open(tableName + ".bytes");

        TDStruct.TrialJieJieMon[] _array = TDRoot.Instance.getTable(tableName).GetStructList<TDStruct.TrialJieJieMon>(new TDStruct.TrialJieJieMon());

        TDRoot.Instance.DeleteTable(tableName);

        for (int i = 0; i < _array.Length; i++)
        {
            m_Datas.Add(_array[i].Trial_id, _array[i]);
        }

        if (LoadComplete != null)
        {
            LoadComplete.Invoke(true, tableName);
        }
    }

    public TDStruct.TrialJieJieMon GetTrialJieJieMonById(int iID)
    {
        // TryGetValue leaves target null for an unknown id, so callers get null instead of an
        // exception.
        TDStruct.TrialJieJieMon target = null;
        m_Datas.TryGetValue(iID, out target);
        return target;
    }
}
