/*
 * Groups TrumpLv rows by Star into lists kept in table row order, where index i holds level i + 1
 * and Need_exp is compared with a running total of experience. The getters convert between level
 * and experience by indexing these lists, and a star with no rows throws KeyNotFoundException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using TD;

class EquipLvConfig : Singleton<EquipLvConfig>, IConfig
{
    private Dictionary<int, List<TDStruct.TrumpLv>> m_datas;
    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string tableName = "TrumpLv";
        Singleton<TD.TDRoot>.Instance.Open(tableName + ".bytes");
        TD.Table table = Singleton<TD.TDRoot>.Instance.getTable(tableName);
        TDStruct.TrumpLv[] dataDef = table.GetStructList<TDStruct.TrumpLv>(new TDStruct.TrumpLv());

        int max = dataDef.Length;
        m_datas = new Dictionary<int, List<TDStruct.TrumpLv>>();
        List<TDStruct.TrumpLv> list;
        for (int i = 0; i < max; i++)
        {
            if(!m_datas.TryGetValue(dataDef[i].Star, out list))
            {
                list = new List<TDStruct.TrumpLv>();
                m_datas[dataDef[i].Star] = list;
            }
            list.Add(dataDef[i]);
        }

        if (LoadComplete != null)
            LoadComplete(true, tableName);
    }

    

    public TDStruct.TrumpLv GetLevelInfo(int star,int level)
    {
        // Levels are 1-based, so level 1 reads index 0. A level outside 1..Count throws
        // ArgumentOutOfRangeException.
        return m_datas[star][level - 1];
    }

    //获取该颜色的法宝的最大等级
    public int GetTopLevel(int star=1)
    {
        return m_datas[star].Count;
    }

    ///
    /// get level by total exp
    /// 经验值对应到等级数值
    /// @param star: color of trump
    /// @param tatolExp : total exp
    public int GetLevelByExp(int star, int totalExp)
    {
        if (totalExp == 0)
        {
            return 1;
        }

        int max = m_datas[star].Count;
        // Returns the index of the first row whose Need_exp exceeds totalExp. With Need_exp 0,
        // 100, 300: 50 gives 1, 150 gives 2, and 400 passes every row and gives 3.
        for (int i = 0; i < max; i++)
        {
            if (totalExp < m_datas[star][i].Need_exp)
            {
                return i;
            }
        }

        return max;
    }

    ///
    /// get need exp to next level
    /// @param star:color of trump
    /// @param level:level of trump
    /// 
    /// 升级所需经验值
    public int GetNextLevelExp(int star, int level)
    {
        if (level < 0)
        {
            return 0;
        }

        if (level >= m_datas[star].Count)  //已满级
        {
            return 0;
        }

        // Index level holds the row for level + 1. With Need_exp 0, 100, 300, level 1 gives 100,
        // while level 3 was already answered with 0 by the full-level check.
        return m_datas[star][level].Need_exp;
    }

    /// <summary>
    /// 总经验值
    /// </summary>
    /// <param name="star"></param>
    /// <param name="level"></param>
    /// <returns></returns>
    public int GetLevelMaxExp(int star, int level)
    {
       
        if (level > 0)
        {
            //最大等级对应的总经验值-上一等级的总经验值
            if (level >= m_datas[star].Count)
            {
                return m_datas[star][m_datas[star].Count - 1].Need_exp - m_datas[star][m_datas[star].Count - 2].Need_exp;
            }

            // With Need_exp 0, 100, 300, level 1 gives 100 and level 2 gives 200. Level 3 or more
            // uses the last two rows, also giving 200, which needs at least two rows for the star.
            return m_datas[star][level].Need_exp - m_datas[star][level - 1].Need_exp;
        }

        return 0;
    }
}
