/*
 * Mini game modes: DropGold 1, DropStone 2.
 */
namespace Game.MiniGame
{
	public enum GameMode : int
	{
		DropGold = 1,
		DropStone
	}
}
