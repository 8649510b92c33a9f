/*
 * Holds the BattleSkillBuff table as a dictionary keyed by row Id. LoadData fills it once and
 * reports success through the callback, and Get then looks rows up by id.
 */
using System.Collections.Generic;
using TD;
using TDStruct;
using UnityEngine;

public class BattleSkillBuffConfig : Singleton<BattleSkillBuffConfig>, IConfig
{
    private Dictionary<int, TDStruct.BattleSkillBuff> m_scenedata;

    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string tableName = "BattleSkillBuff";
        TD.Singleton<TDRoot>.Instance.Open(tableName + ".bytes");
        TDStruct.BattleSkillBuff[] infolist = TD.Singleton<TDRoot>.Instance.getTable(tableName).GetStructList<TDStruct.BattleSkillBuff>(new TDStruct.BattleSkillBuff());
        TD.Singleton<TDRoot>.Instance.DeleteTable(tableName);
        m_scenedata = new Dictionary<int, TDStruct.BattleSkillBuff>(infolist.Length);
        for (int i = 0; i < infolist.Length; i++)
        {
            // A repeated Id makes Add throw, which ends the load without calling LoadComplete.
            m_scenedata.Add(infolist[i].Id, infolist[i]);
        }
        if (LoadComplete != null)
        {
            LoadComplete(true, tableName);
        }
    }

    public TDStruct.BattleSkillBuff Get(int id)
    {
        TDStruct.BattleSkillBuff ret = null;
        // A missing id leaves ret null.
        m_scenedata.TryGetValue(id, out ret);
        return ret;
    }
}
