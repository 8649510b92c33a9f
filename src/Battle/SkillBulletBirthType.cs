/*
 * Where a skill bullet spawns, with explicit values 1 to 4.
 */
namespace Battle
{
	internal enum SkillBulletBirthType : int
	{
		Releaser = 1,
		Center = 2,
		LeftRightCenter = 3,
		SomeCenter = 4
	}
}
