/*
 * A traveller placed in a chapter, addressed by a chapter id and an inner dot id; its extra moves
 * and flashes take that same pair.
 */
using Game.Graph;
using UnityEngine;

namespace Game.PVE
{
	public interface IChapterCharacter : ITraveller
	{
		void Init(GameObject p_parent_go, int p_dot_chapter_id, int p_dot_inner_id);

		PVEManager PVEManager { get; }

		int DotChapterId { get; }

		int DotInnerId { get; }

		void MoveTo(int p_dst_dot_chapter_id, int p_dst_dot_inner_id);

		void FlashTo(int p_dst_dot_chapter_id, int p_dst_dot_inner_id);
	}
}
