/*
 * Holds the BattleSkillEx table in an Id-keyed dictionary that LoadData fills and Get reads.
 */
using System.Collections.Generic;
using TD;

public class BattleSkillExConfig : Singleton<BattleSkillExConfig>, IConfig
{
    /// <summary>
    /// Null until LoadData runs, and Get dereferences it without a check.
    /// </summary>
    private Dictionary<int, TDStruct.BattleSkillEx> m_datas;

    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string tableName = "BattleSkillEx";
        TD.Singleton<TDRoot>.Instance.Open(tableName + ".bytes");
        TDStruct.BattleSkillEx[] infolist = TD.Singleton<TDRoot>.Instance.getTable(tableName).GetStructList<TDStruct.BattleSkillEx>(new TDStruct.BattleSkillEx());
        TD.Singleton<TDRoot>.Instance.DeleteTable(tableName);
        m_datas = new Dictionary<int, TDStruct.BattleSkillEx>(infolist.Length);
        for (int i = 0; i < infolist.Length; i++)
        {
            m_datas.Add(infolist[i].Id, infolist[i]);
        }
        if (LoadComplete != null)
        {
            // Success is reported only after every row is stored; a failure earlier throws instead
            // of calling back with false.
            LoadComplete(true, tableName);
        }
    }

    public TDStruct.BattleSkillEx Get(int id)
    {
        TDStruct.BattleSkillEx ret = null;
        m_datas.TryGetValue(id, out ret);
        return ret;
    }
}
