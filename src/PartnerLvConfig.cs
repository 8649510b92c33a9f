/*
 * Keeps the PartnerLv rows in table order, treating index i as level i+1. Level and experience
 * answers all come from the rows' cumulative Need_exp values.
 */
using TD;
using TDStruct;

class PartnerLvConfig : Singleton<PartnerLvConfig>, IConfig
{
    private PartnerLv[] m_datas;
    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string table_name = "PartnerLv";
        TDRoot.Instance.Open(table_name + ".bytes");
        m_datas = TDRoot.Instance.getTable(table_name).GetStructList(new PartnerLv());
        if (LoadComplete != null)
        {
            LoadComplete(true, table_name);
        }
    }

    public PartnerLv GetLevelInfo(int level)
    {
        // Level 0 or below gives null, and a level above the row count indexes past the array and
        // throws.
        return level > 0 ? m_datas[level - 1] : null;
    }
    /// <summary>
    /// 按总经验获取当前等级
    /// </summary>
    /// <param name="totalExp"></param>
    /// <returns></returns>
    public int GetLevelByExp(int totalExp)
    {
        // Zero experience counts as level 1 without scanning.
        if (totalExp == 0)
        {
            return 1;
        }
        int tl_max_level = m_datas.Length;
        // Returns the first index whose Need_exp exceeds totalExp. With Need_exp 0, 100, 300,
        // totalExp 150 stops at i = 2 and gives level 2, while 500 passes every row and gives 3.
        for (int i = 0; i < tl_max_level; i++)
        {
            if (totalExp < m_datas[i].Need_exp)
            {
                return i;
            }
        }
        return tl_max_level;
    }

    public int GetLevelExp(int level)
    {
        if (level <= 0)
        {
            return 0;
        }
        // Levels at or past the last row clamp to the last Need_exp. With 0, 100, 300, level 2
        // gives 100 and level 5 gives 300.
        if (level >= m_datas.Length)
        {
            return m_datas[m_datas.Length - 1].Need_exp;
        }
        return m_datas[level - 1].Need_exp;
    }

    /// <summary>
    /// 根据等级获取最大经验值
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public int GetLevelMaxExp(int level)
    {
        if (level <= 0)
        {
            return 0;
        }
        // At the top level the last step's width is reused, 300 - 100 = 200 in the example; this
        // needs at least two rows.
        if (level >= m_datas.Length)
        {
            return m_datas[m_datas.Length - 1].Need_exp - m_datas[m_datas.Length - 2].Need_exp;
        }
        // Gives the width of the step after this level, so level 1 yields 100 - 0 = 100.
        return m_datas[level].Need_exp - m_datas[level - 1].Need_exp;
    }
}
