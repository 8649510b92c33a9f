/*
 * Keeps the ordered column definitions of a table together with a class name.
 */
using System.Collections.Generic;


namespace TD
{
    public class Schema
    {
        string m_ClassName;
        List<FieldDefine> m_lstDefine = new List<FieldDefine>();

        public Schema()
        {

        }

        public string ClassName
        {
            get { return m_ClassName; }
            set { m_ClassName = value; }
        }

        public void AddDefine(FieldDefine a_FieldDefine)
        {
            m_lstDefine.Add(a_FieldDefine);
        }

        public FieldDefine GetDefine(int index)
        {
            // Unlike Row.GetField, an index outside 0..Count-1 throws ArgumentOutOfRangeException
            // from the list instead of returning null.
            return m_lstDefine[index];
        }
        
        public int Count
        {
            get { return m_lstDefine.Count; }
        }
    }
}
