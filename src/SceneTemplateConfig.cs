/*
 * Loads the scene template table into a dictionary keyed by TemplateId. Get serves single lookups
 * and GetAllConfig returns the whole map.
 */
using System;
using System.Collections.Generic;
using TD;
using TDStruct;
//出现的NPC/Point表
internal class SceneTemplateConfig : Singleton<SceneTemplateConfig>, IConfig
{
    private Dictionary<int, SceneTemplateCfg> m_datas;
    public void LoadData(Action<bool, string> LoadComplete)
    {
        string tablename = "SceneTemplateCfg";
        //加载文件
        Singleton<TDRoot>.Instance.Open(tablename + ".bytes");
        var arr = Singleton<TDRoot>.Instance.getTable(tablename).GetStructList<SceneTemplateCfg>(new SceneTemplateCfg());
        //移除对数据表的引用
        Singleton<TDRoot>.Instance.DeleteTable(tablename);

        m_datas = new Dictionary<int, SceneTemplateCfg>(arr.Length);
        for (int i = 0; i < arr.Length; ++i)
        {
            // TemplateId is cast to int to form the key. A repeated id makes Add throw, which ends
            // the load before the callback.
            m_datas.Add((int)arr[i].TemplateId, arr[i]);
        }
        if (LoadComplete != null) LoadComplete(true, tablename);
    }

    /// <summary>
    /// Returns the live dictionary, so any change a caller makes affects later lookups.
    /// </summary>
    public Dictionary<int, SceneTemplateCfg> GetAllConfig()
    {
        return m_datas;
    }

    public SceneTemplateCfg Get(int id)
    {
        SceneTemplateCfg cfg = null;
        m_datas.TryGetValue(id, out cfg);
        // Returns null when the id is absent, and logs nothing, unlike RewardConfig.Get.
        return cfg;
    }
}
