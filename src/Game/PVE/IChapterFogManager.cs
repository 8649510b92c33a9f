/*
 * Keeps the chapter's fog objects and toggles one of them by inner id.
 */
using System.Collections.Generic;

namespace Game.PVE
{
	public interface IChapterFogManager
	{
		List<IChapterFogObject> FogList { get; }

		void SetFog(int p_inner_fog_id, bool p_is_active);
	}
}
