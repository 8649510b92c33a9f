/*
 * Animation play modes with explicit values 0 to 2.
 */
namespace Game.Animations
{
	public enum AnimationType : int
	{
		PlayOnce = 0,
		PlayWhenActive = 1,
		Default = 2
	}
}
