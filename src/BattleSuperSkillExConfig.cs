/*
 * Loads the BattleSuperSkillEx table into an Id-keyed dictionary. Get returns a row by id, or null
 * when the id is absent.
 */
using System.Collections.Generic;
using TD;

public class BattleSuperSkillExConfig : Singleton<BattleSuperSkillExConfig>, IConfig
{
    private Dictionary<int, TDStruct.BattleSuperSkillEx> m_datas;

    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string tableName = "BattleSuperSkillEx";
        TD.Singleton<TDRoot>.Instance.Open(tableName + ".bytes");
        TDStruct.BattleSuperSkillEx[] infolist = TD.Singleton<TDRoot>.Instance.getTable(tableName).GetStructList<TDStruct.BattleSuperSkillEx>(new TDStruct.BattleSuperSkillEx());
        TD.Singleton<TDRoot>.Instance.DeleteTable(tableName);
        m_datas = new Dictionary<int, TDStruct.BattleSuperSkillEx>(infolist.Length);
        for (int i = 0; i < infolist.Length; i++)
        {
            // Add throws on a duplicate Id, which stops the load before LoadComplete.
            m_datas.Add(infolist[i].Id, infolist[i]);
        }
        if (LoadComplete != null)
        {
            LoadComplete(true, tableName);
        }
    }

    public TDStruct.BattleSuperSkillEx Get(int id)
    {
        TDStruct.BattleSuperSkillEx ret = null;
        // Called before LoadData, this throws because m_datas is still null.
        m_datas.TryGetValue(id, out ret);
        return ret;
    }
}
