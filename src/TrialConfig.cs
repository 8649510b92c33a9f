/*
 * Loads the Trial table into a dictionary keyed by Trial_id and serves single lookups or a list of
 * every row.
 */
using System.Collections.Generic;
using System.Linq;
using TD;
/*试炼表*/
internal class TrialConfig : Singleton<TrialConfig>, IConfig
{
    /// <summary>
    /// The dictionary is created with the field, so LoadData adds into this same dictionary rather
    /// than replacing it.
    /// </summary>
    Dictionary<int, TDStruct.Trial> m_Datas = new Dictionary<int, TDStruct.Trial>();

    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string structName = "Trial";
        TDRoot.Instance.Open(structName + ".bytes");
        TDStruct.Trial[] arr = TDRoot.Instance.getTable(structName).GetStructList(new TDStruct.Trial()) as TDStruct.Trial[];
        TDRoot.Instance.DeleteTable(structName);
        for (int i = 0; i < arr.Length; i++)
        {
            // Add throws if two rows share a Trial_id.
            m_Datas.Add(arr[i].Trial_id, arr[i]);
        }

        if (LoadComplete != null)
        {
            LoadComplete(true, structName);
        }
    }

    /// <summary>
    /// 通过试炼ID获取相应试炼属性
    /// </summary>
    /// <param name="iTrialID"></param>
    /// <returns>试炼属性</returns>
    public TDStruct.Trial GetTrialById(int iTrialID)
    {
        // An unknown id yields null without a log.
        TDStruct.Trial cfg = null;
        m_Datas.TryGetValue(iTrialID, out cfg);
        return cfg;
    }

    /// <summary>
    /// 获取全部试炼属性
    /// </summary>
    public List<TDStruct.Trial> GetAll()
    {
        List<TDStruct.Trial>  cfg = new List<TDStruct.Trial>();
        // ToList builds a new list of the same row objects, so reordering it leaves m_Datas
        // unchanged.
        cfg = m_Datas.Values.ToList();
        return cfg;
    }
}
