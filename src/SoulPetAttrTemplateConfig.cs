/*
 * Loads the PetAttrTemplate table into a dictionary keyed by Id, which Get reads afterward.
 */
using System.Collections.Generic;
using TD;
using TDStruct;

class SoulPetAttrTemplateConfig : Singleton<SoulPetAttrTemplateConfig>, IConfig
{
    private Dictionary<int, PetAttrTemplate> m_datas;
    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string table_name = "PetAttrTemplate";
        TDRoot.Instance.Open(table_name + ".bytes");
        PetAttrTemplate[] result = TDRoot.Instance.getTable(table_name).GetStructList(new PetAttrTemplate());
        TDRoot.Instance.DeleteTable(table_name);
        m_datas = new Dictionary<int, PetAttrTemplate>(result.Length);
        for (int i = 0; i < result.Length; ++i)
        {
            // A repeated Id makes Add throw, which leaves the callback uncalled.
            m_datas.Add(result[i].Id, result[i]);
        }

        if (LoadComplete != null)
        {
            LoadComplete(true, table_name);
        }
    }

    public PetAttrTemplate Get(int id)
    {
        PetAttrTemplate cfg;
        // A missing id quietly returns cfg's default.
        m_datas.TryGetValue(id, out cfg);
        return cfg;
    }
}
