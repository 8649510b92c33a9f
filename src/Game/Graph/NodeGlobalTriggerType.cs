/*
 * Global trigger moments: PassedBy is 1 and Stopped is 2.
 */
namespace Game.Graph
{
	public enum NodeGlobalTriggerType : int
	{
		PassedBy = 1,
		Stopped
	}
}
