/*
 * Holds one row of the basic effect table: id, name, desc, type, priority and once, read by Init
 * from columns 0 to 5.
 */
using System;
using TD;

namespace TDStruct
{
	public class BasicEffect : ITDStruct
	{
        private int m_id;
        private string m_name;
        private string m_desc;
        private int m_type;
        private int m_priority;
        private int m_once;

        public BasicEffect()
        {
        }

        public int Id { get { return m_id; } }
        public string Name { get { return m_name; } }
        public string Desc { get { return m_desc; } }
        public int Type { get { return m_type; } }
        public int Priority { get { return m_priority; } }
        public int Once { get { return m_once; } }

        public void Init(Row row)
        {
            m_id = row.GetField(0).GetInt();
            m_name = row.GetField(1).GetString();
            m_desc = row.GetField(2).GetString();
            m_type = row.GetField(3).GetInt();
            m_priority = row.GetField(4).GetInt();
            // Once is read as an int, not a bool, so callers see whatever number the table holds.
            m_once = row.GetField(5).GetInt();
        }

        public ITDStruct Create()
        {
            return new BasicEffect();
        }
	}
}
