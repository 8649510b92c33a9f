/*
 * Interaction bubble kinds valued 0 to 2 in order, with Callback set apart at 99.
 */
namespace Game.Graph
{
	public enum BubbleType : int
	{
		Trigger,
		DefaultAction,
		Story,
		Callback = 99
	}
}
