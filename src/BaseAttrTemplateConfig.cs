/*
 * Loads the BaseAttrTemplate table into a dictionary keyed by Id, and looks rows up by that id
 * once LoadData has run.
 */
using System.Collections.Generic;
using TD;
using TDStruct;

class BaseAttrTemplateConfig : Singleton<BaseAttrTemplateConfig>, IConfig
{
    private Dictionary<int, BaseAttrTemplate> m_datas;
    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string table_name = "BaseAttrTemplate";
        TDRoot.Instance.Open(table_name + ".bytes");
        BaseAttrTemplate[] result = TDRoot.Instance.getTable(table_name).GetStructList(new BaseAttrTemplate());
        TDRoot.Instance.DeleteTable(table_name);
        m_datas = new Dictionary<int, BaseAttrTemplate>(result.Length);
        for (int i = 0; i < result.Length; ++i)
        {
            m_datas.Add(result[i].Id, result[i]);
        }

        if (LoadComplete != null)
        {
            LoadComplete(true, table_name);
        }
    }

    public BaseAttrTemplate Get(int id)
    {
        BaseAttrTemplate cfg;
        m_datas.TryGetValue(id, out cfg);
        // A missing id is written only as a plain log message rather than an error, and null is
        // still returned to the caller.
        if (cfg == null) UnityEngine.Debug.Log("BaseAttrTemplate 表里无此 ID = " + id);
        return cfg;
    }
}
