using System.Collections.Generic;
using System.IO;
using System.Text;
using Mono.Data.Sqlite;
using UnityEngine;

namespace Sqlite
{
    /// <summary>
    /// One connection to the database file persistentDataPath/&lt;name&gt;.db. The SQL built here
    /// takes every field value as a parameter; SQL a caller passes in (Execute, the where clauses)
    /// runs as given.
    /// </summary>
    public class SQLiteHelper
    {
        private SqliteConnection m_Connection;
        private List<SqliteDataReader> m_Readers = new List<SqliteDataReader>();
        private List<string> m_HeldDrops = new List<string>();

        public SQLiteHelper(string dbName)
        {
            string path = Path.Combine(Application.persistentDataPath, dbName + ".db");
            m_Connection = new SqliteConnection("Data Source=" + path);
            m_Connection.Open();
        }

        /// <summary>
        /// The reader stays open until CloseReader.
        /// </summary>
        public SqliteDataReader Execute(string sql)
        {
            SqliteCommand command = m_Connection.CreateCommand();
            command.CommandText = sql;
            SqliteDataReader reader = command.ExecuteReader();
            m_Readers.Add(reader);
            return reader;
        }

        /// <summary>
        /// When no reader is left open, the drops DeleteTable held back run now.
        /// </summary>
        public void CloseReader(SqliteDataReader reader)
        {
            reader.Close();
            m_Readers.RemoveAll(r => r.IsClosed);
            if (m_Readers.Count == 0)
            {
                foreach (string sql in m_HeldDrops)
                {
                    Run(sql, null, null);
                }
                m_HeldDrops.Clear();
            }
        }

        /// <summary>
        /// Runs at once on this connection: a second thread would race the writes that follow.
        /// </summary>
        public void ExecuteAsnc(string sql)
        {
            Run(sql, null, null);
        }

        /// <summary>
        /// Makes the table if it is missing: INT and INT64 fields as INT (the indexer reads Int32,
        /// GetInt64 the full value), TEXT as TEXT, each with its default, and the key fields as the
        /// primary key.
        /// </summary>
        public void CreateTable(SQLStatement statement)
        {
            List<string> columns = new List<string>();
            List<string> keys = new List<string>();
            foreach (SQLField field in statement.Fields)
            {
                string column = Quote(field.Name) + (field.Type == SQLFieldType.TEXT ? " TEXT" : " INT");
                if (!string.IsNullOrEmpty(field.Default))
                {
                    // DDL takes no parameters: a number is written as parsed, text as a quoted literal.
                    column += " DEFAULT " + (field.Type == SQLFieldType.TEXT ? "'" + field.Default.Replace("'", "''") + "'" : long.Parse(field.Default).ToString());
                }
                columns.Add(column);
                if (field.IsKey)
                {
                    keys.Add(Quote(field.Name));
                }
            }
            if (keys.Count > 0)
            {
                columns.Add("PRIMARY KEY (" + string.Join(", ", keys) + ")");
            }
            Run("CREATE TABLE IF NOT EXISTS " + Quote(statement.TableName) + " (" + string.Join(", ", columns) + ")", null, null);
        }

        /// <summary>
        /// Drops the table, or with isDrop false empties it. A drop waits while a reader is open,
        /// since SQLite refuses it then ("database table is locked"), and runs when the last one
        /// closes.
        /// </summary>
        public void DeleteTable(string tableName, bool isDrop)
        {
            if (!isDrop)
            {
                Run("DELETE FROM " + Quote(tableName), null, null);
                return;
            }
            string sql = "DROP TABLE IF EXISTS " + Quote(tableName);
            m_Readers.RemoveAll(r => r.IsClosed);
            if (m_Readers.Count > 0)
            {
                m_HeldDrops.Add(sql);
            }
            else
            {
                Run(sql, null, null);
            }
        }

        /// <summary>
        /// A row with the same key replaces the old one.
        /// </summary>
        public void Insert(string tableName, SQLField[] fields)
        {
            StringBuilder names = new StringBuilder();
            StringBuilder values = new StringBuilder();
            for (int i = 0; i < fields.Length; i++)
            {
                names.Append(i == 0 ? "" : ", ").Append(Quote(fields[i].Name));
                values.Append(i == 0 ? "" : ", ").Append("@v").Append(i);
            }
            Run("INSERT OR REPLACE INTO " + Quote(tableName) + " (" + names + ") VALUES (" + values + ")", fields, null);
        }

        /// <summary>
        /// Sets the given fields on the rows matching where; a null where matches the key fields'
        /// values. Returns the number of rows changed.
        /// </summary>
        public int Update(string tableName, SQLField[] fields, string where)
        {
            StringBuilder sql = new StringBuilder("UPDATE ").Append(Quote(tableName)).Append(" SET ");
            for (int i = 0; i < fields.Length; i++)
            {
                sql.Append(i == 0 ? "" : ", ").Append(Quote(fields[i].Name)).Append(" = @v").Append(i);
            }
            List<SQLField> keys = null;
            if (where == null)
            {
                keys = new List<SQLField>();
                List<string> conditions = new List<string>();
                foreach (SQLField field in fields)
                {
                    if (field.IsKey)
                    {
                        conditions.Add(Quote(field.Name) + " = @k" + keys.Count);
                        keys.Add(field);
                    }
                }
                where = string.Join(" AND ", conditions);
            }
            if (where.Length > 0)
            {
                sql.Append(" WHERE ").Append(where);
            }
            return Run(sql.ToString(), fields, keys);
        }

        /// <summary>
        /// Update, or Insert when no row matched.
        /// </summary>
        public void UpdateOrInsert(string tableName, SQLField[] fields, string where)
        {
            if (Update(tableName, fields, where) == 0)
            {
                Insert(tableName, fields);
            }
        }

        public void Delete(string tableName, string where)
        {
            Run("DELETE FROM " + Quote(tableName) + " WHERE " + where, null, null);
        }

        public void CloseConnection()
        {
            m_Connection.Close();
        }

        private int Run(string sql, SQLField[] values, List<SQLField> keys)
        {
            using (SqliteCommand command = m_Connection.CreateCommand())
            {
                command.CommandText = sql;
                for (int i = 0; values != null && i < values.Length; i++)
                {
                    command.Parameters.Add(new SqliteParameter("@v" + i, values[i].Value));
                }
                for (int i = 0; keys != null && i < keys.Count; i++)
                {
                    command.Parameters.Add(new SqliteParameter("@k" + i, keys[i].Value));
                }
                return command.ExecuteNonQuery();
            }
        }

        private static string Quote(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }
    }
}
