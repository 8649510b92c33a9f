/*
 * Circuit operators: And 0, Or 1, Not_Defined 99.
 */
namespace Game.Wonderland.Circuit
{
	public enum CircuitOperatorType : int
	{
		And = 0,
		Or = 1,
		Not_Defined = 99
	}
}
