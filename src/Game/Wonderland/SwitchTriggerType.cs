/*
 * What fires a switch: OnVisit 0, OnInteraction 1.
 */
namespace Game.Wonderland
{
	public enum SwitchTriggerType : int
	{
		OnVisit = 0,
		OnInteraction
	}
}
