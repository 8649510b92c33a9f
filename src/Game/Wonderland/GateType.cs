/*
 * Gate elements from Gold at 1 through Soil at 5; KeyType uses the same numbers.
 */
namespace Game.Wonderland
{
	public enum GateType : int
	{
		Gold = 1,
		Wood,
		Water,
		Fire,
		Soil
	}
}
