/*
 * Switch kinds: OnlyOnce 0, Normal 1, CountDown 2.
 */
namespace Game.Wonderland
{
	public enum SwitchType : int
	{
		OnlyOnce = 0,
		Normal,
		CountDown
	}
}
