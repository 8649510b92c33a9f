/*
 * Camera identifiers: Battle is 0 and Scene is 1.
 */
namespace Cameras
{
	internal enum CameraIDS : int
	{
		Battle,
		Scene
	}
}
