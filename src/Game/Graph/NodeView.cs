/*
 * Owns the scene objects for one node: a root GameObject placed at the node's XZ offset, plus
 * normal, focused and locked models loaded from asset bundle paths supplied by the graph manager.
 * Each load callback stores its model, passes it to Node.InitModel for parenting, collider and
 * input handling, then refreshes the node's appearance, so the display stays right whatever order
 * the callbacks run in. UpdateNodeView keeps at most one model active to match the node state.
 * Once Dispose has cleared the root, a late callback destroys its model instead of attaching it.
 */
using UnityEngine;

namespace Game.Graph
{
    public class NodeView
    {
        /// <summary>
        /// Stored as INode, but the Node property casts it to the concrete Node, so the view needs
        /// a Node instance.
        /// </summary>
        protected INode m_node;

        protected GameObject m_node_root_go;
        protected GameObject m_node_model_normal_go;
        protected GameObject m_node_model_focused_go;
        protected GameObject m_node_model_locked_go;

        public NodeView(INode p_node)
        {
            m_node = p_node;
        }

        public void LoadModels(GameObject p_parent_go)
        {
            GameObject t_parent_go = p_parent_go;
            m_node_root_go = new GameObject();
            UpdateGoName();
            m_node_root_go.transform.parent = t_parent_go.transform;
            TransformHelper.ResetLocalTransform(m_node_root_go);
            // The position is local to the parent after the reset. For example, Position_XZ (3, 4)
            // gives a local position of (3, 0, 4).
            m_node_root_go.transform.localPosition = new Vector3(Node.Position_XZ.x, 0f, Node.Position_XZ.y);

            // The root must already exist, because each callback parents its model under RootGo.
            LoadNodeModels();
        }

        protected virtual void LoadNodeModels()
        {
            // Virtual so subclasses can load other models. Three independent loads are started,
            // each with its own callback.
            UnityEngineHelper.LoadAssetBundleGo(Node.GraphManager.GetNodeNormalModelPath(), LoadNormalCallback);
            UnityEngineHelper.LoadAssetBundleGo(Node.GraphManager.GetNodeFocusedModelPath(), LoadFocusedCallback);
            UnityEngineHelper.LoadAssetBundleGo(Node.GraphManager.GetNodeLockedModelPath(), LoadLockedCallback);
        }

        private void LoadFocusedCallback(string p_res_name, GameObject p_go)
        {
            if (p_go == null)
            {
                LogHelper.LogError("p_go is null, not loaded.");
                return;
            }
            // A null root means the view was disposed or never set up, so the arriving model is
            // destroyed instead of being kept.
            if (m_node_root_go == null)
            {
                GameObjectHelper.DestroyGameObject(p_go);
                return;
            }
            m_node_model_focused_go = p_go;
            Node.InitModel(p_go, 1.5f);
            // Refreshing here hides the new model unless it matches the current state.
            Node.UpdateNodeAppearance();
        }
        private void LoadNormalCallback(string p_res_name, GameObject p_go)
        {
            if (p_go == null)
            {
                LogHelper.LogError("p_go is null, not loaded.");
                return;
            }
            if (m_node_root_go == null)
            {
                GameObjectHelper.DestroyGameObject(p_go);
                return;
            }
            m_node_model_normal_go = p_go;
            Node.InitModel(p_go, 1.5f);
            Node.UpdateNodeAppearance();
        }
        private void LoadLockedCallback(string p_res_name, GameObject p_go)
        {
            if (p_go == null)
            {
                LogHelper.LogError("p_go is null, not loaded.");
                return;
            }
            if (m_node_root_go == null)
            {
                GameObjectHelper.DestroyGameObject(p_go);
                return;
            }
            m_node_model_locked_go = p_go;
            Node.InitModel(p_go, 1.5f);
            Node.UpdateNodeAppearance();
        }

        public void Dispose()
        {
            // Clearing the root makes any load callback still pending discard its model.
            GameObjectHelper.DestroyGameObject(m_node_root_go);
            m_node_root_go = null;
            GameObjectHelper.DestroyGameObject(m_node_model_normal_go);
            m_node_model_normal_go = null;
            GameObjectHelper.DestroyGameObject(m_node_model_focused_go);
            m_node_model_focused_go = null;
            GameObjectHelper.DestroyGameObject(m_node_model_locked_go);
            m_node_model_locked_go = null;
        }

        public Node Node
        {
            get { return (Node)m_node; }
        }

        public GameObject RootGo
        {
            get { return m_node_root_go; }
        }
        public GameObject NormalGo
        {
            get { return m_node_model_normal_go; }
        }

        /// <summary>
        /// All three models are hidden first, so at most one ends up active. An invisible node
        /// shows none, and a state whose model has not loaded yet shows nothing.
        /// </summary>
        public virtual void UpdateNodeView()
        {
            if (m_node_model_normal_go != null)
            {
                m_node_model_normal_go.SetActive(false);
            }
            if (m_node_model_focused_go != null)
            {
                m_node_model_focused_go.SetActive(false);
            }
            if (m_node_model_locked_go != null)
            {
                m_node_model_locked_go.SetActive(false);
            }

            // default state.
            if (Node.SelfVisibility == false)
            {
                return;
            }

            switch(Node.NodeState)
            {
                case NodeState.Normal:
                if (m_node_model_normal_go != null)
                {
                    m_node_model_normal_go.SetActive(true);
                }
                    break;
                case NodeState.Focused:
                if (m_node_model_focused_go != null)
                {
                    m_node_model_focused_go.SetActive(true);
                }
                    break;
                case NodeState.Locked:
                if (m_node_model_locked_go != null)
                {
                    m_node_model_locked_go.SetActive(true);
                }
                    break;
                // UnKnown reuses the locked model.
                case NodeState.UnKnown:
                if (m_node_model_locked_go != null)
                {
                    m_node_model_locked_go.SetActive(true);
                }
                    break;
                default:
                    LogHelper.LogError("NodeState Error: " + Node.NodeState);
                    break;
            }
        }

        protected void UpdateGoName()
        {
            // The name carries the id; node 7 becomes "Node 7".
            m_node_root_go.name = "Node " + Node.NodeId;
        }
    }
}
