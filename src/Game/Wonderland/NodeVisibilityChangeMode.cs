/*
 * How a node's visibility changes after it is left, with values 0 to 2.
 */
namespace Game.Wonderland
{
	public enum NodeVisibilityChangeMode : int
	{
		Always_Visible_After_Leave,
		Count_Down_After_Leave,
		Invisible_After_Leave
	}
}
