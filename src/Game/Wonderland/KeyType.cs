/*
 * Key elements from Gold at 1 through Soil at 5, numbered like GateType.
 */
namespace Game.Wonderland
{
	public enum KeyType : int
	{
		Gold = 1,
		Wood,
		Water,
		Fire,
		Soil
	}
}
