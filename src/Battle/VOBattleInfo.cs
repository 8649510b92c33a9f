
namespace Battle{
	/// <summary>
	/// 战斗信息
	/// </summary>
	class VOBattleInfo{
		/// <summary>
		/// 战斗的环境ID
		/// </summary>
		public int IDScene;


		/// <summary>
		/// 进攻的玩家
		/// </summary>
		public VOBattleActor[] Attackers;


		/// <summary>
		/// 防守的玩家
		/// </summary>
		public VOBattleActor[] Defenders;

	}
}
