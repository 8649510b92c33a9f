/*
 * Edge direction kinds: SimplexConnection 1, then DuplexConnection 2 by implicit increment.
 */
namespace Game.Graph
{
	public enum EdgeType : int
	{
		SimplexConnection = 1,
		DuplexConnection
	}
}
