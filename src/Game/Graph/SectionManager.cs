/*
 * Manages one chapter of the graph. It holds the graph manager, creates a node manager and an
 * attachment manager for itself, and forwards node, edge and attachment calls to them. The visual
 * side lives in a SectionView that CreateView builds and DestroyView tears down; the two managers
 * create their own views after it and destroy theirs before it is disposed. LoadData runs the
 * virtual LoadChapterData, and Unload, also reached through Dispose, releases the managers' data
 * and resets the chapter id to -1. Most lookups log a missing view or node and return null rather
 * than throw.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game.Graph
{
    public class SectionManager : ISectionManager, System.IDisposable
    {
        protected IGraphManager m_graph_manager;
        protected SectionView m_section_view;
        protected IAttachmentManager m_attach_manager;
        protected INodeManager m_node_manager;

        /// <summary>
        /// 同一个SectionManager对象使用时，该章节ID不可变，eworld_guide_chapter_backup,eworld_guide_chapter1,eworld_guide_chapter2
        /// </summary>
        protected int m_section_id = -1;

        /// <summary>
        /// A negative chapter id is logged but still stored. The managers are built at once through
        /// the virtual InitializeManagers, so an override runs here, before any subclass
        /// constructor body.
        /// </summary>
        public SectionManager(IGraphManager p_graph_manager, int p_chapter_id)
        {
            m_graph_manager = p_graph_manager;
            if (p_chapter_id < 0)
            {
                LogHelper.LogError("ChapterId error: " + p_chapter_id);
            }
            m_section_id = p_chapter_id;
            this.InitializeManagers();
        }
        /// <summary>
        /// 加载章节数据
        /// </summary>
        protected virtual void LoadChapterData()
        {
            // The base version only logs an error; subclasses override it, and LoadData is the
            // public entry that calls it.
            LogHelper.LogError("LoadChapterData not implemented.");
        }
        /// <summary>
        /// 初始化章节视图数据
        /// </summary>
        public virtual void InitializeManagers()
        {
            // Calling this again replaces both managers with new ones bound to this section.
            m_node_manager = new NodeManager(this);
            m_attach_manager = new AttachmentManager(m_graph_manager, this);
        }
        public virtual void Dispose()
        {
            this.Unload();
        }

        public void OnDrawGizmos()
        {
            m_node_manager.OnDrawGizmos();
        }

        public SectionView SectionView
        {
            get { return m_section_view; }
        }
        /// <summary>
        /// Reads through SectionView, so it is only usable between CreateView and DestroyView.
        /// </summary>
        public GraphDragBound DragBound
        {
            get { return this.SectionView.DragBound; }
        }
        public IGraphManager GraphManager
        {
            get { return m_graph_manager; }
        }
        public int ChapterId
        {
            get { return m_section_id; }
        }
        public INodeManager NodeManager
        {
            get { return m_node_manager; }
        }
        public IAttachmentManager AttachmentManager
        {
            get { return m_attach_manager; }
        }
        public void CreateView()
        {
            LogHelper.Log("SectionManager.CreateView( " + ChapterId + " ) ==> " + this.GraphManager);
            // Calling CreateView twice without DestroyView in between logs an error and leaves the
            // existing view untouched.
            if (this.SectionView != null)
            {
                LogHelper.LogError("SectionView is not null.");
                return;
            }
            if (m_section_view == null)
            {
                m_section_view = new SectionView(this);
            }
            // The section view's root and layer groups exist before the attachment and node
            // managers build their views.
            m_section_view.CreateView();
            m_attach_manager.CreateView();
            m_node_manager.CreateView();
        }
        public void DestroyView()
        {
            LogHelper.Log("SectionManager.DestroyView( " + ChapterId + " )");
            if (this.SectionView == null)
            {
                LogHelper.LogError("SectionView not exist.");
                return;
            }
            // Manager views are torn down before the section view is disposed, since disposing it
            // destroys its root and layer groups.
            m_attach_manager.DestroyView();
            m_node_manager.DestroyView();
            this.SectionView.Dispose();
            // Clearing the field lets a later CreateView build a fresh SectionView.
            m_section_view = null;
        }
        public void SetActive(bool p_is_active)
        {
            if (this.SectionView == null)
            {
                LogHelper.LogError("SectionView go is null.");
                return;
            }
            this.SectionView.SetActive(p_is_active);
        }

        public void LoadData()
        {
            this.LoadChapterData();
        }
        public void Unload()
        {
            // The null checks let Unload run even when an override of InitializeManagers left a
            // manager unset.
            if (m_attach_manager != null)
            {
                m_attach_manager.Unload();
            }
            if (m_node_manager != null)
            {
                m_node_manager.Unload();
            }
            // -1 marks the section as having no chapter; ChapterId and GetDescription report it
            // from then on.
            m_section_id = -1;
            if (this.SectionView != null)
            {
                this.SectionView.Dispose();
            }
        }


        public INode AddNode(int p_node_id, float p_coord_x, float p_coord_y)
        {
            return this.NodeManager.AddNode(p_node_id, p_coord_x, p_coord_y);
        }
        public INode GetNode(int p_node_id)
        {
            return this.NodeManager.GetNode(p_node_id);
        }
        public List<INode> GetNodeList()
        {
            List<INode> t_node_list = new List<INode>();
            // Copies into a new list, so callers may add or remove entries without changing the
            // node manager's own list.
            this.NodeManager.NodeList.ForEach(delegate(INode t_node)
            {
                t_node_list.Add(t_node);
            }
            );

            return t_node_list;
        }


        /// <summary>
        /// Makes the same kind of copy as the overload above but keeps only nodes whose NodeType
        /// matches, giving an empty list when none do.
        /// </summary>
        public List<INode> GetNodeList(NodeType p_node_type)
        {
            List<INode> t_node_list = new List<INode>();
            this.NodeManager.NodeList.ForEach(delegate(INode t_node)
            {
                if(t_node.NodeType == p_node_type)
                    t_node_list.Add(t_node);
            }
            );

            return t_node_list;
        }
        public void DeleteNode(int p_node_id)
        {
            this.NodeManager.DeleteNode(p_node_id);
        }

        /// <summary>
        /// 是否可达，只判断是否有相邻的有向线可达，不判断是否可通过，不判断有通路阻挡。只寻找周边，不寻找全图。
        /// </summary>
        /// <returns><c>true</c>, if node reachable by neighbour was ised, <c>false</c> otherwise.</returns>
        /// <param name="p_node_id">P node identifier.</param>
        public bool IsNodeReachableByNeighbour(int p_node_id)
        {
            return m_node_manager.IsNodeReachableByNeighbour(p_node_id);
        }

        public IEdge[] AddDuplexEdge(int p_edge_id, int p_src_node_id, int p_dst_node_id)
        {
            return m_node_manager.AddDuplexEdge(p_edge_id, p_src_node_id, p_dst_node_id);
        }
        public IEdge AddSimplexEdge(int p_edge_id, int p_src_node_id, int p_dst_node_id, bool p_create_line_view)
        {
            return m_node_manager.AddSimplexEdge(p_edge_id, p_src_node_id, p_dst_node_id, p_create_line_view);
        }
        public void DeleteSimplexEdge(int p_src_node_id, int p_dst_node_id)
        {
            m_node_manager.DeleteSimplexEdge(p_src_node_id, p_dst_node_id);
        }

        public List<IAttachment> GetAttachmentsByNode(INode p_node)
        {
            // A null node is logged at normal level, not as an error, and yields null; otherwise
            // the attachment manager's list is returned directly.
            if (p_node == null)
            {
                LogHelper.Log("Node not exist.");
                return null;
            }
            List<IAttachment> t_list = this.AttachmentManager.GetAttachmentsByNode(p_node);
            return t_list;
        }
        public List<IAttachment> GetAttachmentsByNode(int p_node_id)
        {
            // An unknown id is logged as an error and yields null, so callers of either overload
            // must handle null.
            INode t_node = this.GetNode(p_node_id);
            if (t_node == null)
            {
                LogHelper.LogError("Node not exist: " + p_node_id);
                return null;
            }
            return this.GetAttachmentsByNode(t_node);
        }
        public IAttachment GetAttachment(int p_attachment_id)
        {
            return m_attach_manager.GetAttachment(p_attachment_id);
        }
        public IAttachment AddAttachment(int p_attachment_type, int p_object_id, int p_template_id, int p_node_id, float p_coord_x, float p_coord_y, float p_rot)
        {
            return m_attach_manager.AddAttachment(p_attachment_type, p_object_id, p_template_id, p_node_id, p_coord_x, p_coord_y, p_rot);
        }
        public IAttachment AddAttachment(int p_scene_instance_excel_config_id, bool p_save_archive)
        {
            return m_attach_manager.AddAttachment(p_scene_instance_excel_config_id, p_save_archive);
        }
        public IAttachment AddAttachment(TDStruct.SceneInstanceCfg p_excel_config, bool p_save_archive)
        {
            return m_attach_manager.AddAttachment(p_excel_config, p_save_archive);
        }
        public  IAttachment AddAttachment(TDStruct.SceneInstanceCfg p_excel_config, bool p_save_archive, int p_rot, int p_node_id)
        {
            return m_attach_manager.AddAttachment(p_excel_config, p_save_archive, p_rot, p_node_id);
        }
        public IAttachment AddAttachment(TDStruct.BranchSceneInstance p_excel_config, bool p_save_archive, int p_rot, int p_node_id)
        {
            return m_attach_manager.AddAttachment(p_excel_config, p_save_archive, p_rot, p_node_id);
        }
 
       /// <summary>
        /// 这个函数无人调用，但编辑器还需要用。如果再删除请发现它的编辑器调用者。
       /// </summary>
       /// <param name="p_attachment_id"></param>
        public void DeleteAttachment(int p_attachment_id)
        {
            m_attach_manager.DeleteAttachment(p_attachment_id);
        }
        public void DeleteAttachment(IAttachment p_attachment)
        {
            m_attach_manager.DeleteAttachment( p_attachment);
        }

        /// <summary>
        /// Returns null and logs an error when no view exists, such as before CreateView or after
        /// DestroyView.
        /// </summary>
        public GameObject GetLayerGo(LayerEnum p_layer_index)
        {
            if (this.SectionView != null)
            {
                return this.SectionView.GetLayerGo(p_layer_index);
            }
            LogHelper.LogError("SectionView is null: " + ChapterId);
            return null;
        }

        public string GetDescription()
        {
            // The same text names the section root object created in SectionView.CreateView.
            return "SectionManager " + m_section_id;
        }
    }
}
