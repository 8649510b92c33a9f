namespace Battle{
	/// <summary>
	/// 战斗时期的玩家对象属性对象，
	/// 用于关联表格数据
	/// </summary>
	class VOBattlePlayer : VOBattleActor{

	}
}
