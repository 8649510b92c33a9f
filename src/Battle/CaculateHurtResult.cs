/*
 * Carries one hit's outcome: whether it crit and the HP lost.
 */
namespace Battle
{
	//计算伤害结构体
	internal class CaculateHurtResult
	{
		public bool isCrit;

		public Fix64 lostHp = Fix64.Zero;
	}
}
