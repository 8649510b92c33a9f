/*
 * Contract for an object placed on a graph node. Init gives it its ids, its node and a position
 * and rotation, and it links back to its node, its keeper and its graph manager. It holds trigger
 * lists and a global trigger with a mask, shows interaction bubbles, owns a view, and answers
 * traveller and attachment stop events. Its setters return an IAttachment, which lets callers
 * chain them after Init.
 */
using Game.PVE;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Graph
{
	public interface IAttachment : IDisposable
	{
		void Init(int p_object_id, int p_template_id, int p_node_id, float p_coord_x, float p_coord_y, float p_rot);

		/// <summary>
		/// InstanceType values are DEFAULT (-1), TreasureBox (0) and BranchTaskUse (1).
		/// </summary>
		IAttachment SetInstanceType(InstanceType p_instance_type);

		InstanceType InstanceType { get; }

		AttachmentType AttachmentType { get; }

		AttachmentView AttachmentView { get; set; }

		IGraphManager GraphManager { get; }

		IAttachmentKeeper AttachmentKeeper { get; }

		INode OwnerNode { get; }

		int NodeId { get; set; }

		int AttachmentId { get; }

		int AttachmentTemplateId { get; }

		/// <summary>
		/// This is a plain int, so storing a WonderlandAttachmentOnStoppedPriority value here needs
		/// a cast.
		/// </summary>
		int OnStoppedPriority { get; set; }

		bool WillInterruptOnStopped { get; }

		AttachmentState AttachmentState { get; set; }

		bool SelfVisibility { get; set; }

		Vector3 Position { get; }

		void Unload();

		IAttachment SetGlobalTrigger(int p_global_trigger_id, int p_trigger_mask);

		int GetGlobalTrigger();

		int GetGlobalTriggerMask();

		IAttachment SetGlobalTriggerList(int[] p_global_trigger_array);

		List<int> GetGlobalTriggerList();

		IAttachment SetTriggerList(int[] p_trigger_array);

		List<int> GetTriggerList();

		/// <summary>
		/// HaveTrigger tests one id, and GetCurrentTrigger returns a list, whereas
		/// INode.GetCurrentTrigger returns a single int.
		/// </summary>
		bool HaveTrigger(int p_trigger_id);

		List<int> GetCurrentTrigger();

		void CreateView(GameObject p_parent_go);

		void CreateKeeperView();

		void DestroyView();

		void ResetRotation();

		void UpdateRotation(Vector3 p_target_world_pos);

		void UpdateAppearance();

		void OnRemoved();


		/// <summary>
		/// There are three bubble variants: a story id, a default action with an extra object
		/// parameter, or a clicked trigger id. Only the first two take a click-to-clear flag.
		/// </summary>
		void ShowInteractionBubble_Story(string p_bubble_prefab_path, int p_story_id, bool p_is_click_to_clear);

		void ShowInteractionBubble(string p_bubble_prefab_path, DefaultBubbleAction p_default_action, object p_bubble_param_extend, bool p_is_click_to_clear);

		void ShowInteractionBubble(string p_bubble_prefab_path, int p_clicked_triger);

		void HideInteractionBubble();

		void HideTaskGuideBubble();


		void StoryMoveTo(int p_target_node_id, float p_speed_per_sec, string p_move_anim_name);


		void OnTravellerPassedBy(INode p_key_dot);

		/// <summary>
		/// Both stop callbacks return a bool, while OnTravellerPassedBy returns nothing.
		/// </summary>
		bool OnTravellerStopped(ITraveller p_traveller, INode p_key_dot);

		bool OnAttachmentStopped(IAttachment p_src_attachment, INode p_node);


		string GetDescription();


		/// <summary>
		/// FlashTo takes local x and y floats here, whereas ITraveller.FlashTo takes a node id.
		/// </summary>
		void FlashTo(float p_local_x, float p_local_y);
		void OnClicked();
	}
}
