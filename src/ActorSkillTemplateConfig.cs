/*
 * Builds a two-level index from the MajorSkillTemplate table: Major_id first, then Template_id,
 * each leading to that row's Skill_order_list array. LoadData must run first, and Get then walks
 * both levels.
 */
using System.Collections.Generic;
using TD;
using TDStruct;

class ActorSkillTemplateConfig : Singleton<ActorSkillTemplateConfig>, IConfig
{
    private Dictionary<int, Dictionary<int, int[]>> m_datas;

    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string table_name = "MajorSkillTemplate";
        TDRoot.Instance.Open(table_name + ".bytes");
        MajorSkillTemplate[] result = TDRoot.Instance.getTable(table_name).GetStructList(new MajorSkillTemplate());
        TDRoot.Instance.DeleteTable(table_name);
        m_datas = new Dictionary<int, Dictionary<int, int[]>>(result.Length);
        {
            Dictionary<int, int[]> content;
            for (int i = 0; i < result.Length; ++i)
            {
                // Groups rows by Major_id: the inner dictionary is created on the first row for an
                // actor and reused for later rows of the same actor.
                if (!m_datas.TryGetValue(result[i].Major_id, out content))
                {
                    content = new Dictionary<int, int[]>();
                    m_datas.Add(result[i].Major_id, content);
                }

                // A repeated Template_id under one Major_id makes Add throw.
                content.Add(result[i].Template_id, result[i].Skill_order_list);
            }
        }

        if (LoadComplete != null)
        {
            LoadComplete(true, table_name);
        }
    }

    /// <summary>
    /// Returns null when either level is missing, for example a known actor with an unknown
    /// template id.
    /// </summary>
    public int[] Get(int actorId, int templateId)
    {
        Dictionary<int, int[]> content;
        int[] ints = null;
        if (m_datas.TryGetValue(actorId, out content))
        {
            content.TryGetValue(templateId, out ints);
        }
        return ints;
    }
}
