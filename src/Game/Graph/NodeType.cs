/*
 * Node kinds: Born 0, Normal 1, Portal 2.
 */
namespace Game.Graph
{
	public enum NodeType : int
	{
		Born = 0,
		Normal,
		Portal
	}
}
