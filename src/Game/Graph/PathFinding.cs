/*
 * Finds routes between graph nodes by a breadth-first search in layers. FindPath puts the source
 * alone in layer 0, and SearchGraph adds one layer per step. SearchNode fills each new layer with
 * not-yet-seen targets of edges that are neither gate-locked for the given attachment keeper nor
 * trigger-locked. The search ends as soon as the destination lands in the newest layer, or when a
 * new layer comes out empty, and FindPath then walks the layers backwards to rebuild the route.
 * ExpandGraph separately collects every node reachable from a source under the same locks,
 * checking gates with no keeper.
 */
using System.Collections.Generic;

using UnityEngine;

using Game.PVE;
using Game;


namespace Game.Graph {
	public class PathFinding {
		public PathFinding() {
		}

		/// <summary>
		/// Returns the route source-first, a one-element list when source and destination are the
		/// same node, or null when either id is unknown or no route exists. Example: with edges
		/// A→B, A→C and C→D the layers become [A], [B, C], [D]. Backtracking from D takes C, the
		/// first node in layer 1 connected to D, then A, and reversing gives A, C, D.
		/// </summary>
		public static List<INode> FindPath(IGraphManager p_graph_manager, int p_src_node_id, int p_dst_node_id, IAttachmentKeeper p_atatchment_keeper) {
			if(p_graph_manager.GetNode(p_src_node_id) == null) { LogHelper.LogError("src dot not exist: " + p_src_node_id); return null; }
			if(p_graph_manager.GetNode(p_dst_node_id) == null) { LogHelper.LogError("dst dot not exist: " + p_dst_node_id); return null; }

			List<List<INode>> t_map_info = new List<List<INode>>();
			List<INode> t_info_single = new List<INode>();
			INode t_node_src = p_graph_manager.GetNode(p_src_node_id);
			t_info_single.Add(t_node_src);
			t_map_info.Add(t_info_single);

			//dst node is src node.
			if(p_graph_manager.GetNode(p_dst_node_id) == t_node_src) {
				LogHelper.LogWarnning("FindPath , src.dot is dst.dot.");
				return t_info_single;
			}

			SearchPath(t_map_info, p_dst_node_id, p_atatchment_keeper);

			// When the search failed, the last layer is the empty one SearchGraph added, so this
			// scan finds nothing and null is returned.
			List<INode> t_info_last_nodes = t_map_info[t_map_info.Count - 1];
			INode t_node_dst = null;
			for(int i = 0; i < t_info_last_nodes.Count; i++) {
				INode t_node = t_info_last_nodes[i];
				if(t_node.NodeId == p_dst_node_id) { t_node_dst = t_node; break; }
			}
			if(t_node_dst == null) {
				LogHelper.LogError("Path not exist: " + p_src_node_id + " ==> " + p_dst_node_id);
				return null;
			}

			List<INode> t_route_node_list = new List<INode>();
			t_route_node_list.Add(t_node_dst);

			INode t_parent = t_node_dst;
			//from last to first
			for(int i = t_map_info.Count - 2; i >= 0; i--) {
				List<INode> t_info_nodes = t_map_info[i];
				for(int j = 0; j < t_info_nodes.Count; j++) {
					INode t_node = t_info_nodes[j];
					// Takes the first node of the earlier layer that connects to the current
					// parent, so among routes of equal length the one through earlier-listed nodes
					// wins.
					if(t_node.IsConnectedWithTarget(t_parent.NodeId, p_atatchment_keeper)) {
						t_route_node_list.Add(t_node);
						t_parent = t_node;
						break;
					}
				}
			}

			t_route_node_list.Reverse();
			return t_route_node_list;
		}

		static void SearchPath(List<List<INode>> p_map_info, int p_dst_node_id, IAttachmentKeeper p_atatchment_keeper) {
			if(p_map_info == null) { LogHelper.LogError("map info is null."); return; }
			if(p_map_info.Count <= 0) { LogHelper.LogError("map info count is 0."); return; }
			if(p_map_info[0].Count != 1) { LogHelper.LogError("map info 0 count not 1."); return; }

			SearchGraph(p_map_info, p_dst_node_id, p_atatchment_keeper);
		}

