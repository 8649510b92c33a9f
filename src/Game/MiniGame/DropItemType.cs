/*
 * Mini game drop results, numbered 0 to 3.
 */
namespace Game.MiniGame
{
	public enum DropItemType : int
	{
		DropGold_Gold,
		DropGold_Stone,
		DropStone_Stone,
		Drop_Empty
	}
}
