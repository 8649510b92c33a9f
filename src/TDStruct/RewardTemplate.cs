/*
 * Holds one row of the reward table and turns it into a flat list of RewardInfo entries. Init
 * fills the fields from twelve columns by position. GetRewardList then reads them through the
 * properties and builds a new list on each call: goods first, then each currency or experience
 * amount, then the major and pet entries. RewardConfig stores these instances by Id.
 */
using System.Collections.Generic;

using TD;
using NetProtocal;
namespace TDStruct
{
    public class RewardTemplate : ITDStruct
    {
        private int m_id;
        private string m_name;
        private Dictionary<int, int> m_reward;
        private int m_pop_type;
        private int m_reward_exp;
        private int m_reward_gold;
        private int m_reward_lingshi;
        private int m_reward_partner_exp;
        private int[] m_reward_partner;
        private int[] m_reward_pet;
        private int m_reward_major;
        private int m_reward_energy;

        public RewardTemplate()
        {
        }
        /// <summary>
        /// The order of the result is fixed: goods from Reward in dictionary order, then exp, gold,
        /// lingshi, partner exp, major and pet. A field adds an entry only when it is positive; the
        /// pet is added only when its array has exactly two values. Example: Reward {0:5, 2001:3},
        /// Reward_exp 100, Reward_gold 0 and Reward_pet [7, 2] give goods id 2001 num 3, exp num
        /// 100, and pet id 7 level 2. The key 0 entry and the zero gold are dropped.
        /// </summary>
        public List<RewardInfo> GetRewardList()
        {
            List<RewardInfo> list = new List<RewardInfo>();
            foreach(KeyValuePair<int,int> data in Reward)
            {
                // A key of 0 is skipped, so that entry never becomes a goods reward.
                if (data.Key == 0) continue;
                list.Add(new RewardInfo
                {
                    type = e_reward_type.goods1,
                    id = data.Key,
                    num = data.Value
                });
            }
            // Currency and experience entries use the fixed ids written here, not values from the
            // row, and carry the amount in num.
            if (Reward_exp > 0)    // 主角经验
            {
                list.Add(new RewardInfo
                {
                    type = e_reward_type.exp1,
                    id = 41003,
                    num = Reward_exp
                });
            }
            if (Reward_gold > 0)   // 铜币
            {
                list.Add(new RewardInfo
                {
                    type = e_reward_type.gold1,
                    id = 41001,
                    num = Reward_gold
                });
            }
            if (Reward_lingshi > 0)
            {
                list.Add(new RewardInfo
                {
                    type = e_reward_type.lingshi1,
                    id = 41000,
                    num = Reward_lingshi
                });
            }
            if (Reward_partner_exp > 0)    // 伙伴经验
            {
                list.Add(new RewardInfo
                {
                    type = e_reward_type.partner_exp1,
                    id = 41004,
                    num = Reward_partner_exp
                });
            }
            // The major entry carries the template's Name and leaves num unset.
            if (Reward_major > 0)  // 主角物品
            {
                list.Add(new RewardInfo
                {
                    type = e_reward_type.major1,
                    id = Reward_major,
                    name = Name,
                });
            }
            // Reward_pet is read as [id, level]; any other length, including empty, adds no pet.
            if (Reward_pet.Length == 2)    // 宠物
            {
                list.Add(new RewardInfo
                {
                    type = e_reward_type.pet1,
                    id = Reward_pet[0],
                    level = Reward_pet[1],
                });
            }
            // Reward_partner, Reward_energy and Pop_type are not read when building the list.
            return list;
        }

        public int Id { get { return m_id; } }
        public string Name { get { return m_name; } }
        public Dictionary<int, int> Reward { get { return m_reward; } }
        public int Pop_type { get { return m_pop_type; } }
        public int Reward_exp { get { return m_reward_exp; } }
        public int Reward_gold { get { return m_reward_gold; } }
        public int Reward_lingshi { get { return m_reward_lingshi; } }
        public int Reward_partner_exp { get { return m_reward_partner_exp; } }
        public int[] Reward_partner { get { return m_reward_partner; } }
        public int[] Reward_pet { get { return m_reward_pet; } }
        public int Reward_major { get { return m_reward_major; } }
        public int Reward_energy { get { return m_reward_energy; } }


        public void Init(Row row)
        {
            m_id = row.GetField(0).GetInt();
            m_name = row.GetField(1).GetString();
            // Column 2 is parsed as an int-to-int map from goods id to count, which GetRewardList
            // walks.
            m_reward = row.GetField(2).GetIntIntArr();
            m_pop_type = row.GetField(3).GetInt();
            m_reward_exp = row.GetField(4).GetInt();
            m_reward_gold = row.GetField(5).GetInt();
            m_reward_lingshi = row.GetField(6).GetInt();
            m_reward_partner_exp = row.GetField(7).GetInt();
            m_reward_partner = row.GetField(8).GetIntArr();
            m_reward_pet = row.GetField(9).GetIntArr();
            m_reward_major = row.GetField(10).GetInt();
            m_reward_energy = row.GetField(11).GetInt();
        }

        public ITDStruct Create()
        {
            return new RewardTemplate();
        }

    }
}
