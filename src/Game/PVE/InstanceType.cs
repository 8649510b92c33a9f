/*
 * Instance kinds: DEFAULT is -1, then TreasureBox 0 and BranchTaskUse 1.
 */
namespace Game.PVE
{
	public enum InstanceType : int
	{
		DEFAULT = -1,
		TreasureBox,
		BranchTaskUse
	}
}
