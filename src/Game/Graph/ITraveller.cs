/*
 * A traveller attached to a node. It moves, portals or flashes to node ids, carries an attachment
 * keeper and a navigator, and reports pass-by and stop events. OnTravellerStopped returns a bool.
 */
using UnityEngine;

namespace Game.Graph
{
	public interface ITraveller
	{
		IAttachmentKeeper AttachmentKeeper { get; }

		TravellerState TravellerState { get; set; }

		INode AttachedNode { get; }

		void LinkNode(int p_node_id, bool p_trigger_event);

		void Dispose();

		IGraphManager GraphManager { get; }

		ITravellerNavigator TravellerNavigator { get; }


		GameObject TravellerRootGo { get; }

		int NodeId { get; set; }

		Vector2 NodeOffset_XZ { get; }

		Vector3 Position { get; }

		Vector3 LookAtPosition { get; set; }


		void MoveTo(int p_node_id, bool p_will_check_trigger);

		void PortalTo(int p_dst_node_id);

		void FlashTo(int p_node_id);

		void Stop();


		void OnPassedBy(INode p_node);

		bool OnTravellerStopped(INode p_node);


		void PlayAnimation(string p_anim_name, UnityEngine.WrapMode t_wrap_mode);

		void SetVisibility(bool p_visibility);


		void OnClicked();

		void UpdateRotation(Vector3 p_target_world_pos);

		/// <summary>
		/// Of the two UpdateRotation overloads, the one taking a world position returns nothing and
		/// the one taking a node returns a Vector3.
		/// </summary>
		Vector3 UpdateRotation(INode p_target_node);


		INode GetReviveNode();

		string GetDescription();
	}
}
