/*
 * Holds one int read from column 0 and exposed by Id; Init reads no other columns.
 */
using TD;

namespace TDStruct
{
    public class TrialMon : ITDStruct
    {

        private int m_id; //怪物组id



        public int Id { get { return m_id; } }



        public void Init(Row row)
        {
            m_id = row.GetField(0).GetInt();
        }

        public ITDStruct Create()
        {
            return new TrialMon();
        }
    }
}
