/*
 * Holds one row pairing a Times count with a Gold amount, read from columns 0 and 1; Create
 * returns a new empty instance.
 */
using TD;

namespace TDStruct
{
	public class ArenaBuyTimes : ITDStruct
	{
        private int m_times;
        private int m_gold;

        public ArenaBuyTimes()
        {
        }

        public int Times { get { return m_times; } }
        public int Gold { get { return m_gold; } }

        public void Init(Row row)
        {
            m_times = row.GetField(0).GetInt();
            m_gold = row.GetField(1).GetInt();
        }

        public ITDStruct Create()
        {
            return new ArenaBuyTimes();
        }
	}
}
