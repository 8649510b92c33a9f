/*
 * Maps a four-column row to a board record with an int id, two strings and an int array; Create
 * supplies blank instances for Init to fill.
 */
using TD;

namespace TDStruct
{
    public class TaskBoard : ITDStruct
    {
        private int m_id; //ID
        private string m_image; //图片
        private string m_dialog; //对话
        private int[] m_task; //关联任务


        public int Id { get { return m_id; } }
        public string Image { get { return m_image; } }
        public string Dialog { get { return m_dialog; } }
        public int[] Task { get { return m_task; } }


        public void Init(Row row)
        {
            m_id = row.GetField(0).GetInt();
            m_image = row.GetField(1).GetString();
            m_dialog = row.GetField(2).GetString();
            // The Task getter returns this same array reference, so edits made by callers stay in
            // the record.
            m_task = row.GetField(3).GetIntArr();
        }

        public ITDStruct Create()
        {
            return new TaskBoard();
        }
    }
}
