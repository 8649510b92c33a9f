/*
 * Visible monster kinds valued 1 to 3, with Not_Defined at 99.
 */
namespace Game.Wonderland
{
	public enum VisibleMonsterType : int
	{
		Spiling = 1,
		Patrol = 2,
		Trace = 3,
		Not_Defined = 99
	}
}
