/*
 * Central contract for a node-graph scene. It holds the section managers, the player traveller,
 * the node state manager and the camera controller, and acts as the factory for nodes, edges,
 * attachments, travellers, navigators and their views. It also supplies asset paths and camera
 * offsets. The lifecycle members cover init, view creation and observer registration. The chapter
 * members load, enter, exit and unload the graph and route node, edge, attachment and bubble
 * requests by id. LoadGraph takes an Action parameter named as a finish callback, and
 * OnGraphLoaded is declared as a separate entry.
 */
using Game.Wonderland;
using System;
using System.Collections.Generic;
using UnityEngine;
using TDStruct;

namespace Game.Graph
{
	public interface IGraphManager : IDisposable
	{
		#region 属性
		INodeStateManager NodeStateManager { get; set; }

		CameraController CameraController { get; set; }

		ISectionManager DefaultSectionManager { get; }

		List<ISectionManager> SectionManagerList { get; }

		ITraveller PlayerTraveller { get; set; }

		GameObject SectionRootGo { get; }


		bool GetStoryControlPveCamera { get; set; }

		bool GetGuideControlPveCamera { get; set; }

		#endregion


		#region 创建。
		/// <summary>
		/// CreateNode is given an ISectionManager, so each node is created against a section, while
		/// CreateNodeView needs an existing INode.
		/// </summary>
		INode CreateNode(ISectionManager p_section_manager);

		NodeView CreateNodeView(INode p_node);

		IEdge CreateEdge();

		IAttachment CreateAttachment(int p_attachment_type);

		INodeStateManager CreateNodeStateManager();

		ITraveller CreateTraveller(IGraphManager p_graph_manager);

		TravellerView CreateTravellerView(ITraveller p_traveller);

		ITravellerNavigator CreateTravellerNavigator(ITraveller p_traveller);

		/// <summary>
		/// A section manager is created from a graph manager and a chapter id, and
		/// GetSectionManager looks one up by section id.
		/// </summary>
		ISectionManager CreateSectionManager(IGraphManager p_graph_manager, int p_chapter_id);
		#endregion


		#region 资源。
		string GetGraphRootGoPath();

		string GetMonoGoPath();


		string GetCameraPath();

		/// <summary>
		/// The background model path varies by section id, while the node and edge model paths
		/// below take no argument.
		/// </summary>
		string GetBackgroundModelPath(int p_section_id);


		string GetNodeNormalModelPath();
		string GetNodeFocusedModelPath();
		string GetNodeLockedModelPath();


		string GetEdgeHighLightModelPath();
		string GetEdgeModelPath();


		Vector3 GetCameraOffset();
		Vector3 GetCameraRotation();
		#endregion


		#region 生命周期。
		void Init();

		ISectionManager GetSectionManager(int p_section_id);

		void InitView();

		void RegisterObservers();

		void UnRegisterObservers();

		void OnDrawGizmos();
		#endregion


		#region Chapter。

		int LatestNodeId { get; set; }

		void EnterGraph();

		void ExitGraph();

		void LoadGraph(Action p_on_load_graph_finish);

		void OnGraphLoaded();

		void UnloadGraph();



		void RevivePlayer();

		void UpdateTravellerScreenPos();


		IAttachment GetAttachment(int p_attachment_id);

		void DeleteAttachment(int p_attachment_id);

		void DeleteAttachment(IAttachment p_attachment);


		void ShowInteractionBubble_Story(int p_attachment_id, string p_bubble_prefab_path, int p_story_id, bool p_is_click_to_clear);

		void ShowInteractionBubble(int p_attachment_id, string p_bubble_prefab_path, DefaultBubbleAction p_default_action, object p_bubble_param_extend, bool p_is_click_to_clear);

		void ShowInteractionBubble(int p_attachment_id, string p_bubble_prefab_path, int p_clicked_triger);

		void HideInteractionBubble(int p_attachment_id);


		/// <summary>
		/// LayerEnum values are spaced out, running from Fx_UnderGround at -5 to Fog at 50.
		/// </summary>
		GameObject GetLayerGo(LayerEnum p_layer_enum);


		INode GetNode(int p_node_id);

		void DeleteNode(int p_node_id);

		void UpdateNodeState();

		bool IsNodeReachableByNeighbour(int p_node_id);

		/// <summary>
		/// Removes a one-way edge given its source and destination node ids, with the same
		/// signature as INodeManager.DeleteSimplexEdge.
		/// </summary>
		void DeleteSimplexEdge(int p_src_node_id, int p_dst_node_id);

		void ResetCameraFocus();


		/// <summary>
		/// The three template getters take a template id, whereas GetAttachmentNamePath takes an
		/// attachment id.
		/// </summary>
		string GetAttachmentTemplateName(int t_attachment_template_id);

		string GetAttachmentTemplateModelPath(int t_attachment_template_id);

		string GetAttachmentTemplateFxPath(int t_attachment_template_id);

		string GetAttachmentNamePath(int t_attachment_id);


		bool WillInterruptOnStopped();

		bool IsPVE();

		bool IsWonderland();

		bool IsTrial();


		/// <summary>
		/// Two separate conversions are declared, one for positions and one for directions, both
		/// returning a Vector3.
		/// </summary>
		Vector3 LocalToGlobalPoint(Vector3 p_local_position);

		Vector3 LocalToGlobalDirection(Vector3 p_local_dir);

		string GetDescription();

		void PlayAudio(int id);
		#endregion
	}
}
