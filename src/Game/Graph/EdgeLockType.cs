/*
 * Edge lock kinds: None is 0 and Complete_Trigger is 1.
 */
namespace Game.Graph
{
	public enum EdgeLockType : int
	{
		None,
		Complete_Trigger
	}
}
