/*
 * Registry of attachments. It looks them up by id or by node, creates them from raw values or from
 * config records, deletes them by id or by instance, and builds and tears down their views. It
 * also forwards traveller pass and stop events, and OnTravellerStopped returns a bool.
 */
using System.Collections.Generic;

namespace Game.Graph
{
	public interface IAttachmentManager
	{
		List<IAttachment> AttachmentList { get; }


		void Unload();

		List<IAttachment> GetAttachmentsByNode(INode p_node);

		IAttachment GetAttachment(int p_attachment_id);

		IAttachment AddAttachment(int p_attachment_type, int p_object_id, int p_template_id, int p_node_id, float p_coord_x, float p_coord_y, float p_rot);

		/// <summary>
		/// The config-based overloads take either a config id or a config record, and each of them
		/// takes p_save_archive. The last two also take a rotation and a node id, one for a
		/// SceneInstanceCfg record and one for a BranchSceneInstance record.
		/// </summary>
		IAttachment AddAttachment(int p_scene_instance_excel_config_id, bool p_save_archive);

		IAttachment AddAttachment(TDStruct.SceneInstanceCfg p_excel_config, bool p_save_archive);
		IAttachment AddAttachment(TDStruct.SceneInstanceCfg p_excel_config, bool p_save_archive, int p_rot, int p_node_id);
		IAttachment AddAttachment(TDStruct.BranchSceneInstance p_excel_config, bool p_save_archive, int p_rot, int p_node_id);

		void DeleteAttachment(int p_attachment_id);

		void DeleteAttachment(IAttachment p_attachment);

		void OnTravellerPassedBy(INode p_key_dot);

		bool OnTravellerStopped(ITraveller p_traveller, INode p_key_dot);

		void HideInteractionBubble();

		void CreateView();

		void DestroyView();
	}
}
