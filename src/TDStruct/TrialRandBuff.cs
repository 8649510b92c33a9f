/*
 * Keeps just the int in column 0 of a row, readable through Trial_id once Init has run.
 */
using TD;

namespace TDStruct
{
    public class TrialRandBuff : ITDStruct
    {
        private int m_trial_id; //乱天心ID

        public int Trial_id { get { return m_trial_id; } }

        public void Init(Row row)
        {
            m_trial_id = row.GetField(0).GetInt();
        }

        public ITDStruct Create()
        {
            return new TrialRandBuff();
        }
    }
}
