/*
 * Holds one int from column 0 of its row, exposed as Id; Create returns an empty instance.
 */
using TD;

namespace TDStruct
{
    public class TrialSpecialEvent : ITDStruct
    {

        private int m_id; //特殊事件



        public int Id { get { return m_id; } }



        public void Init(Row row)
        {
            m_id = row.GetField(0).GetInt();
        }

        public ITDStruct Create()
        {
            return new TrialSpecialEvent();
        }
    }
}
