/*
 * Mini game phases, from Prepare at 0 through Not_Defined at 5.
 */
namespace Game.MiniGame
{
	public enum MiniGameState : int
	{
		Prepare,
		InBattle,
		Paused,
		Win,
		Lose,
		Not_Defined
	}
}
