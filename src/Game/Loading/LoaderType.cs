/*
 * Loader kinds; Battle restarts the numbering at 10, so Timeline is 11 and MiniGame is 12.
 */
namespace Game.Loading
{
	public enum LoaderType : int
	{
		MainMenu,
		PVE,
		Wonderland,
		Trial,
		Battle = 10,
		Timeline,
		MiniGame,
		Not_Defined = 99
	}
}
