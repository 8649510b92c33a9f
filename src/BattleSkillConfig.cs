/*
 * Reads the BattleSkill table into an Id-keyed dictionary once, then serves rows by id through
 * Get.
 */
using System.Collections.Generic;
using TD;
using TDStruct;
using UnityEngine;

public class BattleSkillConfig : Singleton<BattleSkillConfig>, IConfig
{
    private Dictionary<int, TDStruct.BattleSkill> m_scenedata;

    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string tableName = "BattleSkill";
        TD.Singleton<TDRoot>.Instance.Open(tableName + ".bytes");
        TDStruct.BattleSkill[] infolist = TD.Singleton<TDRoot>.Instance.getTable(tableName).GetStructList<TDStruct.BattleSkill>(new TDStruct.BattleSkill());
        // This comes after the rows are in infolist, and only that array is used from here on.
        TD.Singleton<TDRoot>.Instance.DeleteTable(tableName);
        m_scenedata = new Dictionary<int, TDStruct.BattleSkill>(infolist.Length);
        for (int i = 0; i < infolist.Length; i++)
        {
            m_scenedata.Add(infolist[i].Id, infolist[i]);
        }
        if (LoadComplete != null)
        {
            LoadComplete(true, tableName);
        }
    }

    public TDStruct.BattleSkill Get(int id)
    {
        TDStruct.BattleSkill ret = null;
        // Returns null for an unknown id, but throws if LoadData has not run yet.
        m_scenedata.TryGetValue(id, out ret);
        return ret;
    }
}
