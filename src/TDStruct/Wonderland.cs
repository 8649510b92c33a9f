/*
 * Reads an eight-column row, 0 to 7, into a read-only record of an int id, two int limits and five
 * strings; Create gives an empty instance for Init. Its first four columns have the same kinds and
 * positions as Trial's. At column 4 the two differ, because Trial reads an int there and this
 * class reads a string, so one row layout cannot serve both.
 */
using TD;

namespace TDStruct
{
    public class Wonderland : ITDStruct
    {
        private int m_wonderland_id; //奇遇ID
        private string m_name; //名字
        private int m_partner_limit_lv; //侠客等级限制
        private int m_partner_limit_num; //侠客数量限制
        private string m_lihui; //立绘
        private string m_lihui_name; //名字
        private string m_lihui_talk; //对话
        private string m_audio_name; //背景音乐

        public int Wonderland_id { get { return m_wonderland_id; } }
        public string Name { get { return m_name; } }
        public int Partner_limit_lv { get { return m_partner_limit_lv; } }
        public int Partner_limit_num { get { return m_partner_limit_num; } }
        public string Lihui { get { return m_lihui; } }
        public string Lihui_name { get { return m_lihui_name; } }
        public string Lihui_talk { get { return m_lihui_talk; } }
        public string Audio_name { get { return m_audio_name; } }

        /// <summary>
        /// Before this runs, every string getter returns null and every int getter returns 0.
        /// </summary>
        public void Init(Row row)
        {
            m_wonderland_id = row.GetField(0).GetInt();
            m_name = row.GetField(1).GetString();
            m_partner_limit_lv = row.GetField(2).GetInt();
            m_partner_limit_num = row.GetField(3).GetInt();
            m_lihui = row.GetField(4).GetString();
            m_lihui_name = row.GetField(5).GetString();
            m_lihui_talk = row.GetField(6).GetString();
            m_audio_name = row.GetField(7).GetString();
        }

        public ITDStruct Create()
        {
            return new Wonderland();
        }
    }
}
