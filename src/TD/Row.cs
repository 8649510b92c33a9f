/*
 * Pairs a schema with the list of Field values for one table row.
 */
using System.Collections.Generic;


namespace TD
{
    public class Row
    {
        public Schema m_Schema;
        public List<Field> m_Fields;

        public Row(Schema a_Schema, int count)
        {
            m_Schema = a_Schema;
            // count only reserves capacity; the list starts empty, and GetField returns null for
            // any index past its end.
            m_Fields = new List<Field>(count);
        }

        public Field GetField(int field)
        {
            if (field >= 0 && field < m_Fields.Count)
                return m_Fields[field];
            else
                return null;
        }
    }
}
