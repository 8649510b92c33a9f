/*
 * Carries the chapter id, node type and node parameter that PVELoader uses to choose assets and to
 * place the player; only the chapter id can change after construction.
 */
namespace Game.PVE
{
    using Loading;

    public class PVELoaderParam
    {
        #region Construct

        public PVELoaderParam(int p_chater_id, Graph.NodeType p_node_type, string p_node_param)
        {
            m_chapter_id = p_chater_id;
            m_node_type = p_node_type;
            m_node_type_param = p_node_param;
        }

        #endregion Construct

        #region Property

        public int ChapterId { get { return m_chapter_id; } set { m_chapter_id = value; } }

        public Graph.NodeType NodeType { get { return m_node_type; } }
        /// <summary>
        /// When PVELoader follows another PVE loader it parses this with int.Parse as the player's
        /// node id.
        /// </summary>
        public string NodeParam { get { return m_node_type_param; } }

        #endregion Property

        #region Data Member

        protected int m_chapter_id = -1;
        protected Graph.NodeType m_node_type = Graph.NodeType.Normal;
        protected string m_node_type_param = string.Empty;

        #endregion Data Member
    }
}
