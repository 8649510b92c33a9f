/*
 * Node display state, from Normal at 0 to UnKnown at 3.
 */
namespace Game.Graph
{
	public enum NodeState : int
	{
		Normal,
		Focused,
		Locked,
		UnKnown
	}
}
