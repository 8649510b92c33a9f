/*
 * Maps four int columns, 0 to 3, onto a read-only shop entry, with Create making a blank instance
 * for Init; every value is 0 until then.
 */
using TD;
using System;

namespace TDStruct
{
    public class TrialShop : ITDStruct
    {
        private int m_id;
        private int m_type;
        private int m_num;
        private int m_price;


        public int Id { get { return m_id; } }
        public int Type { get { return m_type; } }
        public int Num { get { return m_num; } }
        public int Price { get { return m_price; } }

        public void Init(Row row)
        {
            m_id = row.GetField(0).GetInt();
            m_type = row.GetField(1).GetInt();
            m_num = row.GetField(2).GetInt();
            m_price = row.GetField(3).GetInt();
        }

        public ITDStruct Create()
        {
            return new TrialShop();
        }
    }
}
