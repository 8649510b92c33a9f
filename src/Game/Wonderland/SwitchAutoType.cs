/*
 * Switch linking modes: Sync 0, MutualExclusion 1.
 */
namespace Game.Wonderland
{
	public enum SwitchAutoType : int
	{
		Sync = 0,
		MutualExclusion = 1
	}
}
