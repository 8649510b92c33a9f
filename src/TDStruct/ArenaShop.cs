/*
 * Holds only the row Id from column 0; no other column is read, and Create returns a new empty
 * instance.
 */
using TD;

namespace TDStruct
{
    public class ArenaShop : ITDStruct
    {
        private int m_id;

        public ArenaShop()
        {
        }

        public int Id { get { return m_id; } }

        public void Init(Row row)
        {
            m_id = row.GetField(0).GetInt();
        }

        public ITDStruct Create()
        {
            return new ArenaShop();
        }
    }
}
