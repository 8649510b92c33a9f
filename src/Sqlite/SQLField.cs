namespace Sqlite
{
    /// <summary>
    /// One column of a statement, and the value it will be written with. Values are strings; SQLite
    /// stores them by the column's type.
    /// </summary>
    public class SQLField
    {
        private string m_Name;
        private bool m_IsKey;
        private SQLFieldType m_Type;
        private string m_Default;
        private string m_Value;

        public SQLField(string name, bool isKey, SQLFieldType type, string defaultValue)
        {
            m_Name = name;
            m_IsKey = isKey;
            m_Type = type;
            m_Default = defaultValue;
        }

        public string Name
        {
            get { return m_Name; }
        }

        public bool IsKey
        {
            get { return m_IsKey; }
        }

        public SQLFieldType Type
        {
            get { return m_Type; }
        }

        public string Default
        {
            get { return m_Default; }
        }

        public string Value
        {
            get { return m_Value; }
        }

        /// <summary>
        /// Returns this field, so a statement's field can be set and listed in one expression.
        /// </summary>
        public SQLField SetValue(string value)
        {
            m_Value = value;
            return this;
        }
    }
}
