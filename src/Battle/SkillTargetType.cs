/*
 * Target scope of a skill, with explicit values 1 to 7.
 */
namespace Battle
{
	internal enum SkillTargetType : int
	{
		Single = 1,
		Some = 2,
		All = 3,
		SingleDeath = 4,
		SingleRandom = 5,
		ImSelf = 6,
		ImFriendHp100 = 7
	}
}
