/*
 * Loads seven int columns, 0 to 6, into a read-only level row; Create returns an empty instance
 * and Init fills it. Nothing here looks up the next level or checks that experience or rate values
 * are positive, so those rules rest with the table and its readers.
 */
using TD;

namespace TDStruct
{
    public class TrumpLv : ITDStruct
    {
        private int m_id; //ID
        private int m_star; //星级
        private int m_lv; //等级
        private int m_need_exp; //升级经验
        private int m_swallow_rate; //吞噬经验转化比例
        private int m_lingshi; //灵石
        private int m_vice_rate; //副属性几率


        public int Id { get { return m_id; } }
        public int Star { get { return m_star; } }
        public int Lv { get { return m_lv; } }
        public int Need_exp { get { return m_need_exp; } }
        public int Swallow_rate { get { return m_swallow_rate; } }
        public int Lingshi { get { return m_lingshi; } }
        public int Vice_rate { get { return m_vice_rate; } }


        public void Init(Row row)
        {
            m_id = row.GetField(0).GetInt();
            m_star = row.GetField(1).GetInt();
            m_lv = row.GetField(2).GetInt();
            m_need_exp = row.GetField(3).GetInt();
            m_swallow_rate = row.GetField(4).GetInt();
            m_lingshi = row.GetField(5).GetInt();
            m_vice_rate = row.GetField(6).GetInt();
        }

        public ITDStruct Create()
        {
            return new TrumpLv();
        }
    }
}
