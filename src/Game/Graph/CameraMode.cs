/*
 * Graph camera modes: tracing 0, dragging 1, look-at-target 2.
 */
namespace Game.Graph
{
	public enum CameraMode : int
	{
		Tracing = 0,
		Dragging = 1,
		LookAtTarget = 2
	}
}