		/// <summary>
		/// Recurses once per layer, so the recursion depth equals the number of steps in the route
		/// found.
		/// </summary>
		static void SearchGraph(List<List<INode>> p_map_info, int p_dst_node_id, IAttachmentKeeper p_atatchment_keeper) {
			List<INode> t_info_preview = p_map_info[p_map_info.Count - 1];
			p_map_info.Add(new List<INode>());

			for(int i = 0; i < t_info_preview.Count; i++) {
				INode t_node = t_info_preview[i];
				bool t_is_searched = SearchNode(p_map_info, t_node, p_dst_node_id, p_atatchment_keeper);
				if(t_is_searched) {
					return;
				}
			}

			// An empty newest layer means no unseen node could be reached from the previous one,
			// so the search ends and FindPath finds no destination.
			int t_current_count = p_map_info[p_map_info.Count - 1].Count;
			if(t_current_count == 0) {
				LogHelper.LogError("Path not exist, map.info.count:" + p_map_info.Count + " ==> " + p_dst_node_id);
				return;
			}

			SearchGraph(p_map_info, p_dst_node_id, p_atatchment_keeper);
		}

		static bool SearchNode(List<List<INode>> p_map_info, INode p_cur_node, int p_dst_node_id, IAttachmentKeeper p_atatchment_keeper) {
			List<INode> t_cur_node_list = p_map_info[p_map_info.Count - 1]; //current outer list

			List<IEdge> t_neighbour_list = p_cur_node.EdgeList;
			for(int i = 0; i < t_neighbour_list.Count; i++) {
				IEdge t_eCon = t_neighbour_list[i];
				if(t_eCon.IsGateLocked(p_atatchment_keeper)) { continue; }
				if(t_eCon.IsTriggerLocked()) { continue; } //if trigger locked , means can't pass by.
				INode t_node_target = t_eCon.TargetNode;
				//not contains
				if(NodeAlreadyContained(p_map_info, t_node_target)) { continue; }
				if(t_node_target == null) { LogHelper.LogError("Connection's target is null: " + t_eCon.SourceNode.GetDescription()); continue; }
				t_cur_node_list.Add(t_node_target);
				// Returning at once leaves the destination in the newest layer, where FindPath's
				// final scan looks for it.
				if(t_node_target.NodeId == p_dst_node_id) {
					return true;
				}
			}
			return false;
		}

		static bool NodeAlreadyContained(List<List<INode>> p_map_info, INode p_cur_node) {
			for(int i = 0; i < p_map_info.Count; i++) {
				List<INode> t_node_list = p_map_info[i];
				for(int k = 0; k < t_node_list.Count; k++) {
					INode t_node = t_node_list[k];
					if(t_node == p_cur_node) {
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// expand
		/// </summary>
		/// <param name="p_src_node">Source node.</param>
		public static List<INode> ExpandGraph(IGraphManager p_graph_manager, int p_src_node) {
			// Breadth-first flood fill in which the list is both the queue and the result. It
			// grows while the outer loop walks it, so it ends with the source first and then the
			// other nodes in order of discovery. An unknown source gives an empty list, not null.
			List<INode> t_return_list = new List<INode>();
			INode t_node_src = p_graph_manager.GetNode(p_src_node);
			if(t_node_src == null) { LogHelper.LogError("src node is null: " + p_src_node); return t_return_list; }
			t_return_list.Add(t_node_src);

			for(int i = 0; i < t_return_list.Count; i++) {
				INode t_node_cur = t_return_list[i];
				List<IEdge> t_edge_list = t_node_cur.EdgeList;
				for(int j = 0; j < t_edge_list.Count; j++) {
					IEdge t_edge = t_edge_list[j];
					// Gate locks are checked here with no attachment keeper, whereas FindPath
					// passes one through.
					if(t_edge.IsGateLocked(null)) { continue; }
					if(t_edge.IsTriggerLocked()) { continue; }
					INode t_node_target = t_edge.TargetNode;
					if(t_node_target == null) { LogHelper.LogError("Connection's target is null: " + t_edge.SourceNode.GetDescription()); continue; }
					if(t_return_list.Contains(t_node_target)) { continue; }
					t_return_list.Add(t_node_target);
				}
			}

			return t_return_list;
		}



	}
}
