/*
 * Loads the ExpTrain table keyed by Id. GetExpTrainCfg returns the row for an id, or null when the
 * id is absent.
 */
using UnityEngine;
using System.Collections.Generic;
using TD;
using TDStruct;

class ExpTrainConfig : Singleton<ExpTrainConfig>, IConfig
{
    private Dictionary<int, TDStruct.ExpTrain> m_datas;
    

    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string tableName = "ExpTrain";
        Singleton<TD.TDRoot>.Instance.Open(tableName + ".bytes");
        TD.Table table = Singleton<TD.TDRoot>.Instance.getTable(tableName);
        TDStruct.ExpTrain[] dataDef = table.GetStructList<TDStruct.ExpTrain>(new TDStruct.ExpTrain());
        Singleton<TD.TDRoot>.Instance.DeleteTable(tableName);
        // A new dictionary is built per LoadData call, and Add throws on a repeated Id.
        m_datas = new Dictionary<int, ExpTrain>(dataDef.Length);

        for (int i = 0; i < dataDef.Length; ++i)
        {
            m_datas.Add(dataDef[i].Id, dataDef[i]);
        }

        if (LoadComplete != null)
            LoadComplete(true, tableName);
    }


    public TDStruct.ExpTrain GetExpTrainCfg(int id)
    {
        TDStruct.ExpTrain ret;
        // ret needs no initial value because TryGetValue always assigns its out parameter, using
        // null on a miss.
        m_datas.TryGetValue(id, out ret);
        return ret;
    }

}
