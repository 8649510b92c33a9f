/*
 * Holds one arena robot row for a major: robot id, base attribute template id, major id, level and
 * a skill list, read by Init from columns 0 to 4.
 */
using TD;

namespace TDStruct
{
    public class ArenaMajorRobot : ITDStruct
    {
        private int m_robot_id;
        private int m_base_attr_template_id;
        private int m_major_id;
        private int m_lv;
        private int[] m_skills;

        public ArenaMajorRobot()
        {
        }

        public int Robot_id { get { return m_robot_id; } }
        public int Base_attr_template_id { get { return m_base_attr_template_id; } }
        public int Major_id { get { return m_major_id; } }
        public int Lv { get { return m_lv; } }
        public int[] Skills { get { return m_skills; } }

        public void Init(Row row)
        {
            m_robot_id = row.GetField(0).GetInt();
            m_base_attr_template_id = row.GetField(1).GetInt();
            m_major_id = row.GetField(2).GetInt();
            m_lv = row.GetField(3).GetInt();
            // Skills is the only array in this row; column 4 is parsed as an int list.
            m_skills = row.GetField(4).GetIntArr();
        }

        public ITDStruct Create()
        {
            return new ArenaMajorRobot();
        }
    }
}
