/*
 * Contract for a graph node. It is created with an id and two coordinates, can optionally be given
 * a lock tip and a node type, and tracks its state, visibility and nearness to the player
 * traveller. It holds an edge list, queries its attachments, and keeps trigger lists plus a global
 * trigger with a mask. The CheckTrigger methods and the traveller, attachment and click callbacks
 * handle things passing by or stopping on the node.
 */
using Game.PVE;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Graph
{
	public interface INode
	{
		void Init(int p_node_id, float p_coord_x, float p_coord_y);

		/// <summary>
		/// InitLockTip, InitNodeType, SetTriggerList and SetGlobalTrigger each return an INode, so
		/// setup calls can be chained after Init.
		/// </summary>
		INode InitLockTip(NodeLockTipType p_lock_tip_type, string p_lock_tip_param);

		INode InitNodeType(NodeType p_node_type, string p_node_type_param);

		void OnDrawGizmos();


		#region 属性
		IGraphManager GraphManager { get; }

		ISectionManager SectionManager { get; }

		bool SelfVisibility { get; set; }

		/// <summary>
		/// IsLockedState is read-only, whereas NodeState has a setter. NodeState values are Normal
		/// 0, Focused 1, Locked 2 and UnKnown 3.
		/// </summary>
		bool IsLockedState { get; }

		NodeType NodeType { get; set; }

		NodeState NodeState { get; set; }

		bool IsNearByPlayerTraveller { get; set; }

		int NodeId { get; }

		Vector2 Position_XZ { get; }

		Vector3 Position { get; }

		GameObject RootGo { get; }

		List<IEdge> EdgeList { get; }

		bool IsVisible { get; }
		#endregion


		#region 生命周期。
		void Unload();

		void CreateView(GameObject p_parent_go);

		void DestroyView();
		#endregion


		void UpdateNodeState();

		void UpdateNodeAppearance();

		void UpdateEdgeAppearance();

		void SetEdgeTargetNearByPlayerTraveller(bool p_is_high_light);


		void PlayOpenAnimation(bool p_is_open_anim);

		void OnRemoved();


		#region Trigger。
		int GetCurrentTrigger();


		INode SetTriggerList(int[] p_trigger_array);

		List<int> GetTriggerList();


		INode SetGlobalTrigger(int p_global_trigger_id, int p_trigger_mask);

		int GetGlobalTrigger();

		int GetGlobalTriggerMask();
		#endregion


		#region 吸附物体的逻辑
		void CheckPortal();


		void CheckTrigger_AttachmentPassedBy();

		void CheckTrigger_NodePassedBy();

		/// <summary>
		/// Among the four checks, only this one takes the traveller and returns a bool.
		/// </summary>
		bool CheckTrigger_AttachmentStopped(ITraveller p_traveller);

		void CheckTrigger_NodeStopped();
		#endregion


		#region Edge和Attachment。
		List<IAttachment> GetAttachments();

		IAttachment GetAttachment(AttachmentType p_attachment_type);

		void LogAttachments();



		IEdge GetEdge(int p_target_node_id);


		bool IsReachableByNeighbour();

		bool IsConnectedWithTarget(int p_target_node_id, IAttachmentKeeper p_atatchment_keeper);

		/// <summary>
		/// This overload takes the destination node object, whereas INodeManager.AddSimplexEdge
		/// takes source and destination ids.
		/// </summary>
		IEdge AddSimplexEdge(int p_edge_id, INode p_dst_node, bool p_create_line_view);

		void DeleteSimplexEdge(INode p_dst_node);
		#endregion


		#region Click。
		void OnTravellerPassedBy();

		bool OnTravellerStopped(ITraveller p_traveller);

		void OnTravellerLeaved();

		bool OnAttachmentStopped(IAttachment p_attachment);

		void OnClicked();
		#endregion


		string GetDescription();
	}
}
