/*
 * Loads the ActiveChooseGet table keyed by Day and reads per-day choice data from it. Each day row
 * carries three slots. The two getters map a slot index of 1, 2 or 3 to the matching Show or
 * Show_number field and return 0 for anything missing.
 */
using System.Collections.Generic;
using TD;
using TDStruct;
using UnityEngine;

internal class ChooseGiveConfig : Singleton<ChooseGiveConfig>, IConfig
{
    private Dictionary<int, TDStruct.ActiveChooseGet> m_datas;

    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string tableName = "ActiveChooseGet";
        TD.Singleton<TDRoot>.Instance.Open(tableName + ".bytes");
        TDStruct.ActiveChooseGet[] infolist = TD.Singleton<TDRoot>.Instance.getTable(tableName).GetStructList<TDStruct.ActiveChooseGet>(new TDStruct.ActiveChooseGet());
        TD.Singleton<TDRoot>.Instance.DeleteTable(tableName);
        m_datas = new Dictionary<int, TDStruct.ActiveChooseGet>(infolist.Length);
        for (int i = 0; i < infolist.Length; i++)
        {
            // The key is Day, so each day may appear only once; otherwise Add throws.
            m_datas.Add(infolist[i].Day, infolist[i]);
        }
        if (LoadComplete != null)
        {
            LoadComplete(true, tableName);
        }
    }

    public int GetDayChoose(int p_day, int p_index)
    {
        foreach (KeyValuePair<int, TDStruct.ActiveChooseGet> dataInfo in m_datas)
        {
            if (dataInfo.Value.Day == p_day)
            {
                // The slot index picks a field, so p_index 2 on day 3 returns that row's Show2.
                // Any other index falls through the chain, and because Day is unique no later row
                // matches, so the method returns 0.
                if (p_index == 1)
                {
                    return dataInfo.Value.Show1;
                }
                else if (p_index == 2)
                {
                    return dataInfo.Value.Show2;
                }
                else if (p_index == 3)
                {
                    return dataInfo.Value.Show3;
                }
            }
        }
        // 0 is returned both for an unknown day and for an index outside 1 to 3.
        return 0;
    }

    public int GetDayChooseNum(int p_day, int p_index)
    {
        foreach (KeyValuePair<int, TDStruct.ActiveChooseGet> dataInfo in m_datas)
        {
            if (dataInfo.Value.Day == p_day)
            {
                // Uses the same slot mapping as GetDayChoose but reads the Show_number fields.
                if (p_index == 1)
                {
                    return dataInfo.Value.Show_number1;
                }
                else if (p_index == 2)
                {
                    return dataInfo.Value.Show_number2;
                }
                else if (p_index == 3)
                {
                    return dataInfo.Value.Show_number3;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Returns the Day 1 row, or null when the table has no Day 1.
    /// </summary>
    public TDStruct.ActiveChooseGet GetDeflut()
    {
        TDStruct.ActiveChooseGet m_Deflut = null;
        foreach (KeyValuePair<int, TDStruct.ActiveChooseGet> dataInfo in m_datas)
        {
            if (dataInfo.Value.Day == 1)
            {
                m_Deflut = dataInfo.Value;
            }
        }
        return m_Deflut;
    }

}
