/*
 * Patrol break modes: PingPong 0, Loop 1, Not_Defined 99.
 */
namespace Game.Wonderland
{
	public enum PatrolPathBreakType : int
	{
		PingPong = 0,
		Loop = 1,
		Not_Defined = 99
	}
}
