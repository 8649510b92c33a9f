/*
 * Reads an int id from column 0 and an int array from column 1; the array getter returns the
 * stored reference itself.
 */
using TD;

namespace TDStruct
{
    public class TrumpAttrTemplate : ITDStruct
    {
        private int m_id; //属性ID
        private int[] m_rand_attr; //附属属性2


        public int Id { get { return m_id; } }
        public int[] Rand_attr { get { return m_rand_attr; } }


        public void Init(Row row)
        {
            m_id = row.GetField(0).GetInt();
            m_rand_attr = row.GetField(1).GetIntArr();
        }

        public ITDStruct Create()
        {
            return new TrumpAttrTemplate();
        }
    }
}
