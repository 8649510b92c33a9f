/*
 * Loads the Partner table into a dictionary keyed by Partner_id and, in the same pass, builds
 * illustrateList from rows whose Illustrate equals 1. Get serves single lookups,
 * GetAllIllustratePartner hands out the sorted list, and GetQualityColor maps a quality number to
 * a hex color string.
 */
using System.Collections.Generic;
using TD;
using TDStruct;
using UnityEngine;

class PartnerConfig : Singleton<PartnerConfig>, IConfig
{
    private Dictionary<int, Partner> m_datas;
    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string table_name = "Partner";
        TDRoot.Instance.Open(table_name + ".bytes");
        Partner[] result = TDRoot.Instance.getTable(table_name).GetStructList(new Partner());
        TDRoot.Instance.DeleteTable(table_name);
        m_datas = new Dictionary<int, Partner>(result.Length);
        illustrateList = new List<Partner>(result.Length);
        {
            Partner pInfo;
            for (int i = 0; i < result.Length; ++i)
            {
                pInfo = result[i];
                m_datas.Add(pInfo.Partner_id, pInfo);
                if (pInfo.Illustrate == 1)
                {
                    illustrateList.Add(pInfo);
                }
            }
        }
        // Sorts by Quality descending, then by Sort_id descending on ties: (Q5,S2), (Q5,S9),
        // (Q6,S1) become (Q6,S1), (Q5,S9), (Q5,S2). List.Sort is not stable, so rows equal in both
        // keys may swap.
        illustrateList.Sort(delegate (Partner info1, Partner info2)
        {
            if (info2.Quality == info1.Quality)
            {
                return info2.Sort_id.CompareTo(info1.Sort_id);
            }
            return info2.Quality.CompareTo(info1.Quality);
        });
        if (LoadComplete != null)
        {
            LoadComplete(true, table_name);
        }
    }

    public Partner Get(int id)
    {
        Partner cfg;
        if (!m_datas.TryGetValue(id, out cfg))
        {
            Debug.LogError("伙伴ID不存在， ID = " + id);
        }
        return cfg;
    }

    public string GetQualityColor(int color)
    {
        // Values 1 to 6 each map to their own string, and any other value falls back to the same
        // string as 1.
        switch (color)
        {
            case 1:
                return "ffffffff";
            case 2:
                return "48d648ff";
            case 3:
                return "55b5ffff";
            case 4:
                return "ad62deff";
            case 5:
                return "ff7200ff";
            case 6:
                return "ff2424ff";
            default:
                return "ffffffff";
        }
    }
    /// <summary>
    /// Assigned in LoadData, so it is null until the table has loaded.
    /// </summary>
    private List<Partner> illustrateList;

    /// <summary>
    /// 获取所有图鉴伙伴
    /// </summary>
    /// <returns></returns>
    public List<Partner> GetAllIllustratePartner()
    {
        return illustrateList;
    }
}
