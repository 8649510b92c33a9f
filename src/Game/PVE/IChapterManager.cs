/*
 * A section manager that adds chapter lock state and fog control.
 */
using Game.Graph;

namespace Game.PVE
{
	public interface IChapterManager : ISectionManager
	{
		IChapterFogManager FogManager { get; }

		bool IsChapterLocked();

		void LockChapter();

		void UnLockChapter();


		void SetFog(int p_inner_fog_id, bool p_is_active);
	}
}
