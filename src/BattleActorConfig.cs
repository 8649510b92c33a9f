/*
 * Reads the BattleActor table into a dictionary keyed by row Id and serves lookups from it. The
 * callback is invoked with true only after every row is stored, and an exception during the load
 * skips it.
 */
using System.Collections.Generic;
using TD;
using TDStruct;
using UnityEngine;

public class BattleActorConfig : Singleton<BattleActorConfig>, IConfig
{
    private Dictionary<int, TDStruct.BattleActor> m_scenedata;

    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string tableName = "BattleActor";
        TD.Singleton<TDRoot>.Instance.Open(tableName + ".bytes");
        TDStruct.BattleActor[] infolist = TD.Singleton<TDRoot>.Instance.getTable(tableName).GetStructList<TDStruct.BattleActor>(new TDStruct.BattleActor());
        TD.Singleton<TDRoot>.Instance.DeleteTable(tableName);
        m_scenedata = new Dictionary<int, TDStruct.BattleActor>(infolist.Length);
        for (int i = 0; i < infolist.Length; i++)
        {
            m_scenedata.Add(infolist[i].Id, infolist[i]);
        }
        if (LoadComplete != null)
        {
            LoadComplete(true, tableName);
        }
    }

    public TDStruct.BattleActor Get(int id)
    {
        // Returns null for an unknown id; calling this before LoadData throws, since m_scenedata
        // is still null.
        TDStruct.BattleActor ret = null;
        m_scenedata.TryGetValue(id, out ret);
        return ret;
    }
}
