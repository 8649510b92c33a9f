// Part of the Mono.Data.Sqlite stand-in: a connection to a database file, opened through Microsoft.Data.Sqlite.
using System;

namespace Mono.Data.Sqlite
{
    public class SqliteConnection : IDisposable
    {
        internal readonly Microsoft.Data.Sqlite.SqliteConnection m_inner;

        /// <summary>
        /// Takes Mono's forms "URI=file:path" and "Data Source=path"; other keys (Version, ...) are ignored.
        /// </summary>
        public SqliteConnection(string connectionString)
        {
            string path = null;
            foreach (string part in connectionString.Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq < 0)
                {
                    continue;
                }
                string key = part.Substring(0, eq).Trim();
                string value = part.Substring(eq + 1).Trim();
                if (key.Equals("URI", StringComparison.OrdinalIgnoreCase))
                {
                    path = value.StartsWith("file:", StringComparison.OrdinalIgnoreCase) ? value.Substring(5) : value;
                }
                else if (key.Equals("Data Source", StringComparison.OrdinalIgnoreCase))
                {
                    path = value;
                }
            }
            var builder = new Microsoft.Data.Sqlite.SqliteConnectionStringBuilder();
            builder.DataSource = path;
            m_inner = new Microsoft.Data.Sqlite.SqliteConnection(builder.ToString());
        }

        public void Open()
        {
            m_inner.Open();
        }

        public void Close()
        {
            m_inner.Close();
        }

        public SqliteCommand CreateCommand()
        {
            return new SqliteCommand(m_inner);
        }

        public void Dispose()
        {
            m_inner.Dispose();
        }
    }
}
