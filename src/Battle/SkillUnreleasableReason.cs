/*
 * Reasons a skill can't be released; Ok is 1, and the values skip 3 to 5.
 */
namespace Battle
{
	public enum SkillUnreleasableReason : int
	{
		Ok = 1,
		NoTarget = 2,
		NotActive = 6,
		NotEnoughtHp = 7,
		Sealed = 8,
		NotEnoughLingh = 9,
		StillInCD = 10
	}
}
