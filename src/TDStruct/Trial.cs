/*
 * Loads one 19-column row, indices 0 to 18, into a read-only record; Create yields an empty
 * instance and Init fills it. Most columns are read as ints or strings, but column 5 goes through
 * GetShort, so that value is held and exposed as a 16-bit short.
 */
using TD;

namespace TDStruct
{
    public class Trial : ITDStruct
    {
        private int m_trial_id; //乱天心ID
        private string m_name; //名字
        private int m_partner_limit_lv; //侠客等级限制
        private int m_partner_limit_num; //侠客数量限制
        private int m_energy; //消耗体力
        /// <summary>
        /// The property type is short, so callers receive a 16-bit value; in C# arithmetic with
        /// ints it is promoted to int.
        /// </summary>
        private short m_floor_count; //层数
        private int m_score_type; //每层评分算法
        private string m_lihui; //立绘
        private string m_lihui_name; //名字
        private string m_lihui_talk; //对话
        /// <summary>
        /// Kept as a string and not parsed to a number here, so comparing it against a numeric
        /// level needs a conversion by the reader.
        /// </summary>
        private string m_lv_limit; //玩法开放等级
        private int m_chapter; //所在章节
        private int m_node; //所在小节
        private int m_trigger_id; //触发器
        private string m_icon; //界面显示icon
        private string m_audio_name; //背景音乐
        private int m_complete_score; //通关分数
        private int m_no_casualties_score; //无伤分数
        private int m_shop_id; //商店ID

        public int Trial_id { get { return m_trial_id; } }
        public string Name { get { return m_name; } }
        public int Partner_limit_lv { get { return m_partner_limit_lv; } }
        public int Partner_limit_num { get { return m_partner_limit_num; } }
        public int Energy { get { return m_energy; } }
        public short Floor_count { get { return m_floor_count; } }
        public int Score_type { get { return m_score_type; } }
        public string Lihui { get { return m_lihui; } }
        public string Lihui_name { get { return m_lihui_name; } }
        public string Lihui_talk { get { return m_lihui_talk; } }
        public string Lv_limit { get { return m_lv_limit; } }
        public int Chapter { get { return m_chapter; } }
        public int Node { get { return m_node; } }
        public int Trigger_id { get { return m_trigger_id; } }
        public string Icon { get { return m_icon; } }
        public string Audio_name { get { return m_audio_name; } }
        public int Complete_score { get { return m_complete_score; } }
        public int No_casualties_score { get { return m_no_casualties_score; } }
        public int Shop_id { get { return m_shop_id; } }

        /// <summary>
        /// Fields are read strictly by position, so the order here must match the table's column
        /// order; before this call every getter returns 0 or null.
        /// </summary>
        public void Init(Row row)
        {
            m_trial_id = row.GetField(0).GetInt();
            m_name = row.GetField(1).GetString();
            m_partner_limit_lv = row.GetField(2).GetInt();
            m_partner_limit_num = row.GetField(3).GetInt();
            m_energy = row.GetField(4).GetInt();
            m_floor_count = row.GetField(5).GetShort();
            m_score_type = row.GetField(6).GetInt();
            m_lihui = row.GetField(7).GetString();
            m_lihui_name = row.GetField(8).GetString();
            m_lihui_talk = row.GetField(9).GetString();
            m_lv_limit = row.GetField(10).GetString();
            m_chapter = row.GetField(11).GetInt();
            m_node = row.GetField(12).GetInt();
            m_trigger_id = row.GetField(13).GetInt();
            m_icon = row.GetField(14).GetString();
            m_audio_name = row.GetField(15).GetString();
            m_complete_score = row.GetField(16).GetInt();
            m_no_casualties_score = row.GetField(17).GetInt();
            m_shop_id = row.GetField(18).GetInt();
        }

        /// <summary>
        /// Returns a new blank Trial, not a copy of this one, so the caller must still call Init
        /// with a row.
        /// </summary>
        public ITDStruct Create()
        {
            return new Trial();
        }
    }
}
