/*
 * Holds one arena robot row for a partner: six int columns read in declaration order, with Create
 * returning a new empty instance.
 */
using TD;

namespace TDStruct
{
    public class ArenaPartnerRobot : ITDStruct
    {
        private int m_robot_id;
        private int m_base_attr_template_id;
        private int m_partner_id;
        private int m_star;
        private int m_lv;
        private int m_skills_extra;

        public ArenaPartnerRobot()
        {
        }

        public int Robot_id { get { return m_robot_id; } }
        public int Base_attr_template_id { get { return m_base_attr_template_id; } }
        public int Partner_id { get { return m_partner_id; } }
        public int Star { get { return m_star; } }
        public int Lv { get { return m_lv; } }
        public int Skills_extra { get { return m_skills_extra; } }

        public void Init(Row row)
        {
            m_robot_id = row.GetField(0).GetInt();
            m_base_attr_template_id = row.GetField(1).GetInt();
            m_partner_id = row.GetField(2).GetInt();
            m_star = row.GetField(3).GetInt();
            m_lv = row.GetField(4).GetInt();
            // Unlike ArenaMajorRobot, the extra skill value in column 5 is a single int rather
            // than a list, and Star sits between the partner id and the level.
            m_skills_extra = row.GetField(5).GetInt();
        }

        public ITDStruct Create()
        {
            return new ArenaPartnerRobot();
        }
    }
}
