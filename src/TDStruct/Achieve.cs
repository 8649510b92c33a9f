/*
 * Holds one row of the achievement table, filled by Init from fixed column positions, and links it
 * to runtime progress through Info. Create returns a new empty instance of the same type for Init
 * to fill.
 */
using TD;

namespace TDStruct
{
	public class Achieve : ITDStruct
	{
        private int m_id;
        private int m_chapter;
        private string m_achieve_name;
        private string m_achieve_detail;
        private string m_pic;
        private int m_finish_num;
        private int[] m_partner_list;
        private int m_reward;
        private int m_sort_id;

        public Achieve()
        {
        }

        public int Id { get { return m_id; } }
        public int Chapter { get { return m_chapter; } }
        public string Achieve_name { get { return m_achieve_name; } }
        public string Achieve_detail { get { return m_achieve_detail; } }
        public string Pic { get { return m_pic; } }
        public int Finish_num { get { return m_finish_num; } }
        public int[] Partner_list { get { return m_partner_list; } }
        public int Reward { get { return m_reward; } }
        public int Sort_id { get { return m_sort_id; } }

        /// <summary>
        /// Columns are read by position, 0 to 8, in field order. Inserting or moving a column in
        /// the table shifts every later field, and the ints will not fail, they will just hold the
        /// wrong values.
        /// </summary>
        public void Init(Row row)
        {
            m_id = row.GetField(0).GetInt();
            m_chapter = row.GetField(1).GetInt();
            m_achieve_name = row.GetField(2).GetString();
            m_achieve_detail = row.GetField(3).GetString();
            m_pic = row.GetField(4).GetString();
            m_finish_num = row.GetField(5).GetInt();
            // Column 6 is parsed as an int array, not a single int.
            m_partner_list = row.GetField(6).GetIntArr();
            m_reward = row.GetField(7).GetInt();
            m_sort_id = row.GetField(8).GetInt();
        }

        public ITDStruct Create()
        {
            return new Achieve();
        }
       
        /// <summary>
        /// Info does not come from the table. Each access asks AchievementProxy for the entry
        /// matching this row's Id, so the value follows current state and is fetched again every
        /// time.
        /// </summary>
        public NetProtocal.p_achieve_info Info
        {
            get
            {
                NetProtocal.p_achieve_info info = Proxy<AchievementProxy>.Instance.GetAchieveInfo(this.Id);
                return info;
            }
        }

	}
}
