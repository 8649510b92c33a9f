/*
 * Holds one int, Section, read from column 0; Create returns a new empty instance to fill.
 */
using TD;

namespace TDStruct
{
    public class ArenaSection : ITDStruct
    {
        private int m_section;

        public ArenaSection()
        {
        }

        public int Section { get { return m_section; } }

        public void Init(Row row)
        {
            m_section = row.GetField(0).GetInt();
        }

        public ITDStruct Create()
        {
            return new ArenaSection();
        }
    }
}
