/*
 * Stores one ten-column row, indices 0 to 9, as read-only properties. It also carries two public
 * mutable fields, state and taskId, which Init never touches. On each instance from Create these
 * start at TaskNewsState.none and 0, and they keep whatever other code assigns, so they are
 * per-instance runtime values rather than table data.
 */
using TD;

namespace TDStruct
{
    public class TaskSecret : ITDStruct
    {
        /// <summary>
        /// Values are pinned explicitly; none is 0, which is also what a fresh state field holds.
        /// </summary>
        public enum TaskNewsState
        {
            none = 0,
            accept = 1,
            update = 2,
            complete = 3,
        }
        public TaskSecret.TaskNewsState state;
        public int taskId;

        private int m_id; //秘境ID
        private int m_news_type; //状态
        private int m_chapter_id; //章节ID
        private string m_dungeon_name; //章节名称
        private string m_name; //秘境名字
        private string m_section_detail; //小节描述
        private string m_section_task; //小节任务
        private int[] m_section_task_new; //小节任务id
        private int m_finish_task_id; //完成任务ID
        private int m_reward_template_id; //奖励模板






        public int Id { get { return m_id; } }
        public int News_type { get { return m_news_type; } }
        public int Chapter_id { get { return m_chapter_id; } }
        public string Dungeon_name { get { return m_dungeon_name; } }
        public string Name { get { return m_name; } }
        public string Section_detail { get { return m_section_detail; } }
        public string Section_task { get { return m_section_task; } }
        public int[] Section_task_new { get { return m_section_task_new; } }
        public int Finish_task_id { get { return m_finish_task_id; } }
        public int Reward_template_id { get { return m_reward_template_id; } }


        public void Init(Row row)
        {
            m_id = row.GetField(0).GetInt();
            m_news_type = row.GetField(1).GetInt();
            m_chapter_id = row.GetField(2).GetInt();
            m_dungeon_name = row.GetField(3).GetString();
            m_name = row.GetField(4).GetString();
            m_section_detail = row.GetField(5).GetString();
            m_section_task = row.GetField(6).GetString();
            // Column 7 is parsed as an int array while column 6 is kept as a plain string, so both
            // forms are held side by side.
            m_section_task_new = row.GetField(7).GetIntArr();
            m_finish_task_id = row.GetField(8).GetInt();
            m_reward_template_id = row.GetField(9).GetInt();
        }

        public ITDStruct Create()
        {
            return new TaskSecret();
        }
    }
}
