/*
 * Loads the TrialBuff table into a dictionary keyed by Id and serves lookups from it.
 */
using System.Collections.Generic;
using TD;
/*试炼BUFF表*/
internal class TrialBuffConfig : Singleton<TrialBuffConfig>, IConfig
{
    /// <summary>
    /// The dictionary is created with the field, so LoadData adds into this same dictionary rather
    /// than replacing it.
    /// </summary>
    Dictionary<int, TDStruct.TrialBuff> m_Datas = new Dictionary<int, TDStruct.TrialBuff>();

    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string structName = "TrialBuff";
        TDRoot.Instance.Open(structName + ".bytes");
        TDStruct.TrialBuff[] arr = TDRoot.Instance.getTable(structName).GetStructList(new TDStruct.TrialBuff()) as TDStruct.TrialBuff[];
        TDRoot.Instance.DeleteTable(structName);
        for (int i = 0; i < arr.Length; i++)
        {
            // Add throws if two rows share an Id.
            m_Datas.Add(arr[i].Id, arr[i]);
        }

        if (LoadComplete != null)
        {
            LoadComplete(true, structName);
        }
    }

    /// <summary>
    /// 通过试炼BUFFID获取相应试炼BUFF属性
    /// </summary>
    /// <param name="iID"></param>
    /// <returns></returns>
    public TDStruct.TrialBuff GetTrialBuffById(int iID)
    {
        // An unknown id yields null without a log.
        TDStruct.TrialBuff cfg = null;
        m_Datas.TryGetValue(iID, out cfg);
        return cfg;
    }
}
