// Part of the Mono.Data.Sqlite stand-in: a command's parameters, handed on to Microsoft.Data.Sqlite.
using System;

namespace Mono.Data.Sqlite
{
    public class SqliteParameterCollection
    {
        private readonly Microsoft.Data.Sqlite.SqliteParameterCollection m_inner;

        internal SqliteParameterCollection(Microsoft.Data.Sqlite.SqliteParameterCollection inner)
        {
            m_inner = inner;
        }

        /// <summary>
        /// A null value is stored as SQL NULL.
        /// </summary>
        public int Add(SqliteParameter parameter)
        {
            m_inner.Add(new Microsoft.Data.Sqlite.SqliteParameter(parameter.ParameterName, parameter.Value ?? DBNull.Value));
            return m_inner.Count - 1;
        }
    }
}
