/*
 * Loads the StoryFsm table into a dictionary keyed by Fsm_id, not Id, and serves lookups from it;
 * LoadData must run before Get.
 */
using System.Collections.Generic;
using TD;
using TDStruct;
public class StoryFsmConfig : Singleton<StoryFsmConfig>, IConfig
{
    private Dictionary<int, TDStruct.StoryFsm> m_scenedata;

    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string structName = "StoryFsm";
        TDRoot.Instance.Open(structName + ".bytes");
        TDStruct.StoryFsm[] arr = TD.TDRoot.Instance.getTable(structName).GetStructList(new TDStruct.StoryFsm()) as TDStruct.StoryFsm[];
        TDRoot.Instance.DeleteTable(structName);
        m_scenedata = new Dictionary<int, TDStruct.StoryFsm>(arr.Length);
        for (int i = 0; i < arr.Length; ++i)
        {
            // Add throws if two rows share a Fsm_id.
            m_scenedata.Add(arr[i].Fsm_id, arr[i]);
        }

        if (LoadComplete != null)
        {
            LoadComplete(true, structName);
        }
    }

    /// <summary>
    /// The id is matched against Fsm_id; an unknown one yields null without a log.
    /// </summary>
    public TDStruct.StoryFsm Get(int id)
    {
        TDStruct.StoryFsm cfg = null;
        m_scenedata.TryGetValue(id, out cfg);
        return cfg;
    }
}
