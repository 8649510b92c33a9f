/*
 * Holds one row in which column 0 is Reward_id and column 1 is Need_rank, so the reward id comes
 * before the rank.
 */
using TD;

namespace TDStruct
{
    public class ArenaFirstReward : ITDStruct
    {
        private int m_reward_id;
        private int m_need_rank;

        public ArenaFirstReward()
        {
        }

        public int Reward_id { get { return m_reward_id; } }
        public int Need_rank { get { return m_need_rank; } }

        public void Init(Row row)
        {
            m_reward_id = row.GetField(0).GetInt();
            m_need_rank = row.GetField(1).GetInt();
        }

        public ITDStruct Create()
        {
            return new ArenaFirstReward();
        }
    }
}
