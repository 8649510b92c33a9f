/*
 * Loads the Story table into a dictionary keyed by Id and serves lookups from it; LoadData must
 * run before Get.
 */
using System.Collections.Generic;
using TD;
using TDStruct;

public class StoryConfig : Singleton<StoryConfig>, IConfig
{
    private Dictionary<int, TDStruct.Story> m_scenedata;

    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string structName = "Story"; 
        TDRoot.Instance.Open(structName + ".bytes");
        TDStruct.Story[] arr = TD.TDRoot.Instance.getTable(structName).GetStructList(new TDStruct.Story()) as TDStruct.Story[];
        // The array is still read after DeleteTable, so the rows live on in m_scenedata.
        TDRoot.Instance.DeleteTable(structName);
        m_scenedata = new Dictionary<int, TDStruct.Story>(arr.Length);
        for (int i = 0; i < arr.Length; ++i)
        {
            // Add throws if two rows share an Id.
            m_scenedata.Add(arr[i].Id, arr[i]);
        }

        if (LoadComplete != null)
        {
            LoadComplete(true, structName);
        }
    }

    /// <summary>
    /// Returns null for an unknown id and logs nothing.
    /// </summary>
    public TDStruct.Story Get(int id)
    {
        TDStruct.Story cfg = null;
        m_scenedata.TryGetValue(id, out cfg);
        return cfg;
    }
}
