/*
 * Wonderland battle kinds: VisibleMonster 0, MineMonster 1, Not_Defined 99.
 */
namespace Game.Wonderland
{
	public enum BattleType : int
	{
		VisibleMonster = 0,
		MineMonster = 1,
		Not_Defined = 99
	}
}
