/*
 * Loads the BasicEffect table into an id-keyed dictionary and answers lookups from it. LoadData
 * must run before Get, because the dictionary stays null until then.
 */
using System.Collections.Generic;
using TD;
using TDStruct;
using UnityEngine;

public class BasicEffectConfig : Singleton<BasicEffectConfig>, IConfig
{
    private Dictionary<int, TDStruct.BasicEffect> m_scenedata;

    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string tableName = "BasicEffect";
        TD.Singleton<TDRoot>.Instance.Open(tableName + ".bytes");
        TDStruct.BasicEffect[] infolist = TD.Singleton<TDRoot>.Instance.getTable(tableName).GetStructList<TDStruct.BasicEffect>(new TDStruct.BasicEffect());
        // This runs after the rows have been read into infolist, and the rest of the method uses
        // only that array.
        TD.Singleton<TDRoot>.Instance.DeleteTable(tableName);
        m_scenedata = new Dictionary<int, TDStruct.BasicEffect>(infolist.Length);
        for (int i = 0; i < infolist.Length; i++)
        {
            // Add throws on a repeated Id, which ends the load before the callback runs.
            m_scenedata.Add(infolist[i].Id, infolist[i]);
        }
        if (LoadComplete != null)
        {
            LoadComplete(true, tableName);
        }
    }

    public TDStruct.BasicEffect Get(int id)
    {
        TDStruct.BasicEffect ret = null;
        // An unknown id leaves ret null, so Get returns null instead of throwing.
        m_scenedata.TryGetValue(id, out ret);
        return ret;
    }
}
