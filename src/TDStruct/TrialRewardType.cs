/*
 * Loads a ten-column row into a read-only reward record of four ints and six strings, read in
 * column order 0 to 9. Create returns a blank instance, so a generic loader can make one per row
 * before calling Init.
 */
using TD;
using System;

namespace TDStruct
{
    public class TrialRewardType : ITDStruct
    {
        private int m_reward_id;
        private string m_name;
        /// <summary>
        /// Column 2 is stored as text, not as an int, so any test on it is a string comparison.
        /// </summary>
        private string m_type;
        /// <summary>
        /// This is a second int id beside m_reward_id, read from column 3 while m_reward_id comes
        /// from column 0; nothing in this class links the two.
        /// </summary>
        private int m_reward_id1;
        private int m_score;
        private int m_battle_skill_buff_id;
        private string m_icon_big;
        private string m_icon_shop;
        private string m_scene_obj;
        private string m_scene_obj_drop_anim;


        public int Reward_id { get { return m_reward_id; } }
        public string Name { get { return m_name; } }
        public string Type { get { return m_type; } }
        public int Reward_id1 { get { return m_reward_id1; } }
        public int Score { get { return m_score; } }
        public int Battle_skill_buff_id { get { return m_battle_skill_buff_id; } }
        public string Icon_big { get { return m_icon_big; } }
        public string Icon_shop { get { return m_icon_shop; } }
        public string Scene_obj { get { return m_scene_obj; } }
        public string Scene_obj_drop_anim { get { return m_scene_obj_drop_anim; } }

        public void Init(Row row)
        {
            m_reward_id = row.GetField(0).GetInt();
            m_name = row.GetField(1).GetString();
            m_type = row.GetField(2).GetString();
            m_reward_id1 = row.GetField(3).GetInt();
            m_score = row.GetField(4).GetInt();
            m_battle_skill_buff_id = row.GetField(5).GetInt();
            m_icon_big = row.GetField(6).GetString();
            m_icon_shop = row.GetField(7).GetString();
            m_scene_obj = row.GetField(8).GetString();
            m_scene_obj_drop_anim = row.GetField(9).GetString();
        }

        public ITDStruct Create()
        {
            return new TrialRewardType();
        }
    }
}
