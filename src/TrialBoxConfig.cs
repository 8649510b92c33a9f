/*
 * Loads the TrialBox table into a dictionary keyed by Box_id and serves lookups from it.
 */
using System.Collections.Generic;
using TD;
/*试炼宝箱表*/
internal class TrialBoxConfig : Singleton<TrialBoxConfig>, IConfig
{
    /// <summary>
    /// The dictionary is created with the field, not in LoadData, so each LoadData call adds its
    /// rows to this same dictionary.
    /// </summary>
    Dictionary<int, TDStruct.TrialBox> m_datas = new Dictionary<int, TDStruct.TrialBox>();

    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string structName = "TrialBox";
        TDRoot.Instance.Open(structName + ".bytes");
        TDStruct.TrialBox[] arr = TDRoot.Instance.getTable(structName).GetStructList(new TDStruct.TrialBox()) as TDStruct.TrialBox[];
        TDRoot.Instance.DeleteTable(structName);
        for (int i = 0; i < arr.Length; i++)
        {
            // Add throws if two rows share a Box_id.
            m_datas.Add(arr[i].Box_id, arr[i]);
        }

        if (LoadComplete != null)
        {
            LoadComplete(true, structName);
        }
    }

    /// <summary>
    /// 通过试炼宝箱表ID获取相应试炼宝箱属性
    /// </summary>
    /// <param name="iID"></param>
    /// <returns></returns>
    public TDStruct.TrialBox GetTrialBoxById(int iID)
    {
        // An unknown id yields null without a log.
        TDStruct.TrialBox cfg = null;
        m_datas.TryGetValue(iID, out cfg);
        return cfg;
    }
}
