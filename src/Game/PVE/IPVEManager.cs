/*
 * Graph manager for PVE. It adds show, hide, exit and portal entry, per-chapter views and layers,
 * key-dot lookup by chapter and inner id, ChangeRotation over two int groups, and scripted story
 * moves.
 */
using Game.Graph;
using System.Collections.Generic;
using UnityEngine;

namespace Game.PVE
{
	public interface IPVEManager : IGraphManager
	{
		PVEMonoMain PVEMonoMain { get; set; }


		void PortalToPVE(int p_node_id);
		void ShowPVE();
		void ShowPVE(int p_chapter_id);
		void HidePVE();
		void ExitPVE();

		void CreateView(int p_chapter_id);
		void DestroyView(int p_chapter_id);

		GameObject GetLayerGo(int p_chapter_id, LayerEnum p_layer_enum);


		IKeyDotObject GetKeyDotObject(int p_chapter_id, int p_inner_id);

		void ChangeRotation(List<int> p_group_1, List<int> p_group_2);

		void StoryMoveTo(int p_char_id, int p_target_node_id, float p_speed_per_sec, string p_move_anim_name);
	}
}
