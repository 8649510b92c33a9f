/*
 * Reads two int columns, 0 and 1, into read-only fields, pairing one id with another per row;
 * Create returns an empty record for Init to fill, and both values read 0 before that.
 */
using TD;

namespace TDStruct
{
    public class TrialJieJieMon : ITDStruct
    {
        private int m_trial_id; //乱天心ID
        private int m_battle_fights_id; //战斗组ID

        public int Trial_id { get { return m_trial_id; } }
        public int Battle_fights_id { get { return m_battle_fights_id; } }

        public void Init(Row row)
        {
            m_trial_id = row.GetField(0).GetInt();
            m_battle_fights_id = row.GetField(1).GetInt();
        }

        public ITDStruct Create()
        {
            return new TrialJieJieMon();
        }
    }
}
