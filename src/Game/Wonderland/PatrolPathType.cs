/*
 * Patrol path modes, with the same names and values as PatrolPathBreakType.
 */
namespace Game.Wonderland
{
	public enum PatrolPathType : int
	{
		PingPong = 0,
		Loop = 1,
		Not_Defined = 99
	}
}
