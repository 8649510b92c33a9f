/*
 * A graph node with a settable captured flag.
 */
using Game.Graph;

namespace Game.Trial
{
	public interface ITrialNode : INode
	{
		bool IsCaptured { get; set; }
	}
}
