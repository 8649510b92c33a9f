// Part of the Mono.Data.Sqlite stand-in: the forward-only rows of a query, read through Microsoft.Data.Sqlite.
using System;

namespace Mono.Data.Sqlite
{
    public class SqliteDataReader : IDisposable
    {
        private readonly Microsoft.Data.Sqlite.SqliteDataReader m_inner;

        internal SqliteDataReader(Microsoft.Data.Sqlite.SqliteDataReader inner)
        {
            m_inner = inner;
        }

        public object this[string name]
        {
            get { return this[m_inner.GetOrdinal(name)]; }
        }

        // As in Mono.Data.Sqlite, a column declared INT reads as Int32; INTEGER and the rest as SQLite stores them.
        public object this[int ordinal]
        {
            get { return m_inner[ordinal] is long && string.Equals(m_inner.GetDataTypeName(ordinal), "INT", StringComparison.OrdinalIgnoreCase) ? m_inner.GetInt32(ordinal) : m_inner[ordinal]; }
        }

        public bool HasRows
        {
            get { return m_inner.HasRows; }
        }

        /// <summary>
        /// The nesting depth of the current row: always 0, as SQLite results are flat.
        /// </summary>
        public int Depth
        {
            get { return m_inner.Depth; }
        }

        public bool IsClosed
        {
            get { return m_inner.IsClosed; }
        }

        public bool Read()
        {
            return m_inner.Read();
        }

        public int GetInt32(int ordinal)
        {
            return m_inner.GetInt32(ordinal);
        }

        public long GetInt64(int ordinal)
        {
            return m_inner.GetInt64(ordinal);
        }

        public string GetString(int ordinal)
        {
            return m_inner.GetString(ordinal);
        }

        public int GetOrdinal(string name)
        {
            return m_inner.GetOrdinal(name);
        }

        public void Close()
        {
            m_inner.Close();
        }

        public void Dispose()
        {
            m_inner.Dispose();
        }
    }
}
