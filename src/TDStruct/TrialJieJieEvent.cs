/*
 * Reads a single int from column 0 and exposes it read-only; Create returns a new empty record.
 */
using TD;

namespace TDStruct
{
    public class TrialJieJieEvent : ITDStruct
    {

        private int m_event_type; //事件表现类型



        public int Event_type { get { return m_event_type; } }



        public void Init(Row row)
        {
            m_event_type = row.GetField(0).GetInt();
        }

        public ITDStruct Create()
        {
            return new TrialJieJieEvent();
        }
    }
}
