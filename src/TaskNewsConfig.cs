/*
 * Loads the TaskSecret table into three indexes: every row by Id, rows of News_type 2 grouped per
 * Chapter_id, and each other row as the single main entry for its Chapter_id. The getters read
 * these maps after LoadData has run, and GetAllMainNews returns the main entries ordered by
 * chapter.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using TD;
internal class TaskNewsConfig : Singleton<TaskNewsConfig>, IConfig
{
    Dictionary<int, TDStruct.TaskSecret> m_datas;
    Dictionary<int, TDStruct.TaskSecret> chapterMainDic;
    Dictionary<int, List<TDStruct.TaskSecret>> chapterSubDic;
    

    public void LoadData(Action<bool, String> LoadComplete)
    {
        string structName = "TaskSecret";
        TDRoot.Instance.Open(structName + ".bytes");
        var arr = TD.TDRoot.Instance.getTable(structName).GetStructList(new TDStruct.TaskSecret()) as TDStruct.TaskSecret[];
        TDRoot.Instance.DeleteTable(structName);

        m_datas = new Dictionary<int, TDStruct.TaskSecret>(arr.Length);
        chapterMainDic = new Dictionary<int, TDStruct.TaskSecret>();
        chapterSubDic = new Dictionary<int, List<TDStruct.TaskSecret>>();

        List<TDStruct.TaskSecret> cfg;
        int subType = 2;
        for (int i = 0; i < arr.Length; ++i)
        {
            m_datas.Add(arr[i].Id, arr[i]);
            if (arr[i].News_type == subType)
            {
                if(!chapterSubDic.TryGetValue(arr[i].Chapter_id, out cfg))
                {
                    cfg = new List<TDStruct.TaskSecret>();
                    chapterSubDic.Add(arr[i].Chapter_id, cfg);
                }
                // Sub entries keep table order within their chapter.
                cfg.Add(arr[i]);

            }
            else
            {
                // Add throws if a chapter has more than one row whose News_type is not 2, so each
                // chapter holds at most one main entry.
                chapterMainDic.Add(arr[i].Chapter_id, arr[i]);
            }
        }

        if (LoadComplete != null)
        {
            LoadComplete(true, structName);
        }
    }

    public TDStruct.TaskSecret GetTaskNews(int newsId)
    {
        TDStruct.TaskSecret cfg = null;
        m_datas.TryGetValue(newsId, out cfg);
        return cfg;
    }

    /// <summary>
    /// Returns null, not an empty list, for a chapter with no type 2 rows, and returns the cached
    /// list itself otherwise.
    /// </summary>
    public List<TDStruct.TaskSecret> GetSubNewsList(int chapterId)
    {
        List<TDStruct.TaskSecret> secrets;
        chapterSubDic.TryGetValue(chapterId, out secrets);
        return secrets;
    }

    /// <summary>
    /// Returns null for a chapter with no main entry.
    /// </summary>
    public TDStruct.TaskSecret GetMainNews(int chapterId)
    {
        TDStruct.TaskSecret secret;
        chapterMainDic.TryGetValue(chapterId, out secret);
        return secret;
    }

    public List<TDStruct.TaskSecret> GetAllMainNews()
    {
        // Builds a new list, so sorting it leaves chapterMainDic untouched. The sort is by
        // ascending Chapter_id, so chapters 3, 1, 2 come back as 1, 2, 3.
        List<TDStruct.TaskSecret> secrets = chapterMainDic.Values.ToList();
        secrets.Sort((TDStruct.TaskSecret info1, TDStruct.TaskSecret info2) =>
        {
            return info1.Chapter_id.CompareTo(info2.Chapter_id);
        });
        return secrets;
    }
}
