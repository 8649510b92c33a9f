/*
 * UI screens a default bubble can open, numbered 0 to 4 in order.
 */
namespace Game.Graph
{
	public enum DefaultBubbleAction : int
	{
		OPEN_UI__TASK,
		OPEN_UI__TRIAL,
		OPEN_UI__MESSAGEBOX,
		OPEN_UI__WONDER_ENTRY,
		OPEN_UI__WORLDMAP
	}
}
