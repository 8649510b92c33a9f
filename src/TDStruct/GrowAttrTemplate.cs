/*
 * Holds one row of the GrowAttrTemplate table: an int id and nine float attribute values, filled
 * by Init from a Row and exposed through read-only properties. GetValueByType selects one of the
 * nine values from an attribute enum, so callers can read a stat by type instead of naming a
 * property. Create returns a new empty instance whose fields stay zero until Init runs on it.
 */
using TD;

namespace TDStruct
{
    public class GrowAttrTemplate : ITDStruct
    {
        private int m_id;
        private float m_att;
        private float m_def;
        private float m_hp;
        private float m_speed;
        private float m_crit;
        private float m_anti_crit;
        private float m_crit_hurt;
        private float m_hit;
        private float m_dodge;

        /// <summary>
        /// Passing hp returns m_hp, for example. Any enum value outside the nine listed cases
        /// returns 0, because att starts at 0 and no case assigns it.
        /// </summary>
        public float GetValueByType(NetProtocal.e_attr_type type)
        {
            float att = 0;
            switch (type)
            {
                case NetProtocal.e_attr_type.att:
                    att = Att;
                    break;
                case NetProtocal.e_attr_type.def:
                    att = Def;
                    break;
                case NetProtocal.e_attr_type.hp:
                    att = Hp;
                    break;
                case NetProtocal.e_attr_type.speed:
                    att = Speed;
                    break;
                case NetProtocal.e_attr_type.crit:
                    att = Crit;
                    break;
                case NetProtocal.e_attr_type.anti_crit:
                    att = Anti_crit;
                    break;
                case NetProtocal.e_attr_type.crit_hurt:
                    att = Crit_hurt;
                    break;
                case NetProtocal.e_attr_type.hit:
                    att = Hit;
                    break;
                case NetProtocal.e_attr_type.dodge:
                    att = Dodge;
                    break;
            }
            return att;
        }
        public int Id
        {
            get
            {
                return m_id;
            }
        }
        public float Att
        {
            get
            {
                return m_att;
            }
        }
        public float Def
        {
            get
            {
                return m_def;
            }
        }
        public float Hp
        {
            get
            {
                return m_hp;
            }
        }
        public float Speed
        {
            get
            {
                return m_speed;
            }
        }
        public float Crit
        {
            get
            {
                return m_crit;
            }
        }
        public float Anti_crit
        {
            get
            {
                return m_anti_crit;
            }
        }
        public float Crit_hurt
        {
            get
            {
                return m_crit_hurt;
            }
        }
        public float Hit
        {
            get
            {
                return m_hit;
            }
        }
        public float Dodge
        {
            get
            {
                return m_dodge;
            }
        }
        /// <summary>
        /// Reads columns by position. Column 0 is the id as an int, and columns 1 to 9 are floats
        /// in the order att, def, hp, speed, crit, anti_crit, crit_hurt, hit, dodge. Reordering the
        /// table's columns would shift values into the wrong fields, since nothing here checks
        /// column names.
        /// </summary>
        public void Init(Row row)
        {
            m_id = row.GetField(0).GetInt();
            m_att = row.GetField(1).GetFloat();
            m_def = row.GetField(2).GetFloat();
            m_hp = row.GetField(3).GetFloat();
            m_speed = row.GetField(4).GetFloat();
            m_crit = row.GetField(5).GetFloat();
            m_anti_crit = row.GetField(6).GetFloat();
            m_crit_hurt = row.GetField(7).GetFloat();
            m_hit = row.GetField(8).GetFloat();
            m_dodge = row.GetField(9).GetFloat();

        }
        public ITDStruct Create()
        {
            // Builds a separate object with every field at zero; it carries no data from this
            // instance.
            return new GrowAttrTemplate();
        }
    }
}
