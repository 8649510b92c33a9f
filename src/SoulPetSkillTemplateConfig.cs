/*
 * Loads the PetSkillTemplate table into a dictionary keyed by Id for lookup through Get; LoadData
 * must run first.
 */
using System.Collections.Generic;
using TD;
using TDStruct;

class SoulPetSkillTemplateConfig : Singleton<SoulPetSkillTemplateConfig>, IConfig
{
    private Dictionary<int, PetSkillTemplate> m_datas;
    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string table_name = "PetSkillTemplate";
        TDRoot.Instance.Open(table_name + ".bytes");
        PetSkillTemplate[] result = TDRoot.Instance.getTable(table_name).GetStructList(new PetSkillTemplate());
        TDRoot.Instance.DeleteTable(table_name);
        m_datas = new Dictionary<int, PetSkillTemplate>(result.Length);
        for (int i = 0; i < result.Length; ++i)
        {
            // Ids must be unique, because Add throws on repeats.
            m_datas.Add(result[i].Id, result[i]);
        }

        if (LoadComplete != null)
        {
            LoadComplete(true, table_name);
        }
    }

    public PetSkillTemplate Get(int id)
    {
        PetSkillTemplate cfg;
        // A missing id returns the default with no log.
        m_datas.TryGetValue(id, out cfg);
        return cfg;
    }
}
