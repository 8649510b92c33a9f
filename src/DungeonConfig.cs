/*
 * Loads the Dungeon table into a dictionary keyed by Id, then answers lookups by scanning its
 * values for a matching Type_id, and optionally a matching Pos. LoadData must run before either
 * getter, because m_datas stays null until then.
 */
using UnityEngine;
using System.Collections.Generic;
using TD;
using TDStruct;

/// <summary>
/// dungeon
/// </summary>
class DungeonConfig : Singleton<DungeonConfig>, IConfig
{
    private Dictionary<int, TDStruct.Dungeon> m_datas;

    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string tableName = "Dungeon";
        Singleton<TD.TDRoot>.Instance.Open(tableName + ".bytes");
        TD.Table table = Singleton<TD.TDRoot>.Instance.getTable(tableName);
        TDStruct.Dungeon[] dataDef = table.GetStructList<TDStruct.Dungeon>(new TDStruct.Dungeon());
        Singleton<TD.TDRoot>.Instance.DeleteTable(tableName);
        // The dictionary is sized to the row count. Add throws on a repeated Id, so every Id in
        // the table must be unique.
        m_datas = new Dictionary<int, Dungeon>(dataDef.Length);
        for (int i = 0; i < dataDef.Length; ++i)
        {
            m_datas.Add(dataDef[i].Id, dataDef[i]);
        }
        if (LoadComplete != null)
            LoadComplete(true, tableName);
    }

    /// <param name="type">类型</param>
    public List<TDStruct.Dungeon> GetDungeonList(int type)
    {
        // A new list is built on each call, and it is empty when no row has this Type_id.
        List<TDStruct.Dungeon> list = new List<TDStruct.Dungeon>();
        foreach (var item in m_datas)
        {
            if (item.Value.Type_id == type)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    //get dungeon cfg by dungeon type & dungeon layer
    public TDStruct.Dungeon GetDungeonCfg(int type,int level)
    {
        TDStruct.Dungeon ret = null;
        // Scans every row. If several rows share the same Type_id and Pos, the one enumerated last
        // is returned; null is returned when none match.
        foreach (var kv in m_datas)
        {
            if (kv.Value.Type_id == type && kv.Value.Pos == level)
            {
                ret = kv.Value;
            } 
        }
        return ret;
    }
}
