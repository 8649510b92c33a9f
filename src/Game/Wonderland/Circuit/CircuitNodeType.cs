/*
 * Circuit node kinds: Operator 0, Switch 1, Not_Defined 99.
 */
namespace Game.Wonderland.Circuit
{
	public enum CircuitNodeType : int
	{
		Operator = 0,
		Switch = 1,
		Not_Defined = 99
	}
}
