/*
 * Loads the BattleSkillEffect table into a dictionary keyed by row Id. LoadData must finish before
 * Get, which returns the row for an id or null when none matches.
 */
using System.Collections.Generic;
using TD;
using TDStruct;
using UnityEngine;

public class BattleSkillEffectConfig : Singleton<BattleSkillEffectConfig>, IConfig
{
    private Dictionary<int, TDStruct.BattleSkillEffect> m_scenedata;

    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string tableName = "BattleSkillEffect";
        TD.Singleton<TDRoot>.Instance.Open(tableName + ".bytes");
        TDStruct.BattleSkillEffect[] infolist = TD.Singleton<TDRoot>.Instance.getTable(tableName).GetStructList<TDStruct.BattleSkillEffect>(new TDStruct.BattleSkillEffect());
        TD.Singleton<TDRoot>.Instance.DeleteTable(tableName);
        m_scenedata = new Dictionary<int, TDStruct.BattleSkillEffect>(infolist.Length);
        for (int i = 0; i < infolist.Length; i++)
        {
            // Keys come from Id, so each Id must be unique in the table; otherwise Add throws and
            // the callback never fires.
            m_scenedata.Add(infolist[i].Id, infolist[i]);
        }
        if (LoadComplete != null)
        {
            LoadComplete(true, tableName);
        }
    }

    public TDStruct.BattleSkillEffect Get(int id)
    {
        TDStruct.BattleSkillEffect ret = null;
        m_scenedata.TryGetValue(id, out ret);
        return ret;
    }
}
