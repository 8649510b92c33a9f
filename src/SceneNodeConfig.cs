/*
 * Loads the scene node table into an array during LoadData and hands that same array out through
 * Get, which returns null until LoadData has run.
 */
using System;
using TD;
using TDStruct;
//节点行为配置表
internal class SceneNodeConfig : Singleton<SceneNodeConfig>, IConfig
{
    private SceneNodeCfg[] m_datas;
    public void LoadData(Action<bool, string> LoadComplete)
    {
        string tablename = "SceneNodeCfg";
        //加载文件
        Singleton<TDRoot>.Instance.Open(tablename + ".bytes");
        m_datas = Singleton<TDRoot>.Instance.getTable(tablename).GetStructList<SceneNodeCfg>(new SceneNodeCfg());
        //移除对数据表的引用
        Singleton<TDRoot>.Instance.DeleteTable(tablename);

        if (LoadComplete != null) LoadComplete(true, tablename);
    }

    public SceneNodeCfg[] Get()
    {
        return m_datas;
    }
}
