/*
 * Keeps only the int in column 0 of its row; Init reads no other columns.
 */
using TD;

namespace TDStruct
{
    public class TrialBoxReward : ITDStruct
    {
        private int m_box_id; //宝箱id



        public int Box_id { get { return m_box_id; } }



        public void Init(Row row)
        {
            m_box_id = row.GetField(0).GetInt();
        }

        public ITDStruct Create()
        {
            return new TrialBoxReward();
        }
    }
}
