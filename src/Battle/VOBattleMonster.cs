namespace Battle{
	/// <summary>
	/// 战斗时期的怪物对象属性对象，
	/// 用于关联表格数据
	/// </summary>
	class VOBattleMonster : VOBattleActor{
		/// <summary>
		/// Stored as a flag value, not a bool.
		/// </summary>
		public short isBoss;
	}
}
