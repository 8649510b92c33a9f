/*
 * Stop-handling ranks from NeddleTrap at 1 to BoxMonster at 10, with Not_Defined at 99.
 */
namespace Game.Wonderland
{
	public enum WonderlandAttachmentOnStoppedPriority : int
	{
		NeddleTrap = 1,
		DropTrap,
		MineMonster,
		TreasureBox,
		FinalTreasure,
		Portal,
		Key,
		Switch,
		Movement,
		BoxMonster,
		Not_Defined = 99
	}
}
