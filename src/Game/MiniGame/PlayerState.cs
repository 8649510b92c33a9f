/*
 * Mini game player states, from Stand at 0 through Not_Defined at 4.
 */
namespace Game.MiniGame
{
	public enum PlayerState : int
	{
		Stand,
		WalkLeft,
		WalkRight,
		Dizzy,
		Not_Defined
	}
}
