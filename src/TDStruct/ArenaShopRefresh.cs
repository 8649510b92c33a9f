/*
 * Holds one row of three ints, the id, the cost type and Num, read from columns 0 to 2 in that
 * order. Create returns a new empty instance for Init to fill.
 */
using TD;

namespace TDStruct
{
    public class ArenaShopRefresh : ITDStruct
    {
        private int m_id;
        private int m_cost_type;
        private int m_num;

        public ArenaShopRefresh()
        {
        }

        public int Id { get { return m_id; } }
        public int Cost_type { get { return m_cost_type; } }
        public int Num { get { return m_num; } }

        public void Init(Row row)
        {
            m_id = row.GetField(0).GetInt();
            m_cost_type = row.GetField(1).GetInt();
            m_num = row.GetField(2).GetInt();
        }

        public ITDStruct Create()
        {
            return new ArenaShopRefresh();
        }
    }
}
