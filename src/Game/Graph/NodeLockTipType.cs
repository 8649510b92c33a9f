/*
 * Lock tip kinds on a node: None 0, Trigger_Tip 1, General_Tip 2.
 */
namespace Game.Graph
{
	public enum NodeLockTipType : int
	{
		None,
		Trigger_Tip,
		General_Tip
	}
}
