/*
 * A connection from a source node to a target node. It has an id, an optional gate and lock,
 * highlight and visibility flags, and a view. InitGate and InitLock return an IEdge, so setup can
 * be chained.
 */
using Game.Wonderland;
using UnityEngine;

namespace Game.Graph
{
	public interface IEdge
	{
		IEdge InitGate(bool p_is_intial_open, int p_gate_type_config, bool t_create_view);

		IEdge InitLock(EdgeLockType p_lock_type, int p_lock_param);

		void OnDrawGizmos();

		int EdgeId { get; }

		INode SourceNode { get; }

		INode TargetNode { get; }

		bool IsHighLight { get; set; }

		bool IsGateOpen { get; set; }

		bool HaveGate { get; set; }

		GateType GateType { get; }

		bool IsVisible { get; }

		void Unload();

		void CreateView(GameObject p_parent_go);

		void DestroyView();

		void UpdateEdgeAppearance();

		void SetTargetNearByPlayerTraveller(bool p_is_high_light);

		void OnRemoved();


		/// <summary>
		/// IsGateLocked needs an attachment keeper to decide, while IsTriggerLocked takes no
		/// argument.
		/// </summary>
		bool IsGateLocked(IAttachmentKeeper p_attachment_keeper);

		bool IsTriggerLocked();
	}
}
