using System.Collections.Generic;

namespace TD
{
    /// <summary>
    /// One table read in full: its schema and every row, in file order.
    /// </summary>
    public class Table
    {
        private Schema m_Schema;
        private List<Row> m_Rows = new List<Row>();

        public Table(IDataReader reader)
        {
            m_Schema = reader.ReadSchema();
            Row row;
            while ((row = reader.ReadRow()) != null)
            {
                m_Rows.Add(row);
            }
        }

        /// <summary>
        /// One new T per row, made by proto.Create and filled by Init, in row order.
        /// </summary>
        public T[] GetStructList<T>(T proto) where T : ITDStruct
        {
            T[] list = new T[m_Rows.Count];
            for (int i = 0; i < m_Rows.Count; i++)
            {
                T item = (T)proto.Create();
                item.Init(m_Rows[i]);
                list[i] = item;
            }
            return list;
        }

        public bool Write(IDataWriter writer)
        {
            if (writer == null || m_Schema == null)
            {
                return false;
            }
            writer.WriteSchema(m_Schema);
            for (int i = 0; i < m_Rows.Count; i++)
            {
                writer.WriteRow(m_Rows[i]);
            }
            writer.Close();
            return true;
        }
    }
}
