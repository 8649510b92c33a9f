/*
 * Loads the PartnerSkin table into a dictionary keyed by Skin_id. Get looks up one skin, and
 * GetPartnerSkinList filters the same dictionary by Partner_id.
 */
using System.Collections.Generic;
using TD;
using TDStruct;

class PartnerSkinConfig : Singleton<PartnerSkinConfig>, IConfig
{
    private Dictionary<int, PartnerSkin> m_datas;
    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string table_name = "PartnerSkin";
        TDRoot.Instance.Open(table_name + ".bytes");
        PartnerSkin[] result = TDRoot.Instance.getTable(table_name).GetStructList(new PartnerSkin());
        TDRoot.Instance.DeleteTable(table_name);
        m_datas = new Dictionary<int, PartnerSkin>(result.Length);
        for (int i = 0; i < result.Length; ++i)
        {
            // Skin_id must be unique across the table, or Add throws.
            m_datas.Add(result[i].Skin_id, result[i]);
        }
        if (LoadComplete != null)
        {
            LoadComplete(true, table_name);
        }
    }

    public PartnerSkin Get(int id)
    {
        PartnerSkin cfg;
        m_datas.TryGetValue(id, out cfg);
        return cfg;
    }

    /// <summary>
    /// 通过配表id， 伙伴id获取该伙伴拥有的皮肤model
    /// </summary>
    /// <param name="p_partner_cfg_id"></param>
    /// <returns></returns>
    public List<PartnerSkin> GetPartnerSkinList(int p_partner_cfg_id)
    {
        // Scans all skins linearly and returns a new list in the dictionary's enumeration order,
        // empty when the partner has none.
        List<PartnerSkin> skinList = new List<PartnerSkin>();
        foreach (var item in m_datas)
        {
            if (item.Value.Partner_id == p_partner_cfg_id)
            {
                skinList.Add(item.Value);
            }
        }
        return skinList;
    }
}
