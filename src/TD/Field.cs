/*
 * Holds one cell value of a data table, with one slot for each supported kind: int, short, bool,
 * string, float, int and float arrays, and three dictionary shapes. Each constructor fills exactly
 * one slot and leaves the rest at their defaults. The caller must therefore use the getter that
 * matches the constructor; a mismatched getter returns 0, false or null instead of failing. Row
 * keeps these values in its field list.
 */
using System.Collections.Generic;


namespace TD
{
    public class Field
    {
        /// <summary>
        /// Array and dictionary slots are handed out by reference, so a change made through a
        /// getter's result is seen by every holder of this Field.
        /// </summary>
        public int[] m_intlist = null;
        public float[] m_floatlist = null;
        
        public int m_intval;
        public short m_shortval;
        public bool m_boolval;
        public string m_stringval;
        public float m_floatval;

        public Dictionary<int, int> m_intintval;
        public Dictionary<int, string> m_intstringval;
        public Dictionary<string, int> m_stringintval;

        public Field(int val)
        {
            m_intval = val;
        }

        public Field(short val)
        {
            m_shortval = val;
        }

        public Field(string val)
        {
            m_stringval = val;
        }

        public Field(bool val)
        {
            m_boolval = val;
        }

        public Field(float val)
        {
            m_floatval = val;
        }

        public Field(int[] value)
        {
            m_intlist = value;
        }

        public Field(float[] value)
        {
            m_floatlist = value;
        }

        public Field(Dictionary<int, int> value)
        {
            m_intintval = value;
        }

        public Field(Dictionary<int, string> value)
        {
            m_intstringval = value;
        }

        public Field(Dictionary<string, int> value)
        {
            m_stringintval = value;
        }

        /// <summary>
        /// Example: new Field(5).GetInt() gives 5, while new Field(5).GetFloat() gives 0 because
        /// m_floatval was never set.
        /// </summary>
        public int GetInt()
        {
            return m_intval;
        }

        public short GetShort()
        {
            return m_shortval;
        }

        public bool GetBool()
        {
            return m_boolval;
        }

        public float GetFloat()
        {
            return m_floatval;
        }

        public string GetString()
        {
            return m_stringval;
        }
        
        public float[] GetFloatArr()
        {
            return m_floatlist;
        }

        public int[] GetIntArr()
        {
            return m_intlist;
        }

        public Dictionary<int, int> GetIntIntArr()
        {
            return m_intintval;
        }

        public Dictionary<int, string> GetIntStringArr()
        {
            return m_intstringval;
        }

        public Dictionary<string, int> GetStringIntArr()
        {
            return m_stringintval;
        }
    }
}
