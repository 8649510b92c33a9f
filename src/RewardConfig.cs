/*
 * Loads the RewardTemplate table into a dictionary keyed by each row's Id and answers lookups by
 * id. LoadData must run before Get, because m_datas stays null until then.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using TD;
using TDStruct;
using NetProtocal;
internal class RewardConfig : Singleton<RewardConfig>,IConfig
{
    private Dictionary<int, RewardTemplate> m_datas;

    public void LoadData(Action<bool, string> LoadComplete)
    {
        string tablename = "RewardTemplate";
        Singleton<TDRoot>.Instance.Open(tablename+ ".bytes");
        var arr = Singleton<TDRoot>.Instance.getTable(tablename).GetStructList<RewardTemplate>(new RewardTemplate());
        Singleton<TDRoot>.Instance.DeleteTable(tablename);
        m_datas = new Dictionary<int, RewardTemplate>(arr.Length);
        for (int i = 0; i < arr.Length; ++i)
        {
            // If two rows share an Id, Add throws, and the load stops before LoadComplete is
            // called.
            m_datas.Add(arr[i].Id, arr[i]);
        }
        if (LoadComplete != null) LoadComplete(true, tablename);
    }

    public RewardTemplate Get(int id)
    {
        RewardTemplate temp;
        if(m_datas.TryGetValue(id,out temp) == false)
            Debug.LogError("奖励表无此ID = " + id);
        // On a miss the error is logged and temp keeps its default, null, so the caller gets null
        // back.
        return temp;
    }
}
