/*
 * Loads the scene instance table as a plain array and serves it either whole or by Id through a
 * linear search.
 */
using System;
using TD;
using TDStruct;
//地图表
internal class SceneInstanceConfig : Singleton<SceneInstanceConfig>, IConfig
{
    private SceneInstanceCfg[] m_datas;
    public void LoadData(Action<bool, string> LoadComplete)
    {
        string tablename = "SceneInstanceCfg";
        //加载文件
        Singleton<TDRoot>.Instance.Open(tablename + ".bytes");
        m_datas = Singleton<TDRoot>.Instance.getTable(tablename).GetStructList<SceneInstanceCfg>(new SceneInstanceCfg());
        //移除对数据表的引用
        Singleton<TDRoot>.Instance.DeleteTable(tablename);

        if (LoadComplete != null) LoadComplete(true, tablename);
    }

    /// <summary>
    /// Returns the stored array itself, so every caller shares it with this instance.
    /// </summary>
    public SceneInstanceCfg[] Get()
    {
        return m_datas;
    }

    public SceneInstanceCfg GetInfoById(int id)
    {
        // Scans from the start and returns the first row whose Id matches, or the type's default
        // when none matches.
        return Array.Find<SceneInstanceCfg>(m_datas, info => info.Id == id);
    }
}
