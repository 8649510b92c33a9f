/*
 * Loads the Score table into a dictionary keyed by Score_type, so each type maps to one row, and
 * returns that row by type.
 */
using System;
using System.Collections.Generic;
using TD;
using TDStruct;
internal class ScoreConfig : Singleton<ScoreConfig>, IConfig
{
    private Dictionary<int, Score> m_Datas = new Dictionary<int, Score>();
    public void LoadData(Action<bool, string> LoadComplete)
    {
        string tableName = "Score";
        Singleton<TDRoot>.Instance.Open(tableName + ".bytes");
        var arry = Singleton<TDRoot>.Instance.getTable(tableName).GetStructList<Score>(new Score());
        Singleton<TDRoot>.Instance.DeleteTable(tableName);
        for (int i = 0; i < arry.Length; i++)
        {
            // A second row with the same Score_type makes Add throw and stops the load.
            m_Datas.Add(arry[i].Score_type, arry[i]); ;
        }
        if (LoadComplete != null) LoadComplete(true, tableName);
    }
    public Score GetData(int type)
    {
        Score score = null;
        m_Datas.TryGetValue(type, out score);
        // Null when no row has this type.
        return score;
    }
}
