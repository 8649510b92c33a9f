/*
 * One section of the graph, identified by a chapter id. It has its own node and attachment
 * managers, a drag bound, a view and layer objects. Its node, edge and attachment members mirror
 * INodeManager and IAttachmentManager. A section can be activated, loaded, given a view and
 * unloaded.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game.Graph
{
	public interface ISectionManager
	{
		/// <summary>
		/// Dispose is declared directly rather than inherited from IDisposable, so an
		/// ISectionManager reference can't be used in a using statement.
		/// </summary>
		void Dispose();


		void OnDrawGizmos();


		GraphDragBound DragBound { get; }

		IGraphManager GraphManager { get; }

		SectionView SectionView { get; }

		int ChapterId { get; }


		INodeManager NodeManager { get; }

		IAttachmentManager AttachmentManager { get; }


		void SetActive(bool p_is_active);

		void LoadData();

		void CreateView();
		void DestroyView();
		void Unload();


		#region Node。
		INode AddNode(int p_node_id, float p_coord_x, float p_coord_y);

		INode GetNode(int p_node_id);

		List<INode> GetNodeList();

		List<INode> GetNodeList(NodeType p_node_type);

		void DeleteNode(int p_node_id);

		bool IsNodeReachableByNeighbour(int p_node_id);
		#endregion


		#region Edge。
		IEdge[] AddDuplexEdge(int p_edge_id, int p_src_node_id, int p_dst_node_id);

		IEdge AddSimplexEdge(int p_edge_id, int p_src_node_id, int p_dst_node_id, bool p_create_line_view);

		void DeleteSimplexEdge(int p_src_node_id, int p_dst_node_id);
		#endregion


		#region Attachment。
		/// <summary>
		/// Attachments on a node can be requested with either an INode or a node id.
		/// </summary>
		List<IAttachment> GetAttachmentsByNode(INode p_node);

		List<IAttachment> GetAttachmentsByNode(int p_node_id);

		IAttachment GetAttachment(int p_attachment_id);

		IAttachment AddAttachment(int p_attachment_type, int p_object_id, int p_template_id, int p_node_id, float p_coord_x, float p_coord_y, float p_rot);

		IAttachment AddAttachment(int p_excel_config_id, bool p_save_archive);

		/// <summary>
		/// Unlike IAttachmentManager, this contract declares no BranchSceneInstance overload.
		/// </summary>
		IAttachment AddAttachment(TDStruct.SceneInstanceCfg p_excel_config, bool p_save_archive);
		IAttachment AddAttachment(TDStruct.SceneInstanceCfg p_excel_config, bool p_save_archive, int p_rot, int p_node_id);

		void DeleteAttachment(int p_attachment_id);

		void DeleteAttachment(IAttachment p_attachment);
		#endregion


		GameObject GetLayerGo(LayerEnum p_layer_index);

		string GetDescription();
	}
}
