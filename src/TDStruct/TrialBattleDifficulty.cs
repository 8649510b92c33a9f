/*
 * Wraps a single int taken from column 0 of a row and exposes it read-only; Create gives a blank
 * instance for Init.
 */
using TD;

namespace TDStruct
{
    public class TrialBattleDifficulty : ITDStruct
    {

        private int m_difficulty; //难度系数


        public int Difficulty { get { return m_difficulty; } }


        public void Init(Row row)
        {
            m_difficulty = row.GetField(0).GetInt();
        }

        public ITDStruct Create()
        {
            return new TrialBattleDifficulty();
        }
    }
}
