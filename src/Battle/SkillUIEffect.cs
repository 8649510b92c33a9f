/*
 * UI effect kinds shown on a skill result, valued 0 through 4.
 */
namespace Battle
{
	public enum SkillUIEffect : int
	{
		Miss = 0,
		Shell = 1,
		Resist = 2,
		CantReborn = 3,
		Invincible = 4
	}
}
