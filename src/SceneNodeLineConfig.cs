/*
 * Loads the table of lines between scene nodes into an array and exposes it through Get, with no
 * filtering or indexing.
 */
using System;
using TD;
using TDStruct;
//副本地图上NODE之间的连线配置表
internal class SceneNodeLineConfig : Singleton<SceneNodeLineConfig>, IConfig
{
    private SceneNodeLineCfg[] m_datas;
    public void LoadData(Action<bool, string> LoadComplete)
    {
        string tablename = "SceneNodeLineCfg";
        //加载文件
        Singleton<TDRoot>.Instance.Open(tablename + ".bytes");
        m_datas = Singleton<TDRoot>.Instance.getTable(tablename).GetStructList<SceneNodeLineCfg>(new SceneNodeLineCfg());
        //移除对数据表的引用
        Singleton<TDRoot>.Instance.DeleteTable(tablename);

        if (LoadComplete != null) LoadComplete(true, tablename);
    }

    /// <summary>
    /// Null until LoadData has run; callers receive the stored array rather than a copy.
    /// </summary>
    public SceneNodeLineCfg[] Get()
    {
        return m_datas;
    }
}
