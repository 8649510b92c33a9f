/*
 * Value type that only wraps one node id behind a get/set property.
 */
namespace Game.PVE
{
    public struct PlayerArchiveData
    {
        private int m_node_id;

        public int NodeId
        {
            get { return m_node_id; }
            set { m_node_id = value;  }
        }
    }
}
