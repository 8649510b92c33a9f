/*
 * Loads the Friend table keyed by Id and reads three limit fields, each taken from the row whose
 * Id is 1.
 */
using UnityEngine;
using System.Collections.Generic;
using TD;
using TDStruct;

/// <summary>
/// friend
/// </summary>
class FriendConfig : Singleton<FriendConfig>, IConfig
{
    /// <summary>
    /// Created with the object, so LoadData adds onto it. A second call throws on the first Id
    /// already present.
    /// </summary>
    private Dictionary<int, TDStruct.Friend> m_Datas = new Dictionary<int, TDStruct.Friend>();

    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string tableName = "Friend";
        Singleton<TD.TDRoot>.Instance.Open(tableName + ".bytes");
        TD.Table table = Singleton<TD.TDRoot>.Instance.getTable(tableName);
        TDStruct.Friend[] dataDef = table.GetStructList<TDStruct.Friend>(new TDStruct.Friend());
        Singleton<TD.TDRoot>.Instance.DeleteTable(tableName);

        for (int i = 0; i < dataDef.Length; ++i)
        {
            m_Datas.Add(dataDef[i].Id, dataDef[i]);
        }

        if (LoadComplete != null)
            LoadComplete(true, tableName);
    }

    /// <summary>
    /// 取好友上限
    /// </summary>
    /// <returns></returns>
    public int GetFriendNumUpLimit()
    {
        // The indexer throws KeyNotFoundException when no row has Id 1, and this holds for all
        // three getters.
        return m_Datas[1].Friend_num_limit;
    }

    /// <summary>
    /// 取可接受赠送活力
    /// </summary>
    /// <returns></returns>
    public int GetReceiveStrengthUpLimit()
    {
        return m_Datas[1].Receive_donate_limit;
    }

    public int GetGiveStrengthUpLimit()
    {
        return m_Datas[1].Donate_times_limit;
    }

}
