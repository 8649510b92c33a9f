/*
 * Loads the TrialSceneNodeCfg table into a two-level map, first by Trial_id and then by Node_id,
 * so a trial's nodes can be checked and fetched without scanning. LoadData opens the table, reads
 * it into structs and deletes it from TDRoot before it builds the map.
 */
using System.Collections.Generic;
using TD;

class TrialSceneNodeConfig : Singleton<TrialSceneNodeConfig>, IConfig
{
    private Dictionary<int, Dictionary<int, TDStruct.TrialSceneNodeCfg>> m_Datas
        = new Dictionary<int, Dictionary<int, TDStruct.TrialSceneNodeCfg>>();
    public TrialSceneNodeConfig()
    {
    }

    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string tableName = "TrialSceneNodeCfg";

        TDRoot.Instance.Open(tableName + ".bytes");

        TDStruct.TrialSceneNodeCfg[] _array = TDRoot.Instance.getTable(tableName).GetStructList<TDStruct.TrialSceneNodeCfg>(new TDStruct.TrialSceneNodeCfg());

        TDRoot.Instance.DeleteTable(tableName);

        Dictionary<int, TDStruct.TrialSceneNodeCfg> temp;
        for (int i = 0; i < _array.Length; i++)
        {
            // Example: rows (1,10), (1,11) and (2,10), read as (Trial_id, Node_id), build {1: {10,
            // 11}, 2: {10}}. A repeated pair makes the inner Add throw.
            if (m_Datas.ContainsKey(_array[i].Trial_id))
            {
                m_Datas.TryGetValue(_array[i].Trial_id, out temp);
                temp.Add(_array[i].Node_id, _array[i]);
            }
            else
            {
                temp = new Dictionary<int, TDStruct.TrialSceneNodeCfg>();
                temp.Add(_array[i].Node_id, _array[i]);
                m_Datas.Add(_array[i].Trial_id, temp);
            }
        }

        if (LoadComplete != null)
        {
            LoadComplete.Invoke(true, tableName);
        }
    }

    /// <summary>
    /// True when at least one row had this Trial_id.
    /// </summary>
    public bool HasNodeDicById(int iTrialID)
    {
        Dictionary<int, TDStruct.TrialSceneNodeCfg> target = null;
        return m_Datas.TryGetValue(iTrialID, out target);
    }

    public TDStruct.TrialSceneNodeCfg GetNodeCfgById(int iTrialID, int iNodeId)
    {
        Dictionary<int, TDStruct.TrialSceneNodeCfg> target = null;
        // A missing level at either step gives null, so a caller cannot tell an unknown trial from
        // an unknown node here.
        if (!m_Datas.TryGetValue(iTrialID, out target))
        {
            return null;
        }

        TDStruct.TrialSceneNodeCfg targetSceneNodeCfg = null;
        target.TryGetValue(iNodeId, out targetSceneNodeCfg);
        return targetSceneNodeCfg;
    }
}
