/*
 * Plain public fields describing one reward, tagged by its reward type enum.
 */
namespace TDStruct
{
    // 奖励类型
    public class RewardInfo
    {
        public NetProtocal.e_reward_type type;
        public long uid;
        public int id;
        public int num;
        public int start;
        public int level;
        public string name;
    }
}
