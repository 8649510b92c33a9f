/*
 * Queues a counterattack. The hurt actor uses its skill number paramss[0] (1-based) on a target
 * picked from the attacker, with the effect's config priority.
 */
namespace Battle
{
    /// <summary>
    /// 鬼火:受到敌方伤害时对选出的目标释放技能
    /// </summary>
    class BasicEffectGhostFire : AbsBasicEffect
    {
        public override void OnTargetHurt(VOSkill voSkill, IBattleActor releaser, IBattleActor target)
        {
            // Bails out if the hurt actor is dead, the buff is inactive, the actor is under strong
            // control, or the attacker shares the holder's side.
            if (target.VOBattleActor.hp <= Fix64.Zero)
            {
                return;
            }
            if (!buff.IsAffect())
            {
                return;
            }
            if (Singleton<BattleBuffsControl>.instance.IsStrongCtr(target.BattleID))
            {
                return;
            }
            if (releaser.VOBattleActor.side == buff.Target.VOBattleActor.side)
            {
                return;
            }
            AffectEx(buff, buff.Target);

            IBattleActor targetOne = PickTarget(releaser);
            // PickTarget may yield null. In that case nothing is queued, but AffectEx has already
            // run.
            if (targetOne == null)
            {
                return;
            }
            TurnAutoAttack taa = new TurnAutoAttack();
            taa.VoSkill = target.VOBattleActor.skills[paramss[0] - 1];
            taa.Releaser = target;
            taa.VoSkill.isReduceLinghuo = false;
            taa.Target = targetOne;
            taa.Priority = CfgBasicEffect.Priority;
            taa.CfgBattleBuff = buff.CfgBattleBuff;
            BattleManager.instance.AddTurnAutoAttack(taa);
        }
    }
}
