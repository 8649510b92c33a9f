/*
 * Loads the AchieveChapter table once into a list sorted by descending Sort_id and serves it to
 * callers. LoadData must run before Get or GetChapterList, which both read that list and hand out
 * the cached objects themselves.
 */
using System;
using System.Collections.Generic;
using TD;

class AchievementChapterConfig : Singleton<AchievementChapterConfig>, IConfig
{
    List<TDStruct.AchieveChapter> chapterList;

    public void LoadData(Action<bool, String> LoadComplete)
    {
        string structName = "AchieveChapter";
        TDRoot.Instance.Open(structName + ".bytes");
        var arr = TD.TDRoot.Instance.getTable(structName).GetStructList(new TDStruct.AchieveChapter()) as TDStruct.AchieveChapter[];
        TDRoot.Instance.DeleteTable(structName);

        chapterList = new List<TDStruct.AchieveChapter>(arr.Length);
        for (int i = 0; i < arr.Length; ++i)
        {
            chapterList.Add(arr[i]);
        }
        // Compares info2 to info1, so a higher Sort_id comes first: Sort_id values 1, 3, 2 end up
        // as 3, 2, 1.
        chapterList.Sort((info1, info2) =>
        {
            return info2.Sort_id.CompareTo(info1.Sort_id);
        });

        if (LoadComplete != null)
        {
            LoadComplete(true, structName);
        }
    }

    public TDStruct.AchieveChapter Get(int chapterId)
    {
        // Linear search over the sorted list; a missing id logs an error and returns null.
        TDStruct.AchieveChapter info = chapterList.Find(info1 =>
        {
            return info1.Id == chapterId;
        });
        if (info == null)
        {
            DebugLog.LogError("无此成就章节 ID = " + chapterId);
        }
        return info;
    }

    public List<TDStruct.AchieveChapter> GetChapterList()
    {
        return chapterList;
    }
}
