/*
 * When the actor carrying this effect's buff dies while that buff is active, the buff is removed
 * and the buff given by the first parameter is applied to the same actor.
 */
namespace Battle
{
	internal class BasicEffectAntique : AbsBasicEffect
	{
		public override void OnAnyActorDie(VOSkill voSkill, IBattleActor releaser, IBattleActor target)
		{
			if (this.buff.Target == target && this.buff.IsAffect())
			{
				Singleton<BattleBuffsControl>.instance.RemoveBuff(target.BattleID, this.buff);
				Singleton<BattleBuffsControl>.instance.AddBuff(this.paramss [0], null, target, true);
			}
		}
	}
}
