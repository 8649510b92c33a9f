/*
 * Holds a single int, Min_rank, taken from column 0 of each row; no other column is read.
 */
using TD;

namespace TDStruct
{
	public class ArenaDailyReward : ITDStruct
	{
        private int m_min_rank;

        public ArenaDailyReward()
        {
        }

        public int Min_rank { get { return m_min_rank; } }

        public void Init(Row row)
        {
            m_min_rank = row.GetField(0).GetInt();
        }

        public ITDStruct Create()
        {
            return new ArenaDailyReward();
        }
	}
}
