/*
 * Reads a five-column row into three int ids, a float array and an int array; columns 3 and 4 go
 * through GetFloatArr and GetIntArr.
 */
using TD;

namespace TDStruct
{
    public class TrialSceneNodeCfg : ITDStruct
    {
        private int m_id;
        private int m_trial_id;
        private int m_node_id;
        private float[] m_world_coord;
        private int[] m_child_node_id;


        public int Id { get { return m_id; } }
        public int Trial_id { get { return m_trial_id; } }
        public int Node_id { get { return m_node_id; } }
        /// <summary>
        /// Both array getters return the stored arrays themselves, so any change a caller makes is
        /// seen by later readers.
        /// </summary>
        public float[] World_coord { get { return m_world_coord; } }
        public int[] Child_node_id { get { return m_child_node_id; } }


        public void Init(Row row)
        {
            m_id = row.GetField(0).GetInt();
            m_trial_id = row.GetField(1).GetInt();
            m_node_id = row.GetField(2).GetInt();
            m_world_coord = row.GetField(3).GetFloatArr();
            m_child_node_id = row.GetField(4).GetIntArr();
        }

        public ITDStruct Create()
        {
            return new TrialSceneNodeCfg();
        }
    }
}
