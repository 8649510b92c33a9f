/*
 * A node that also knows its chapter id, its inner id and its chapter lock.
 */
using Game.Graph;

namespace Game.PVE
{
	public interface IKeyDotObject : INode
	{
		PVEManager PVEManager { get; }


		int ChapterId { get; }

		int InnerId { get; }


		bool IsChapterLocked();
	}
}
