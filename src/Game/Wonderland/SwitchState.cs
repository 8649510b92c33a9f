/*
 * Switch states: Off 0, On 1, NotDefined 2.
 */
namespace Game.Wonderland
{
	public enum SwitchState : int
	{
		Off = 0,
		On,
		NotDefined
	}
}
