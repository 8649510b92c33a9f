using System.Collections.Generic;

namespace Sqlite
{
    /// <summary>
    /// A table's name and columns, from which SQLiteHelper.CreateTable makes the table.
    /// </summary>
    public class SQLStatement
    {
        private string m_TableName;
        private List<SQLField> m_Fields = new List<SQLField>();

        public SQLStatement(string tableName)
        {
            m_TableName = tableName;
        }

        public string TableName
        {
            get { return m_TableName; }
        }

        public List<SQLField> Fields
        {
            get { return m_Fields; }
        }

        public void CreateFields(SQLField[] fields)
        {
            m_Fields.AddRange(fields);
        }

        /// <summary>
        /// The statement's own field, not a copy, so SetValue on it changes what the next caller
        /// sees too. Null for an unknown name.
        /// </summary>
        public SQLField GetField(string name)
        {
            return m_Fields.Find(f => f.Name == name);
        }
    }
}
