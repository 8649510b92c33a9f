/*
 * Graph layers with spaced values, from -5 for Fx_UnderGround up to 50 for Fog.
 */
namespace Game.Graph
{
	public enum LayerEnum : int
	{
		Fx_UnderGround = -5,
		Terrain = 0,
		Attachment_Art = 5,
		Attachment_Logic = 10,
		Node = 15,
		Edge = 18,
		Traveller = 20,
		Overlay = 25,
		Fog = 50
	}
}
