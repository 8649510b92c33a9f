// Part of the Mono.Data.Sqlite stand-in: an SQL command run on a connection through Microsoft.Data.Sqlite.
using System;

namespace Mono.Data.Sqlite
{
    public class SqliteCommand : IDisposable
    {
        private readonly Microsoft.Data.Sqlite.SqliteCommand m_inner;
        private readonly SqliteParameterCollection m_parameters;

        /// <summary>
        /// Commands are made only through SqliteConnection.CreateCommand in this stub, while Mono's
        /// SqliteCommand also has public constructors that take the SQL text and a connection.
        /// </summary>
        internal SqliteCommand(Microsoft.Data.Sqlite.SqliteConnection connection)
        {
            m_inner = connection.CreateCommand();
            m_parameters = new SqliteParameterCollection(m_inner.Parameters);
        }

        public string CommandText
        {
            get { return m_inner.CommandText; }
            set { m_inner.CommandText = value; }
        }

        public SqliteParameterCollection Parameters
        {
            get { return m_parameters; }
        }

        public SqliteDataReader ExecuteReader()
        {
            return new SqliteDataReader(m_inner.ExecuteReader());
        }

        public int ExecuteNonQuery()
        {
            return m_inner.ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            return m_inner.ExecuteScalar();
        }

        public void Dispose()
        {
            m_inner.Dispose();
        }
    }
}
