/*
 * Keeps the PetLv rows in table order, treating index i as level i+1, and answers level lookups
 * from their cumulative Need_exp values.
 */
using TD;
using TDStruct;

class SoulPetLvConfig : Singleton<SoulPetLvConfig>, IConfig
{
    private PetLv[] m_datas;
    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string table_name = "PetLv";
        TDRoot.Instance.Open(table_name + ".bytes");
        m_datas = TDRoot.Instance.getTable(table_name).GetStructList(new PetLv());
        if (LoadComplete != null)
        {
            LoadComplete(true, table_name);
        }
    }

    public PetLv GetLevelInfo(int level)
    {
        // Level must be between 1 and the row count, since larger values index past the array and
        // throw.
        return level > 0 ? m_datas[level - 1] : null;
    }

    public int GetLevelExp(int level)
    {
        if (level <= 0)
        {
            return 0;
        }
        // Levels beyond the row count clamp to the last Need_exp. A level equal to the count reads
        // the same row through the normal path.
        if (level >= m_datas.Length + 1)
        {
            return m_datas[m_datas.Length - 1].Need_exp;
        }
        return m_datas[level - 1].Need_exp;
    }
    /// <summary>
    /// 按总经验获取当前等级
    /// </summary>
    /// <param name="totalExp"></param>
    /// <returns></returns>
    public int GetLevelByExp(int totalExp)
    {
        if (totalExp == 0)
        {
            return 1;
        }
        int tl_max_level = m_datas.Length;
        // With Need_exp 0, 50, 150, totalExp 100 returns 2 and 200 returns 3.
        for (int i = 0; i < tl_max_level; i++)
        {
            if (totalExp < m_datas[i].Need_exp)
            {
                return i;
            }
        }
        return tl_max_level;
    }

    /// <summary>
    /// 获取最高等级
    /// </summary>
    /// <returns></returns>
    public int GetMaxLevel()
    {
        // Returns the Lv column of the last row rather than the row count, so it relies on the
        // table's own level number.
        return m_datas[m_datas.Length - 1].Lv;
    }
}
