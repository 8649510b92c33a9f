/*
 * Stores only the int in column 0 of its row; Create returns a blank instance for Init to fill.
 */
using TD;

namespace TDStruct
{
    public class TrialDifficultyMon : ITDStruct
    {

        private int m_id; //ID



        public int Id { get { return m_id; } }



        public void Init(Row row)
        {
            m_id = row.GetField(0).GetInt();
        }

        public ITDStruct Create()
        {
            return new TrialDifficultyMon();
        }
    }
}
