/*
 * Loads the MajorSkin table into a dictionary keyed by Skin_id. Get finds one skin by that id,
 * while GetAll collects every skin whose Major_id matches, linking an actor to its skins.
 */
using System.Collections.Generic;
using TD;
using TDStruct;

class ActorSkinConfig : Singleton<ActorSkinConfig>, IConfig
{
    private Dictionary<int, MajorSkin> m_datas;
    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string table_name = "MajorSkin";
        TDRoot.Instance.Open(table_name + ".bytes");
        MajorSkin[] result = TDRoot.Instance.getTable(table_name).GetStructList(new MajorSkin());
        TDRoot.Instance.DeleteTable(table_name);
        m_datas = new Dictionary<int, MajorSkin>(result.Length);
        for (int i = 0; i < result.Length; ++i)
        {
            m_datas.Add(result[i].Skin_id, result[i]);
        }

        if (LoadComplete != null)
        {
            LoadComplete(true, table_name);
        }
    }

    public MajorSkin Get(int id)
    {
        MajorSkin cfg;
        // A missing id is logged as an error, and cfg is still returned at its default.
        if (!m_datas.TryGetValue(id, out cfg))
        {
            UnityEngine.Debug.LogError("无此主角皮肤 ID= " + id);
        }
        return cfg;
    }

    /// <summary>
    /// 通过配表id， 主角id获取该主角拥有的皮肤model
    /// </summary>
    /// <param name="p_major_cfg_id"></param>
    /// <returns></returns>
    public List<MajorSkin> GetAll(int p_major_cfg_id)
    {
        // Scans every skin, so the cost grows with the whole table. The result is a new list in
        // the dictionary's enumeration order, and it is empty when the actor has no skins.
        List<MajorSkin> tl_list = new List<MajorSkin>();
        foreach (var item in m_datas)
        {
            if (item.Value.Major_id == p_major_cfg_id)
            {
                tl_list.Add(item.Value);
            }
        }
        return tl_list;
    }


}
