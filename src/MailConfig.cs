/*
 * Loads the Mail table into a dictionary keyed by Mail_id and returns a row per id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using TD;


/// <summary>
/// Mail
/// </summary>
class MailConfig : Singleton<MailConfig>, IConfig
{
    private Dictionary<int, TDStruct.Mail> m_datas;
    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string tableName = "Mail";
        Singleton<TD.TDRoot>.Instance.Open(tableName + ".bytes");
        TD.Table table = Singleton<TD.TDRoot>.Instance.getTable(tableName);
        TDStruct.Mail[] dataDef = table.GetStructList<TDStruct.Mail>(new TDStruct.Mail());
        Singleton<TD.TDRoot>.Instance.DeleteTable(tableName);

        // A fresh dictionary is built per LoadData call and sized to the row count. Add throws on
        // a repeated Mail_id.
        m_datas = new Dictionary<int, TDStruct.Mail>(dataDef.Length);
        
        for (int i = 0; i < dataDef.Length; ++i)
        {
            m_datas.Add(dataDef[i].Mail_id, dataDef[i]);
        }

        if (LoadComplete != null)
            LoadComplete(true, tableName);
    }

    public TDStruct.Mail GetMailCfg(int id)
    {
        TDStruct.Mail mail = null;
        // An unknown id leaves mail null, so callers get null rather than an exception.
        m_datas.TryGetValue(id, out mail);
        return mail;
    }
}
