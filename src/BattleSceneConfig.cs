/*
 * Loads the BattleScene table into an Id-keyed dictionary; GetBattleScene returns a row or null.
 */
using System.Collections.Generic;
using TD;
using TDStruct;
using UnityEngine;

internal class BattleSceneConfig : Singleton<BattleSceneConfig>, IConfig
{
    private Dictionary<int, TDStruct.BattleScene> m_scenedata;

    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        // The table name is written out in four places here, and Open, getTable, DeleteTable and
        // the callback must all use the same string.
        TD.Singleton<TDRoot>.Instance.Open("BattleScene.bytes");
        TDStruct.BattleScene[] infolist = TD.Singleton<TDRoot>.Instance.getTable("BattleScene").GetStructList<TDStruct.BattleScene>(new TDStruct.BattleScene());
        TD.Singleton<TDRoot>.Instance.DeleteTable("BattleScene");
        m_scenedata = new Dictionary<int, TDStruct.BattleScene>(infolist.Length);
        for (int i = 0; i < infolist.Length; i++)
        {
            m_scenedata.Add(infolist[i].Id, infolist[i]);
        }
        if (LoadComplete != null)
        {
            LoadComplete(true, "BattleScene");
        }
    }

    public TDStruct.BattleScene GetBattleScene(int id)
    {
        TDStruct.BattleScene ret = null;
        // Unknown ids give null; calling this before LoadData throws because the dictionary is
        // still null.
        m_scenedata.TryGetValue(id, out ret);
        return ret;
    }
}
