/*
 * Which side and life state a skill can hit, numbered 1 to 6.
 */
namespace Battle
{
	internal enum SkillAtkSide : int
	{
		EnemyAlive = 1,
		EnemyDead = 2,
		SelfAlive = 3,
		SelfDead = 4,
		SelfExMe = 5,
		Self = 6
	}
}
