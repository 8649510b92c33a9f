/*
 * Reads a 21-column row into a trigger record. It holds an id and an expression string, five pairs
 * of a TriggerType and a string argument, and two pairs of an int and a string. After those come
 * one more type and string pair and three trailing ints. Every TriggerType field comes from GetInt
 * plus a cast, and Create provides blank instances for the loader that calls Init.
 */
using TD;

namespace TDStruct
{
    public class TriggerCfg : ITDStruct
    {
        private int m_id;
        private string m_expression;
        /// <summary>
        /// The five type and argument pairs sit in adjacent columns, type first: 2 and 3, 4 and 5,
        /// and so on up to 10 and 11.
        /// </summary>
        private TriggerType m_type1;
        private string m_A1;
        private TriggerType m_type2;
        private string m_A2;
        private TriggerType m_type3;
        private string m_A3;
        private TriggerType m_type4;
        private string m_A4;
        private TriggerType m_type5;
        private string m_A5;
        private int m_msg;
        private string m_params;
        private int m_msg2;
        private string m_params2;
        private TriggerType m_ctype;
        private string m_C1;
        private int m_isSave;
        private int m_scene_monster_id;
        private int m_next;
        public int Id { get { return m_id; } }
        public string Expression { get { return m_expression; } }
        public TriggerType Type1 { get { return m_type1; } }
        public string A1 { get { return m_A1; } }
        public TriggerType Type2 { get { return m_type2; } }
        public string A2 { get { return m_A2; } }
        public TriggerType Type3 { get { return m_type3; } }
        public string A3 { get { return m_A3; } }
        public TriggerType Type4 { get { return m_type4; } }
        public string A4 { get { return m_A4; } }
        public TriggerType Type5 { get { return m_type5; } }
        public string A5 { get { return m_A5; } }
        public int Msg { get { return m_msg; } }
        public string Params { get { return m_params; } }
        public int Msg2 { get { return m_msg2; } }
        public string Params2 { get { return m_params2; } }
        public TriggerType Ctype { get { return m_ctype; } }
        public string C1 { get { return m_C1; } }
        public int IsSave { get { return m_isSave; } }
        public int Scene_monster_id { get { return m_scene_monster_id; } }
        public int Next { get { return m_next; } }

        public void Init(Row row)
        {
            m_id = row.GetField(0).GetInt();
            m_expression = row.GetField(1).GetString();
            // A C# enum cast does not check its value, so an int with no named TriggerType member
            // is stored as is rather than rejected.
            m_type1 = (TriggerType)row.GetField(2).GetInt();
            m_A1 = row.GetField(3).GetString();
            m_type2 = (TriggerType)row.GetField(4).GetInt();
            m_A2 = row.GetField(5).GetString();
            m_type3 = (TriggerType)row.GetField(6).GetInt();
            m_A3 = row.GetField(7).GetString();
            m_type4 = (TriggerType)row.GetField(8).GetInt();
            m_A4 = row.GetField(9).GetString();
            m_type5 = (TriggerType)row.GetField(10).GetInt();
            m_A5 = row.GetField(11).GetString();
            m_msg = row.GetField(12).GetInt();
            m_params = row.GetField(13).GetString();
            m_msg2 = row.GetField(14).GetInt();
            m_params2 = row.GetField(15).GetString();
            // This sixth type field comes after the message columns, at 16, with its string at 17,
            // so it breaks the stride of the 2-to-11 pairs.
            m_ctype = (TriggerType)row.GetField(16).GetInt();
            m_C1 = row.GetField(17).GetString();
            m_isSave = row.GetField(18).GetInt();
            m_scene_monster_id = row.GetField(19).GetInt();
            m_next = row.GetField(20).GetInt();
        }

        public ITDStruct Create()
        {
            return new TriggerCfg();
        }
    }
}
