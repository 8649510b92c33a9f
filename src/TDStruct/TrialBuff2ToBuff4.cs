/*
 * Keeps the int from column 0 of a row as a read-only value; Init reads no later columns.
 */
using TD;

namespace TDStruct
{
    public class TrialBuff2ToBuff4 : ITDStruct
    {

        private int m_buff_id_2; //Buff2ID


        public int Buff_id_2 { get { return m_buff_id_2; } }


        public void Init(Row row)
        {
            m_buff_id_2 = row.GetField(0).GetInt();
        }

        public ITDStruct Create()
        {
            return new TrialBuff2ToBuff4();
        }
    }
}
