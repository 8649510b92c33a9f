/*
 * Traveller movement states, from Idle at 0 through Dropping at 6.
 */
namespace Game.Graph
{
	public enum TravellerState : int
	{
		Idle,
		Walking,
		Running,
		Portaling,
		Shifting,
		Jumping,
		Dropping
	}
}
