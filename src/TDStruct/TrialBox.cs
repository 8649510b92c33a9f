/*
 * Reads a three-column row, columns 0 to 2 in order, into an int id and two strings, and offers
 * Create so a loader can make one record per row.
 */
using TD;

namespace TDStruct
{
    public class TrialBox : ITDStruct
    {
        private int m_box_id; //宝箱id
        private string m_box_name; //宝箱名字
        private string m_box_icon; //宝箱表现形态

        public int Box_id { get { return m_box_id; } }
        public string Box_name { get { return m_box_name; } }
        public string Box_icon { get { return m_box_icon; } }

        public void Init(Row row)
        {
            m_box_id = row.GetField(0).GetInt();
            m_box_name = row.GetField(1).GetString();
            m_box_icon = row.GetField(2).GetString();
        }

        public ITDStruct Create()
        {
            return new TrialBox();
        }
    }
}
