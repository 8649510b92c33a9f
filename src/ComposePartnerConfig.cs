/*
 * Loads the ComposePartner table and keeps only rows whose Is_show is not 0. It indexes them three
 * ways: by Goods_id, from Reward_partner_id to Goods_id, and as a list sorted for display. All
 * three are filled in the same loop, so they hold the same set of rows.
 */
using System.Collections.Generic;
using TD;
using TDStruct;

class ComposePartnerConfig : Singleton<ComposePartnerConfig>, IConfig
{
    private Dictionary<int, ComposePartner> m_datas;
    private Dictionary<int, int> partnerDic;
    private List<ComposePartner> m_list;
    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string table_name = "ComposePartner";
        TDRoot.Instance.Open(table_name + ".bytes");
        ComposePartner[] result = TDRoot.Instance.getTable(table_name).GetStructList(new ComposePartner());
        TDRoot.Instance.DeleteTable(table_name);
        m_datas = new Dictionary<int, ComposePartner>(result.Length);
        partnerDic = new Dictionary<int, int>(result.Length);
        m_list = new List<ComposePartner>(result.Length);
        {
            ComposePartner cpInfo;
            for (int i = 0; i < result.Length; ++i)
            {
                cpInfo = result[i];
                // Hidden rows are left out of all three collections, so Get and GetPartnerFormula
                // cannot find them.
                if (cpInfo.Is_show == 0)
                {
                    continue;
                }
                m_datas.Add(result[i].Goods_id, result[i]);
                // Each shown row needs a unique Reward_partner_id, or Add throws.
                partnerDic.Add(result[i].Reward_partner_id, result[i].Goods_id);
                m_list.Add(cpInfo);
            }
        }
        // 排序
        m_list.Sort(delegate (ComposePartner info1, ComposePartner info2)
        {
            // Sorts descending by Sort_id, so rows with Sort_id 3, 7, 5 end up as 7, 5, 3.
            return info2.Sort_id.CompareTo(info1.Sort_id);
        });
        if (LoadComplete != null)
        {
            LoadComplete(true, table_name);
        }
    }

    public ComposePartner Get(int id)
    {
        ComposePartner cfg;
        m_datas.TryGetValue(id, out cfg);
        return cfg;
    }

    public int GetPartnerFormula(int partnerId)
    {
        int fmlaId;
        // Returns 0 when the partner has no shown formula, because fmlaId keeps its int default.
        partnerDic.TryGetValue(partnerId, out fmlaId);
        return fmlaId;
    }

    public List<ComposePartner> GetAllFormula()
    {
        // Returns the stored list itself, so changes made by a caller affect later calls.
        return m_list;
    }
}
