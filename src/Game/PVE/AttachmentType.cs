/*
 * Attachment kinds: Default is 0, and the Wonderland kinds count up from 1, so BoxMonster is 11.
 * BranchTask is 20 and Wonderland_Exit is 99.
 */
namespace Game.PVE
{
	public enum AttachmentType : int
	{
		Default_Attachment = 0,
		Wonderland_VisibleMonster = 1,
		Wonderland_NeedleTrap,
		Wonderland_DropTrap,
		Wonderland_TreasureBox,
		Wonderland_FinalTreasure,
		Wonderland_Portal,
		Wonderland_Key,
		Wonderland_Switch,
		Wonderland_Shift,
		Wonderland_Jump,
		Wonderland_BoxMonster,

		BranchTask = 20,

		Wonderland_Exit = 99
	}
}
