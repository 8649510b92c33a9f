/*
 * A fog piece whose visibility can be switched on or off.
 */
using UnityEngine;

namespace Game.PVE
{
	public interface IChapterFogObject
	{
		void SetVisibility(bool p_visibility);
	}
}
