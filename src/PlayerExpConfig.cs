/*
 * Copies only the Need_exp column of the PlayerExp table into an int array, with index i standing
 * for level i+1. Levels and thresholds are then derived from those cumulative values.
 */
using TD;
using TDStruct;

class PlayerExpConfig : Singleton<PlayerExpConfig>, IConfig
{
    private int[] m_datas;
    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string table_name = "PlayerExp";
        TDRoot.Instance.Open(table_name + ".bytes");
        PlayerExp[] result = TDRoot.Instance.getTable(table_name).GetStructList(new PlayerExp());
        int len = result.Length;
        m_datas = new int[len];
        for (int i = 0; i < len; ++i)
        {
            m_datas[i] = result[i].Need_exp;
        }
        if (LoadComplete != null)
        {
            LoadComplete(true, table_name);
        }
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
        // With 0, 100, 300, totalExp 250 first fails at i = 2 and gives level 2, while 400 passes
        // all rows and gives the top level 3.
        for (int i = 0; i < tl_max_level; i++)
        {
            if (totalExp < m_datas[i])
            {
                return i;
            }
        }
        return tl_max_level;
    }
    /// <summary>
    /// 最大等级数
    /// </summary>
    /// <returns></returns>
    public int GetTopLevel()
    {
        return m_datas.Length;
    }

    /// <summary>
    /// Returns the threshold stored at index level, so with 0, 100, 300, level 1 gives 100. A
    /// negative level gives the first value, and level 3 or higher gives int.MaxValue, which no
    /// total can reach.
    /// </summary>
    public int GetNextLevelExp(int level)
    {
        if (level < 0)
        {
            return m_datas[0];
        }
        if (level >= m_datas.Length)
        {
            return int.MaxValue;
        }
        return m_datas[level];
    }

    /// <summary>
    /// 根据等级获取升级所需的累积经验总值
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public int GetLevelExp(int level)
    {
        if (level <= 0)
        {
            return 0;
        }
        // Levels at or past the last row clamp to the last value; in the example, level 2 gives
        // 100.
        if (level >= m_datas.Length)
        {
            return m_datas[m_datas.Length - 1];
        }
        return m_datas[level - 1];
    }
}
