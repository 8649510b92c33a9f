/*
 * Holds one row of base attribute values: an id followed by twenty-one int stats, all read by Init
 * from consecutive columns. Each property returns its stored value unchanged, so nothing is
 * scaled, capped or combined here.
 */
using TD;

namespace TDStruct
{
    public class BaseAttrTemplate : ITDStruct
    {
        private int m_id;
        private int m_att;
        private int m_def;
        private int m_hp;
        private int m_speed;
        private int m_crit;
        private int m_anti_crit;
        private int m_crit_hurt;
        private int m_hit;
        private int m_dodge;
        private int m_att_rate;
        private int m_def_rate;
        private int m_hp_rate;
        private int m_add_hurt_fixed;
        private int m_add_hurt_rate;
        private int m_reduce_hurt_fixed;
        private int m_reduce_hurt_rate;
        private int m_add_heal_rate;
        private int m_reduce_heal_rate;
        private int m_add_beheal_rate;
        private int m_dec_beheal_rate;
        private int m_add_heal_fixed;

        public BaseAttrTemplate()
        {
        }

        public int Id { get { return m_id; } }
        public int Att { get { return m_att; } }
        public int Def { get { return m_def; } }
        public int Hp { get { return m_hp; } }
        public int Speed { get { return m_speed; } }
        public int Crit { get { return m_crit; } }
        public int Anti_crit { get { return m_anti_crit; } }
        public int Crit_hurt { get { return m_crit_hurt; } }
        public int Hit { get { return m_hit; } }
        public int Dodge { get { return m_dodge; } }
        public int Att_rate { get { return m_att_rate; } }
        public int Def_rate { get { return m_def_rate; } }
        public int Hp_rate { get { return m_hp_rate; } }
        public int Add_hurt_fixed { get { return m_add_hurt_fixed; } }
        public int Add_hurt_rate { get { return m_add_hurt_rate; } }
        public int Reduce_hurt_fixed { get { return m_reduce_hurt_fixed; } }
        public int Reduce_hurt_rate { get { return m_reduce_hurt_rate; } }
        public int Add_heal_rate { get { return m_add_heal_rate; } }
        public int Reduce_heal_rate { get { return m_reduce_heal_rate; } }
        public int Add_beheal_rate { get { return m_add_beheal_rate; } }
        public int Dec_beheal_rate { get { return m_dec_beheal_rate; } }
        public int Add_heal_fixed { get { return m_add_heal_fixed; } }

        /// <summary>
        /// All 22 columns, 0 to 21, are read as ints by position in declaration order. Adding a
        /// column anywhere but the end shifts every stat after it, and since every value is an int
        /// nothing fails; the values simply land in the wrong fields.
        /// </summary>
        public void Init(Row row)
        {
            m_id = row.GetField(0).GetInt();
            m_att = row.GetField(1).GetInt();
            m_def = row.GetField(2).GetInt();
            m_hp = row.GetField(3).GetInt();
            m_speed = row.GetField(4).GetInt();
            m_crit = row.GetField(5).GetInt();
            m_anti_crit = row.GetField(6).GetInt();
            m_crit_hurt = row.GetField(7).GetInt();
            m_hit = row.GetField(8).GetInt();
            m_dodge = row.GetField(9).GetInt();
            // Columns 10 to 12 hold the rate counterparts of Att, Def and Hp. They are stored as
            // ints, so a fractional rate has to be expressed in whole numbers by the table.
            m_att_rate = row.GetField(10).GetInt();
            m_def_rate = row.GetField(11).GetInt();
            m_hp_rate = row.GetField(12).GetInt();
            // Columns 13 to 16 come as fixed and rate pairs for added and reduced hurt, and
            // columns 17 to 21 cover the heal values. Keep that pairing order when editing the
            // layout.
            m_add_hurt_fixed = row.GetField(13).GetInt();
            m_add_hurt_rate = row.GetField(14).GetInt();
            m_reduce_hurt_fixed = row.GetField(15).GetInt();
            m_reduce_hurt_rate = row.GetField(16).GetInt();
            m_add_heal_rate = row.GetField(17).GetInt();
            m_reduce_heal_rate = row.GetField(18).GetInt();
            m_add_beheal_rate = row.GetField(19).GetInt();
            m_dec_beheal_rate = row.GetField(20).GetInt();
            m_add_heal_fixed = row.GetField(21).GetInt();
        }

        public ITDStruct Create()
        {
            return new BaseAttrTemplate();
        }
    }
}
