/*
 * Reads three int columns, 0 to 2, into a read-only box record; Create returns a blank instance,
 * and all three values are 0 until Init runs with a row.
 */
using TD;

namespace TDStruct
{
    public class WonderlandBox : ITDStruct
    {
        private int m_box_id; //BoxID
        private int m_wonderland_id; //对应数组ID
        private int m_reward_template_id; //奖励模板ID


        public int Box_id { get { return m_box_id; } }
        public int Wonderland_id { get { return m_wonderland_id; } }
        public int Reward_template_id { get { return m_reward_template_id; } }


        public void Init(Row row)
        {
            m_box_id = row.GetField(0).GetInt();
            m_wonderland_id = row.GetField(1).GetInt();
            m_reward_template_id = row.GetField(2).GetInt();
        }

        public ITDStruct Create()
        {
            return new WonderlandBox();
        }
    }
}
