/*
 * Holds the scene table keyed by ChapterID, filled by LoadData. It answers lookups by chapter with
 * either the whole row or just its AreaID.
 */
using System;
using System.Collections.Generic;
using TD;
using TDStruct;
// 副本地图表
internal class SceneConfig : Singleton<SceneConfig>, IConfig
{
    /// <summary>
    /// Created together with the instance; LoadData only adds to it and never clears it.
    /// </summary>
    private Dictionary<int, SceneCfg> m_Datas = new Dictionary<int, SceneCfg>();
    public void LoadData(Action<bool, string> LoadComplete)
    {
        string tableName = "SceneCfg";
        //加载文件
        Singleton<TDRoot>.Instance.Open(tableName + ".bytes");
        var arry = Singleton<TDRoot>.Instance.getTable(tableName).GetStructList<SceneCfg>(new SceneCfg());
        //移除对数据表的引用
        Singleton<TDRoot>.Instance.DeleteTable(tableName);
        for (int i = 0; i < arry.Length; i++)
        {
            // The key is ChapterID, not a row id. Two rows with the same chapter make Add throw,
            // which ends the load.
            m_Datas.Add(arry[i].ChapterID, arry[i]); ;
        }
        if (LoadComplete != null) LoadComplete(true, tableName);
    }
    public SceneCfg GetSceneCfgById(int chapterID)
    {
        SceneCfg cfg = null;
        m_Datas.TryGetValue(chapterID, out cfg);
        return cfg;
    }
    public int GetSceneAreaID(int chapterID)
    {
        int areaID = 0;
        SceneCfg cfg = null;
        m_Datas.TryGetValue(chapterID, out cfg);
        // areaID stays 0 when the chapter has no row, so a result of 0 also means not found.
        if(cfg != null)
        {
            areaID = cfg.AreaID;
        }
        return areaID;
    }
}
