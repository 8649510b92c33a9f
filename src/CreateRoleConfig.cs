/*
 * Loads CreateRoleCfg rows keyed by Id and counts how many rows carry a first, last or full name.
 * Each count is worked out on first read by scanning every row and is then kept. A count of 0 also
 * means "not yet counted", so it is rescanned on every read until it becomes nonzero.
 */
using System.Collections.Generic;
using TD;
using TDStruct;
using UnityEngine;

internal class CreateRoleConfig : Singleton<CreateRoleConfig>, IConfig
{
    int mFirstNameCount = 0;
    int mLastNameCount = 0;
    int mFullNameCount = 0;
    /// <summary>
    /// Created with the instance, so the count properties can be read before LoadData and simply
    /// return 0.
    /// </summary>
    Dictionary<int, TDStruct.CreateRoleCfg> m_Datas = new Dictionary<int, TDStruct.CreateRoleCfg>();
    public int FirstNameCount
    {
        get
        {
            // A count read before LoadData stays 0 and is recounted later, so an early read does
            // not freeze it. A nonzero count is never refreshed.
            if (mFirstNameCount == 0)
            {
                foreach (var v in m_Datas)
                {
                    if (!string.IsNullOrEmpty(v.Value.FirstName))
                    {
                        mFirstNameCount++;
                    }
                }
            }
            return mFirstNameCount;
        }
    }

    public int LastNameCount
    {
        get
        {
            if (mLastNameCount == 0)
            {
                foreach (var v in m_Datas)
                {
                    if (!string.IsNullOrEmpty(v.Value.LastName))
                    {
                        mLastNameCount++;
                    }
                }
            }
            return mLastNameCount;
        }
    }

    public int FullNameCount
    {
        get
        {
            if (mFullNameCount == 0)
            {
                foreach (var v in m_Datas)
                {
                    if (!string.IsNullOrEmpty(v.Value.FullName))
                    {
                        mFullNameCount++;
                    }
                }
            }
            return mFullNameCount;
        }
    }

    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string tableName = "CreateRoleCfg";
        TD.Singleton<TDRoot>.Instance.Open(tableName + ".bytes");
        TDStruct.CreateRoleCfg[] infolist = TD.Singleton<TDRoot>.Instance.getTable(tableName).GetStructList<TDStruct.CreateRoleCfg>(new TDStruct.CreateRoleCfg());
        TD.Singleton<TDRoot>.Instance.DeleteTable(tableName);
        // Rows are added to the existing dictionary, so a second LoadData call throws on the first
        // repeated Id.
        for (int i = 0; i < infolist.Length; i++)
        {
            m_Datas.Add(infolist[i].Id, infolist[i]);
        }
        if (LoadComplete != null)
        {
            LoadComplete(true, tableName);
        }
    }
    public TDStruct.CreateRoleCfg GetData(int index)
    {
        TDStruct.CreateRoleCfg ret = null;
        // Returns the row with that Id, or null; index is a key, not a position.
        if (m_Datas.TryGetValue(index, out ret))
        {
            return ret;
        }
        return ret;
    }
}
