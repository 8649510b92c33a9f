/*
 * Loads the Goods table into a dictionary keyed by Goods_id and looks rows up by that id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TD;

class GoodsConfig : Singleton<GoodsConfig>, IConfig
{
    private Dictionary<int, TDStruct.Goods> m_datas;
    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string tableName = "Goods";
        Singleton<TD.TDRoot>.Instance.Open(tableName + ".bytes");
        TD.Table table = Singleton<TD.TDRoot>.Instance.getTable(tableName);
        TDStruct.Goods[] dataDef = table.GetStructList<TDStruct.Goods>(new TDStruct.Goods());
        Singleton<TD.TDRoot>.Instance.DeleteTable(tableName);

        // Sized to the row count. Add throws if two rows share a Goods_id.
        m_datas = new Dictionary<int, TDStruct.Goods>(dataDef.Length);
        
        for (int i = 0; i < dataDef.Length; ++i)
        {
            m_datas.Add(dataDef[i].Goods_id, dataDef[i]);
        }

        if (LoadComplete != null)
            LoadComplete(true, tableName);
    }

    public TDStruct.Goods Get(int id)
    {
        TDStruct.Goods goods = null;
        // goods stays null on a miss, so an unknown id returns null. Calling before LoadData
        // throws, because m_datas is still null.
        m_datas.TryGetValue(id, out goods);
        return goods;
    }
}
