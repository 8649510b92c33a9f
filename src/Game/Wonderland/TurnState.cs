namespace Game.Wonderland
{
	/// <summary>
	/// Steps of one Wonderland turn; value 1 is unused, so the steps start at 2 after
	/// WaitingForInput.
	/// </summary>
	public enum TurnState : int
	{
		WaitingForInput = 0,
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
