/*
 * Holds one row of a task table as a read-only record. Init copies 22 columns, indices 0 through
 * 21, into private fields in declaration order, and the properties return them unchanged. Create
 * is a factory that returns an empty instance, so a loader working through ITDStruct can make a
 * fresh record for each row and then call Init on it. Until Init runs, every int field is 0 and
 * every string and array field is null, and no property guards against that.
 */
using TD;
using System;

namespace TDStruct
{
    /// <summary>
    /// Implements ITDStruct so the same generic table loader can build it; it keeps no state beyond
    /// the fields Init sets.
    /// </summary>
    public class Task : ITDStruct
    {
        private int m_task_id; //任务ID
        private string m_task_name; //任务名字
        private string m_detail; //任务描述
        private int m_type; //类型
        private int m_chapter_id; //对应章节
        private string m_accept_expression; //接取条件表达式
        /// <summary>
        /// Column 6 is parsed as an int array, while the values in column 7 stay a raw string; this
        /// class does no splitting of that string.
        /// </summary>
        private int[] m_accept_type; //接取条件
        private string m_accept_value; //接取条件值(多个用"|")
        private string m_finish_expression; //完成条件表达式
        private int[] m_finish_type; //完成条件
        private string m_finish_value; //完成条件值(多个用"|")
        private int m_need_progress; //进度需求
        private int m_reward_template_id; //奖励模板
        private int m_juqing1; //前置剧情ID
        private int m_juqing2; //后置剧情ID
        private int m_secret_id; //对应秘境ID
        private int m_sort_id; //排序(点击任务引导跳转)
        private int m_map_id; //地图ID(点击任务引导跳转)
        private int m_node_id; //地图结点ID(点击任务引导跳转)
        private int m_attachment; //附件内容用作任务面板的动态内容（1:四象阵,""不填则默认不显示）
        private int m_jump;//面板跳转（"""":不可跳转不填则默认 1:可跳转 2:系统面板都可跳）
        private int m_active; //活跃度


        public int Task_id { get { return m_task_id; } }
        public string Task_name { get { return m_task_name; } }
        public string Detail { get { return m_detail; } }
        public int Type { get { return m_type; } }
        public int Chapter_id { get { return m_chapter_id; } }
        public string Accept_expression { get { return m_accept_expression; } }
        /// <summary>
        /// Returns the stored array reference itself, so a caller that writes into it changes this
        /// record for every later reader.
        /// </summary>
        public int[] Accept_type { get { return m_accept_type; } }
        public string Accept_value { get { return m_accept_value; } }
        public string Finish_expression { get { return m_finish_expression; } }
        public int[] Finish_type { get { return m_finish_type; } }
        public string Finish_value { get { return m_finish_value; } }
        public int Need_progress { get { return m_need_progress; } }
        public int Reward_template_id { get { return m_reward_template_id; } }
        public int Juqing1 { get { return m_juqing1; } }
        public int Juqing2 { get { return m_juqing2; } }
        public int Secret_id { get { return m_secret_id; } }
        public int Sort_id { get { return m_sort_id; } }
        public int Map_id { get { return m_map_id; } }
        public int Node_id { get { return m_node_id; } }
        public int Attachment { get { return m_attachment; } }
        public int Jump { get { return m_jump; } }
        public int Active { get { return m_active; } }


        /// <summary>
        /// Column positions are fixed here: inserting a column at index 5 in the source table would
        /// shift every later field, so m_accept_type would try to parse the old expression text as
        /// an int array.
        /// </summary>
        public void Init(Row row)
        {
            m_task_id = row.GetField(0).GetInt();
            m_task_name = row.GetField(1).GetString();
            m_detail = row.GetField(2).GetString();
            m_type = row.GetField(3).GetInt();
            m_chapter_id = row.GetField(4).GetInt();
            m_accept_expression = row.GetField(5).GetString();
            m_accept_type = row.GetField(6).GetIntArr();
            m_accept_value = row.GetField(7).GetString();
            m_finish_expression = row.GetField(8).GetString();
            m_finish_type = row.GetField(9).GetIntArr();
            m_finish_value = row.GetField(10).GetString();
            m_need_progress = row.GetField(11).GetInt();
            m_reward_template_id = row.GetField(12).GetInt();
            m_juqing1 = row.GetField(13).GetInt();
            m_juqing2 = row.GetField(14).GetInt();
            m_secret_id = row.GetField(15).GetInt();
            m_sort_id = row.GetField(16).GetInt();
            m_map_id = row.GetField(17).GetInt();
            m_node_id = row.GetField(18).GetInt();
            m_attachment = row.GetField(19).GetInt();
            m_jump = row.GetField(20).GetInt();
            m_active = row.GetField(21).GetInt();
        }

        public ITDStruct Create()
        {
            return new Task();
        }
    }
}
