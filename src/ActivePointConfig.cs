/*
 * Holds the daily-task active reward table keyed by Id and answers lookups by id or by the
 * Need_active threshold. LoadData must run first, since every getter reads m_datas.
 */
using System.Collections.Generic;
using System.Linq;
using TD;


internal class ActivePointConfig : Singleton<ActivePointConfig>, IConfig
{
    Dictionary<int, TDStruct.DailyTaskActiveReward> m_datas;

    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string structName = "DailyTaskActiveReward";
        TDRoot.Instance.Open(structName + ".bytes");
        TDStruct.DailyTaskActiveReward[] arr = TD.TDRoot.Instance.getTable(structName).GetStructList(new TDStruct.DailyTaskActiveReward()) 
            as TDStruct.DailyTaskActiveReward[];
        TDRoot.Instance.DeleteTable(structName);

        m_datas = new Dictionary<int, TDStruct.DailyTaskActiveReward>(arr.Length);
        for (int i = 0; i < arr.Length; ++i)
        {
            // Add throws on a duplicate Id.
            m_datas.Add(arr[i].Id, arr[i]);
        }

        if (LoadComplete != null)
        {
            LoadComplete(true, structName);
        }
    }

    public List<int> GetActivePointList()
    {
        // Collects one Need_active value per row, in the dictionary's enumeration order.
        List<int> arr = new List<int>(m_datas.Count);
        foreach(var item in m_datas)
        {
            arr.Add(item.Value.Need_active);
        }

        return arr;
    }

    public List<int> GetActiveIdList()
    {
        // Returns a new list, so callers may change it without touching m_datas.
        List<int> arr = m_datas.Keys.ToList();

        return arr;
    }

    /// <summary>
    /// Returns null for an unknown id, without logging.
    /// </summary>
    public TDStruct.DailyTaskActiveReward GetAcitveInfoByActiveId(int activeId)
    {
        TDStruct.DailyTaskActiveReward cfg = null;
        m_datas.TryGetValue(activeId, out cfg);
        return cfg;
    }

    public TDStruct.DailyTaskActiveReward GetAcitveInfoByActionPoint(int activePoint)
    {
        // Single throws InvalidOperationException unless exactly one row has this Need_active, so
        // each threshold must be present and unique.
        return m_datas.Single(info => info.Value.Need_active == activePoint).Value;
    }
}
