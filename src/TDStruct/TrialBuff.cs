/*
 * Turns an eight-column row into a read-only buff record: columns 0 and 6 are parsed as ints and
 * the other six as strings. Create supplies an empty instance, and Init must run before the
 * getters return table values instead of 0 and null.
 */
using TD;

namespace TDStruct
{
    public class TrialBuff : ITDStruct
    {
        private int m_id;
        private string m_name;
        private string m_desc;
        private string m_icon;
        private string m_icon_shop;
        private string m_icon_big;
        private int m_battle_skill_buff_id;
        /// <summary>
        /// Held as the raw string from column 7; nothing in this class parses or splits it.
        /// </summary>
        private string m_suit_type;

        public int Id { get { return m_id; } }
        public string Name { get { return m_name; } }
        public string Desc { get { return m_desc; } }
        public string Icon { get { return m_icon; } }
        public string Icon_shop { get { return m_icon_shop; } }
        public string Icon_big { get { return m_icon_big; } }
        public int Battle_skill_buff_id { get { return m_battle_skill_buff_id; } }
        public string Suit_type { get { return m_suit_type; } }

        public void Init(Row row)
        {
            m_id = row.GetField(0).GetInt();
            m_name = row.GetField(1).GetString();
            m_desc = row.GetField(2).GetString();
            m_icon = row.GetField(3).GetString();
            m_icon_shop = row.GetField(4).GetString();
            m_icon_big = row.GetField(5).GetString();
            m_battle_skill_buff_id = row.GetField(6).GetInt();
            m_suit_type = row.GetField(7).GetString();
        }

        public ITDStruct Create()
        {
            return new TrialBuff();
        }
    }
}
