/*
 * Holds one row made of a Day value followed by three pairs of Show and Show_number ints. Init
 * fills them from columns 0 to 6 in declaration order, and Create supplies a fresh empty instance.
 */
using TD;

namespace TDStruct
{
	public class ActiveChooseGet : ITDStruct
	{
        private int m_day;
        private int m_show1;
        private int m_show_number1;
        private int m_show2;
        private int m_show_number2;
        private int m_show3;
        private int m_show_number3;

        public ActiveChooseGet()
        {
        }

        public int Day { get { return m_day; } }
        public int Show1 { get { return m_show1; } }
        public int Show_number1 { get { return m_show_number1; } }
        public int Show2 { get { return m_show2; } }
        public int Show_number2 { get { return m_show_number2; } }
        public int Show3 { get { return m_show3; } }
        public int Show_number3 { get { return m_show_number3; } }

        public void Init(Row row)
        {
            // Each Show value at column 1, 3 or 5 is followed by its number in the next column.
            // Keep each pair adjacent if the table layout changes.
            m_day = row.GetField(0).GetInt();
            m_show1 = row.GetField(1).GetInt();
            m_show_number1 = row.GetField(2).GetInt();
            m_show2 = row.GetField(3).GetInt();
            m_show_number2 = row.GetField(4).GetInt();
            m_show3 = row.GetField(5).GetInt();
            m_show_number3 = row.GetField(6).GetInt();
        }

        public ITDStruct Create()
        {
            return new ActiveChooseGet();
        }
	}
}
