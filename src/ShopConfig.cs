/*
 * Loads the Shop table keyed by row Id and offers two reads: one row by Id, or every row that has
 * a given Shop_id.
 */
using System;
using System.Collections.Generic;
using TD;
using TDStruct;
internal class ShopConfig : Singleton<ShopConfig>, IConfig
{
    private Dictionary<int, Shop> m_Datas = new Dictionary<int, Shop>();
    public void LoadData(Action<bool, string> LoadComplete)
    {
        string tableName = "Shop";
        Singleton<TDRoot>.Instance.Open(tableName + ".bytes");
        var arry = Singleton<TDRoot>.Instance.getTable(tableName).GetStructList<Shop>(new Shop());
        Singleton<TDRoot>.Instance.DeleteTable(tableName);
        for (int i = 0; i < arry.Length; i++)
        {
            m_Datas.Add(arry[i].Id, arry[i]); ;
        }
        if (LoadComplete != null) LoadComplete(true, tableName);
    }
    public Shop GetDataByID(int id)
    {
        Shop shop = null;
        m_Datas.TryGetValue(id, out shop);
        return shop;
    }
    /// <summary>
    /// Walks every entry on each call, so the cost grows with the whole table. Returns a new list,
    /// empty when no row matches, in the dictionary's enumeration order.
    /// </summary>
    public List<Shop> GetDataByShopID(int shopID)
    {
        List<Shop> list = new List<Shop>();
        foreach (KeyValuePair<int, Shop> pair in m_Datas)
        {
            if (pair.Value.Shop_id == shopID)
                list.Add(pair.Value);
        }
        return list;
    }
}
