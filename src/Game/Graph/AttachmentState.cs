/*
 * Whether an attachment is idle (0) or walking (1).
 */
namespace Game.Graph
{
	public enum AttachmentState : int
	{
		Idle = 0,
		Walking = 1
	}
}
