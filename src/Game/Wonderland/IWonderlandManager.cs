/*
 * PVE manager for Wonderland. It tracks the turn state and turn counts, exposes the mine manager,
 * battle info and traveller, and can show or hide the Wonderland.
 */
using Game.Graph;
using Game.PVE;

namespace Game.Wonderland
{
	public interface IWonderlandManager : IPVEManager
	{
		TurnState TurnState
		{
			get;
			set;
		}

		int MonsterEventExecutedTurnCount
		{
			get;
			set;
		}

		int TurnCount
		{
			get;
			set;
		}

		MineManager MineManager
		{
			get;
		}
		
		WonderlandBattleInfo BattleInfo
		{
			get;
		}

		WonderlandTraveller WonderlandTraveller
		{
			get;
		}

		void ShowWonderland();

		void HideWonderland();
		
	}
}
