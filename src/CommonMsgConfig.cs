/*
 * Loads CommonMsg rows keyed by Msg_id. It returns either the row or its message text, with escape
 * sequences turned into real characters.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using TD;
using TDStruct;
using UnityEngine;

public class CommonMsgConfig : Singleton<CommonMsgConfig>, IConfig
{
    private Dictionary<int, TDStruct.CommonMsg> m_scenedata;

    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string tableName = "CommonMsg";
        TD.Singleton<TDRoot>.Instance.Open(tableName + ".bytes");
        TDStruct.CommonMsg[] infolist = TD.Singleton<TDRoot>.Instance.getTable(tableName).GetStructList<TDStruct.CommonMsg>(new TDStruct.CommonMsg());
        TD.Singleton<TDRoot>.Instance.DeleteTable(tableName);
        m_scenedata = new Dictionary<int, TDStruct.CommonMsg>(infolist.Length);
        for (int i = 0; i < infolist.Length; i++)
        {
            // The key is the Msg_id column, not an Id column.
            m_scenedata.Add(infolist[i].Msg_id, infolist[i]);
        }
        if (LoadComplete != null)
        {
            LoadComplete(true, tableName);
        }
    }

    public TDStruct.CommonMsg Get(int id)
    {
        TDStruct.CommonMsg ret = null;
        m_scenedata.TryGetValue(id, out ret);
        return ret;
    }

    public string GetString(int id)
    {
        TDStruct.CommonMsg ret = null;
        m_scenedata.TryGetValue(id, out ret);
        if (ret == null)
        {
            // A missing id yields visible placeholder text rather than null; for example, id 42
            // gives "not find 42".
            return "not find " + id;
        }

        // Regex.Unescape turns a stored backslash-n into a newline. A malformed escape in Msg_body
        // makes it throw.
        return Regex.Unescape(ret.Msg_body);
    }
}
