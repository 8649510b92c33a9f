/*
 * Reads a ten-column row describing one floor: an index, a score, a scene string, then three
 * monster slots and a boss. Each slot is a pair of adjacent columns, difficulty then box id, at 3
 * and 4, 5 and 6, and 7 and 8. The boss has only a difficulty, at column 9, with no box column.
 */
using TD;

namespace TDStruct
{
    public class TrialFloorMon : ITDStruct
    {
        private int m_floor_index; //   乱天心 层数
        private int m_perfect_score; //   乱天心 完美通关值
        private string m_graphics_id; //场景地图
        /// <summary>
        /// Slot fields come in difficulty and box pairs; adding a fourth slot means two new columns
        /// placed before the boss column, which then moves.
        /// </summary>
        private int m_difficulty_mon_1; //小怪1难度系数
        private int m_difficulty_mon_1_box_id; //小怪1掉落宝箱
        private int m_difficulty_mon_2; //小怪2难度系数
        private int m_difficulty_mon_2_box_id; //小怪2掉落宝箱
        private int m_difficulty_mon_3; //小怪3难度系数
        private int m_difficulty_mon_3_box_id; //小怪3掉落宝箱
        private int m_difficulty_mon_boss; //BOSS难度系数


        public int Floor_index { get { return m_floor_index; } }
        public int Perfect_score { get { return m_perfect_score; } }
        public string Graphics_id { get { return m_graphics_id; } }
        public int Difficulty_mon_1 { get { return m_difficulty_mon_1; } }
        public int Difficulty_mon_1_box_id { get { return m_difficulty_mon_1_box_id; } }
        public int Difficulty_mon_2 { get { return m_difficulty_mon_2; } }
        public int Difficulty_mon_2_box_id { get { return m_difficulty_mon_2_box_id; } }
        public int Difficulty_mon_3 { get { return m_difficulty_mon_3; } }
        public int Difficulty_mon_3_box_id { get { return m_difficulty_mon_3_box_id; } }
        public int Difficulty_mon_boss { get { return m_difficulty_mon_boss; } }


        /// <summary>
        /// The index pairs must keep their order; swapping 3 and 4 would silently swap a difficulty
        /// with a box id, since both are read as ints.
        /// </summary>
        public void Init(Row row)
        {
            m_floor_index = row.GetField(0).GetInt();
            m_perfect_score = row.GetField(1).GetInt();
            m_graphics_id = row.GetField(2).GetString();
            m_difficulty_mon_1 = row.GetField(3).GetInt();
            m_difficulty_mon_1_box_id = row.GetField(4).GetInt();
            m_difficulty_mon_2 = row.GetField(5).GetInt();
            m_difficulty_mon_2_box_id = row.GetField(6).GetInt();
            m_difficulty_mon_3 = row.GetField(7).GetInt();
            m_difficulty_mon_3_box_id = row.GetField(8).GetInt();
            m_difficulty_mon_boss = row.GetField(9).GetInt();
        }

        public ITDStruct Create()
        {
            return new TrialFloorMon();
        }
    }
}
