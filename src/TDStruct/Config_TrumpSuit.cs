/*
 * Loads the TrumpSuit table into a dictionary keyed by Suit_id, and defines the TrumpSuit row type
 * that each table row is read into. TrumpSuit fills its fields from fixed column positions in Init
 * and exposes them through read-only properties. It can also turn its Attr2 map into a list of
 * c_attr entries.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

using TD;

/// <summary>
/// 法宝套装
/// </summary>
class EquipSuitConfig : Singleton<EquipSuitConfig>, IConfig
{
    private Dictionary<int, TDStruct.TrumpSuit> m_datas;
    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string tableName = "TrumpSuit";
        Singleton<TD.TDRoot>.Instance.Open(tableName + ".bytes");
        TD.Table table = Singleton<TD.TDRoot>.Instance.getTable(tableName);
        TDStruct.TrumpSuit[] dataDef = table.GetStructList<TDStruct.TrumpSuit>(new TDStruct.TrumpSuit());
        Singleton<TD.TDRoot>.Instance.DeleteTable(tableName);

        // Sized to the row count. Add throws if two suits share a Suit_id.
        m_datas = new Dictionary<int, TDStruct.TrumpSuit>(dataDef.Length);
        
        for (int i = 0; i < dataDef.Length; ++i)
        {
            m_datas.Add(dataDef[i].Suit_id, dataDef[i]);
        }

        if (LoadComplete != null)
            LoadComplete(true, tableName);
    }

    public TDStruct.TrumpSuit Get(int id)
    {
        TDStruct.TrumpSuit suit = null;
        // An unknown id returns null.
        m_datas.TryGetValue(id, out suit);
        return suit;
    }
}

namespace TDStruct
{
    public class TrumpSuit : TD.ITDStruct
    {
        private int m_suit_id;
        private string m_suit_name;
        private string m_suit_2;
        private string m_suit_4;
        private string m_suit_icon;
        /// <summary>
        /// Attribute map read from column 5. As GetSuitc_attrList uses it, each key is an attribute
        /// type number and each value is its amount.
        /// </summary>
        private Dictionary<int, int> m_attr2;
        private int m_attr4;

        public List<NetProtocal.c_attr> GetSuitc_attrList()
        {
            List<NetProtocal.c_attr> list = new List<NetProtocal.c_attr>();
            // Builds one c_attr per Attr2 entry, casting the key to e_attr_type and setting the
            // value as attr_value; for example, an entry 3 → 50 gives type (e_attr_type)3 with
            // value 50. A new list is built on each call.
            foreach (var kv in Attr2)
            {
                NetProtocal.c_attr attr = new NetProtocal.c_attr();
                attr.attr_type = (NetProtocal.e_attr_type)kv.Key;
                attr.attr_value = kv.Value;
                list.Add(attr);
            }
            return list;
        }

        public int Suit_id
        {
            get { return m_suit_id; }
        }

        public string Suit_name
        {
            get { return m_suit_name; }
        }

        public string Suit_2
        {
            get { return m_suit_2; }
        }

        public string Suit_4
        {
            get { return m_suit_4; }
        }

        public string Suit_icon
        {
            get { return m_suit_icon; }
        }

        public Dictionary<int, int> Attr2
        {
            get { return m_attr2; }
        }

        public int Attr4
        {
            get { return m_attr4; }
        }

        /// <summary>
        /// The column order is fixed: 0 is the id, 1 the name, 2 and 3 the two suit strings, 4 the
        /// icon, 5 the int-to-int map and 6 Attr4. Changing the table layout means changing these
        /// indices.
        /// </summary>
        public void Init(TD.Row row)
        {
            m_suit_id = row.GetField(0).GetInt();
            m_suit_name = row.GetField(1).GetString();
            m_suit_2 = row.GetField(2).GetString();
            m_suit_4 = row.GetField(3).GetString();
            m_suit_icon = row.GetField(4).GetString();
            m_attr2 = row.GetField(5).GetIntIntArr();
            m_attr4 = row.GetField(6).GetInt();
        }

        /// <summary>
        /// Returns a new, unfilled TrumpSuit, whose fields stay at their defaults until Init runs.
        /// </summary>
        public TD.ITDStruct Create()
        {
            return new TrumpSuit();
        }
    }
}
