/*
 * Loads the BattleSkillBulletEx table into an Id-keyed dictionary and answers lookups, treating
 * non-positive ids as absent.
 */
using System.Collections.Generic;
using TD;

public class BattleSkillBulletExConfig : Singleton<BattleSkillBulletExConfig>, IConfig
{
    private Dictionary<int, TDStruct.BattleSkillBulletEx> m_datas;

    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string tableName = "BattleSkillBulletEx";
        TD.Singleton<TDRoot>.Instance.Open(tableName + ".bytes");
        TDStruct.BattleSkillBulletEx[] infolist = TD.Singleton<TDRoot>.Instance.getTable(tableName).GetStructList<TDStruct.BattleSkillBulletEx>(new TDStruct.BattleSkillBulletEx());
        TD.Singleton<TDRoot>.Instance.DeleteTable(tableName);
        m_datas = new Dictionary<int, TDStruct.BattleSkillBulletEx>(infolist.Length);
        for (int i = 0; i < infolist.Length; i++)
        {
            m_datas.Add(infolist[i].Id, infolist[i]);
        }
        if (LoadComplete != null)
        {
            LoadComplete(true, tableName);
        }
    }

    public TDStruct.BattleSkillBulletEx Get(int id)
    {
        // Ids of zero or below return null before the dictionary is touched, so such an id works
        // even before LoadData has run.
        if (id <= 0)
        {
            return null;
        }

        TDStruct.BattleSkillBulletEx ret = null;
        // Positive ids not in the table also yield null.
        m_datas.TryGetValue(id, out ret);
        return ret;
    }
}
