/*
 * Holds one row of the arena table: five int columns read by Init in declaration order.
 */
using TD;

namespace TDStruct
{
	public class Arena : ITDStruct
	{
        private int m_id;
        private int m_buy_per_times;
        private int m_score_type;
        private int m_win_add_score;
        private int m_failure_add_score;

        public Arena()
        {
        }

        public int Id { get { return m_id; } }
        public int Buy_per_times { get { return m_buy_per_times; } }
        public int Score_type { get { return m_score_type; } }
        public int Win_add_score { get { return m_win_add_score; } }
        public int Failure_add_score { get { return m_failure_add_score; } }

        public void Init(Row row)
        {
            m_id = row.GetField(0).GetInt();
            m_buy_per_times = row.GetField(1).GetInt();
            m_score_type = row.GetField(2).GetInt();
            // The win and failure score additions come from columns 3 and 4. Because both are
            // ints, swapping those columns in the table would silently swap the amounts.
            m_win_add_score = row.GetField(3).GetInt();
            m_failure_add_score = row.GetField(4).GetInt();
        }

        public ITDStruct Create()
        {
            return new Arena();
        }
    }
}
