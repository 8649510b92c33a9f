/*
 * Where a caster moves for a skill, with values 1 to 6.
 */
namespace Battle
{
	internal enum SkillMoveLocationType : int
	{
		Front = 1,
		Center = 2,
		Origin = 3,
		Target = 4,
		Some = 5,
		LeftRightCenter = 6
	}
}
