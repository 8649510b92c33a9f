/*
 * Holds one row of the achievement chapter table. Init copies columns 0 to 3 by position into the
 * four fields in declaration order, and Create returns a new empty instance for the next row.
 */
using TD;

namespace TDStruct
{
	public class AchieveChapter : ITDStruct
	{
        private int m_id;
        private string m_name;
        private string m_pic;
        private int m_sort_id;

        public AchieveChapter()
        {
        }

        public int Id { get { return m_id; } }
        public string Name { get { return m_name; } }
        public string Pic { get { return m_pic; } }
        public int Sort_id { get { return m_sort_id; } }

        public void Init(Row row)
        {
            m_id = row.GetField(0).GetInt();
            m_name = row.GetField(1).GetString();
            m_pic = row.GetField(2).GetString();
            m_sort_id = row.GetField(3).GetInt();
        }

        public ITDStruct Create()
        {
            return new AchieveChapter();
        }
	}
}
