namespace Game.Wonderland
{
	/// <summary>
	/// Steps of one Wonderland turn, starting after WaitingForInput.
	/// </summary>
	public enum TurnState : int
	{
		WaitingForInput = 0,
		TravellerMoveCommand = 1,
		BoxMonsterStartMove = 2,
		FirstGlobalMove,
		TravellerCheckBattle,
		MonsterCheckEvent,
		TravellerCheckEvent,
		TravellerMoveEvent,
		MineMonsterEvent,
		TurnFinishEvent,
		BoxMonsterMoveTo,
		BoxMonsterCheckEvent
	}
}
