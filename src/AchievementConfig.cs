/*
 * Indexes the Achieve table by achievement id and groups the same rows by chapter, then serves
 * lookups from both. LoadData fills m_datas and chapterDic. GetChapterAchieveList reorders a
 * chapter's list by each row's current Info.state and Sort_id on every call, so the order follows
 * state as it changes.
 */
using System;
using System.Collections.Generic;
using TD;
using TDStruct;
internal class AchievementConfig : Singleton<AchievementConfig>, IConfig
{
    Dictionary<int, TDStruct.Achieve> m_datas = new Dictionary<int, TDStruct.Achieve>();
    /// <summary>
    /// Maps a chapter id to its achievements, in table order until GetChapterAchieveList sorts
    /// them.
    /// </summary>
    Dictionary<int, List<TDStruct.Achieve>> chapterDic = new Dictionary<int, List<TDStruct.Achieve>>();

	//成就的顺序状态列表
	readonly int[] stateOrderList = new int[] { 0, 1, 0, 2 };
    public void LoadData(Action<bool, String> LoadComplete)
    {
        string structName = "Achieve";
        TDRoot.Instance.Open(structName + ".bytes");
        var arr = TD.TDRoot.Instance.getTable(structName).GetStructList(new TDStruct.Achieve()) as TDStruct.Achieve[];
        TDRoot.Instance.DeleteTable(structName);

        m_datas = new Dictionary<int, TDStruct.Achieve>(arr.Length);
        for (int i = 0; i < arr.Length; ++i)
        {
            var info = arr[i];
            // Add throws on a duplicate achievement id.
            m_datas.Add(info.Id, info);
            List<Achieve> chapterList;
            if(!chapterDic.TryGetValue(info.Chapter, out chapterList))
            {
                chapterList = new List<Achieve>();
                chapterDic.Add(info.Chapter, chapterList);
            }
            chapterList.Add(info);
        }

        if (LoadComplete != null)
        {
            LoadComplete(true, structName);
        }
    }

    public TDStruct.Achieve Get(int achieveId)
    {
        TDStruct.Achieve cfg = null;
        if (!m_datas.TryGetValue(achieveId, out cfg))
        {
            DebugLog.LogError("无此成就 ID = " + achieveId);
        }
        return cfg;
    }

    /// <summary>
    /// 通过成就章节id获取成就列表
    /// </summary>
    /// <param name="chapterId"></param>
    /// <returns></returns>
    public List<TDStruct.Achieve> GetChapterAchieveList(int chapterId)
    {
        List<TDStruct.Achieve> cfgs = null;
        if (!chapterDic.TryGetValue(chapterId, out cfgs))
        {
            return new List<TDStruct.Achieve>();
        }
        // This sorts the cached list in place. An unknown chapter yields an empty list,
        // and a state outside 0 to 3 overruns stateOrderList.
        cfgs.Sort((info1, info2) =>
        {
			// Rows with the same state put the higher Sort_id first.
			if (info1.Info.state == info2.Info.state)
			{
				return info2.Sort_id.CompareTo(info1.Sort_id);
			}
			// States are ranked through stateOrderList: 0 and 2 both rank 0, 1 ranks 1, and 3
			// ranks 2. Rows with states 3, 1, 0 therefore come out as 0, 1, 3. A state 0 row and a
			// state 2 row count as equal, so they are not ordered by Sort_id against each other.
			return stateOrderList[info1.Info.state].CompareTo(stateOrderList[info2.Info.state]);
        });

        return cfgs;
    }

    public int GetChapterAchieveCount(int chapterId)
    {
        List<TDStruct.Achieve> cfgs = null;

        if (chapterDic.TryGetValue(chapterId, out cfgs))
        {
            return cfgs.Count;
        }
        return 0;
    }
}
