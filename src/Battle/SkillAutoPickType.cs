/*
 * Automatic target picking rules; None is 0, the others run 1 to 6.
 */
namespace Battle
{
	internal enum SkillAutoPickType : int
	{
		None = 0,
		OrderFirst = 1,
		AtkMost = 2,
		HPLess = 3,
		Random = 4,
		RandomClient = 5,
		HPPercent = 6
	}
}
