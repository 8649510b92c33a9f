/*
 * Loads the TrialRewardType table into a list kept in file order. It answers lookups by reward id
 * and by type string, and tells whether a reward is one of three curio types. Lookups scan the
 * list linearly, so when ids or types repeat, the earliest row wins.
 */
using System.Collections.Generic;
using TD;

class TrialRewardTypeConfig : Singleton<TrialRewardTypeConfig>, IConfig
{
    private List<TDStruct.TrialRewardType> m_Datas
        = new List<TDStruct.TrialRewardType>();
    public TrialRewardTypeConfig()
    {
    }

    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string tableName = "TrialRewardType";

        TDRoot.Instance.Open(tableName + ".bytes");

        TDStruct.TrialRewardType[] _array = TDRoot.Instance.getTable(tableName).GetStructList<TDStruct.TrialRewardType>(new TDStruct.TrialRewardType());
        
        TDRoot.Instance.DeleteTable(tableName);

        for (int i = 0; i < _array.Length; i++)
        {
            // Unlike the keyed loaders, a list accepts duplicate rows without throwing.
            m_Datas.Add(_array[i]);
        }

        if (LoadComplete != null)
        {
            LoadComplete.Invoke(true, tableName);
        }
    }

    public TDStruct.TrialRewardType GetRewardById(int iRewardID)
    {
        for (int i = 0; i < m_Datas.Count; i++)
        {
            if (m_Datas[i].Reward_id == iRewardID)
            {
                return m_Datas[i];
            }
        }
        return null;
    }

    public TDStruct.TrialRewardType GetRewardByType(string sRewardType)
    {
        for (int i = 0; i < m_Datas.Count; i++)
        {
            // Matching is exact and case-sensitive, and a row whose Type is null throws
            // NullReferenceException here.
            if (m_Datas[i].Type.Equals(sRewardType))
            {
                return m_Datas[i];
            }
        }
        return null;
    }

    public bool IsAntique(int iRewardID)
    {
        var reward = GetRewardById(iRewardID);
        if (reward != null)
        {
            // Example: a row with Type "curio2" gives true, while "Curio2" or an unknown id gives
            // false.
            if (reward.Type == "curio1"
                || reward.Type == "curio2"
                || reward.Type == "curio3")
            {
                return true;
            }

            return false;
        }
        return false;
    }
}
