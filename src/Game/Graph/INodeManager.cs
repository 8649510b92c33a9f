/*
 * Holds the node list and manages nodes and edges by id. It adds, gets and deletes nodes, adds
 * duplex or simplex edges, deletes simplex edges, and creates or destroys the views.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game.Graph
{
	public interface INodeManager
	{
		void OnDrawGizmos(); // 编辑器用，


		List<INode> NodeList { get; }

		void Unload();


		INode AddNode(int p_node_id, float p_coord_x, float p_coord_y);

		INode GetNode(int p_node_id);

		void DeleteNode(int p_node_id);


		bool IsNodeReachableByNeighbour(int p_node_id);


		/// <summary>
		/// Adding a duplex edge returns an IEdge array, while adding a simplex edge returns a
		/// single edge.
		/// </summary>
		IEdge[] AddDuplexEdge(int p_edge_id, int p_src_node_id, int p_dst_node_id);

		IEdge AddSimplexEdge(int p_edge_id, int p_src_node_id, int p_dst_node_id, bool p_create_line_view);

		void DeleteSimplexEdge(int p_src_node_id, int p_dst_node_id);


		void CreateView();

		void DestroyView();
	}
}
