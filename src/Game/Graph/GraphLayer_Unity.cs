/*
 * Maps the name Collider to the Unity layer number 13.
 */
namespace Game.Graph
{
	public enum GraphLayer_Unity : int
	{
		Collider = 13
	}
}
