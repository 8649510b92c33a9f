/*
 * Maps each TrumpAttrTemplate Id to its Rand_attr int array, and turns one entry into a
 * single-element attribute list on request.
 */
using UnityEngine;
using System.Collections.Generic;
using TD;
using TDStruct;

class TrumpAttrTemplateConfig : Singleton<TrumpAttrTemplateConfig>, IConfig
{
    private Dictionary<int, int[]> m_datas;
    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string tableName = "TrumpAttrTemplate";
        Singleton<TD.TDRoot>.Instance.Open(tableName + ".bytes");
        TD.Table table = Singleton<TD.TDRoot>.Instance.getTable(tableName);
        TDStruct.TrumpAttrTemplate[] dataDef = table.GetStructList<TDStruct.TrumpAttrTemplate>(new TDStruct.TrumpAttrTemplate());

        int max = dataDef.Length;
        m_datas = new Dictionary<int, int[]>();

        for (int i = 0; i < max; i++)
        {
            // Only Rand_attr is kept per row, and Add throws on a repeated Id.
            m_datas.Add(dataDef[i].Id, dataDef[i].Rand_attr);
        }

        if (LoadComplete != null)
            LoadComplete(true, tableName);
    }

    public List<NetProtocal.c_attr> GetAttr(int attribId)
    {
        List<NetProtocal.c_attr> info = new List<NetProtocal.c_attr>();
        int[] data;
        // Returns an empty list for an unknown id. Otherwise data[0] becomes the type and data[1]
        // the value, so {3, 50} gives one c_attr of type (e_attr_type)3 and value 50. Elements
        // past index 1 are not read.
        if (m_datas.TryGetValue(attribId, out data))
        {
            NetProtocal.c_attr v = new NetProtocal.c_attr();
            v.attr_type = (NetProtocal.e_attr_type)data[0];
            v.attr_value = data[1];
            info.Add(v);
        }
        return info;
    }
}
