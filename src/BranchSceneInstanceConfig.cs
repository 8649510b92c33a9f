/*
 * Keeps the BranchSceneInstance rows as a plain array and either hands out the whole array or
 * searches it for one instance id.
 */
using TD;
using TDStruct;
using UnityEngine;

internal class BranchSceneInstanceConfig : Singleton<BranchSceneInstanceConfig>, IConfig
{
    private TDStruct.BranchSceneInstance[] m_datas;

    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string tableName = "BranchSceneInstance";
        TD.Singleton<TDRoot>.Instance.Open(tableName + ".bytes");
        m_datas = TD.Singleton<TDRoot>.Instance.getTable(tableName).GetStructList<TDStruct.BranchSceneInstance>(new TDStruct.BranchSceneInstance());
        TD.Singleton<TDRoot>.Instance.DeleteTable(tableName);
        if (LoadComplete != null)
        {
            LoadComplete(true, tableName);
        }
    }

    public TDStruct.BranchSceneInstance[] Get()
    {
        // Returns the stored array itself, so any change a caller makes is seen by every later
        // caller.
        return m_datas;
    }

    public TDStruct.BranchSceneInstance GetBranchSceneInstanceCfg(int instance_id)
    {
        // Linear search that returns the first row whose Id matches, or null when none does.
        return System.Array.Find(m_datas, (TDStruct.BranchSceneInstance info) => { return info.Id == instance_id; });
    }
}
