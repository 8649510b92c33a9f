/*
 * Holds only Min_rank from column 0 of each row; Create returns a new empty instance for the next
 * row.
 */
using TD;

namespace TDStruct
{
    public class ArenaRobotName : ITDStruct
    {
        private int m_min_rank;

        public ArenaRobotName()
        {
        }

        public int Min_rank { get { return m_min_rank; } }

        public void Init(Row row)
        {
            m_min_rank = row.GetField(0).GetInt();
        }

        public ITDStruct Create()
        {
            return new ArenaRobotName();
        }
    }
}
