/*
 * When the buff's target dies and a releaser is given, revives the target to paramss[0] percent of
 * the releaser's max HP. It then queues one automatic attack using the target's first skill
 * against a random living actor on the releaser's side. The buff removes itself after any revival.
 * Strong control on the revived target skips the attack, and a relive-resist buff blocks the
 * revival.
 */
namespace Battle
{
    /// <summary>
    /// 角色死亡后立刻复活，复活到指定血量百分比（参数1），随后自动攻击一次。
    /// </summary>
    class BasicEffectReliveAndAttack : AbsBasicEffect
    {
        public override void OnAnyActorDie(VOSkill voSkill, IBattleActor releaser, IBattleActor target)
        {
            if (!buff.IsAffect()) { return; }
            if (target != buff.Target) { return; }
            if (releaser == null)
            {
                return;
            }
            if (BattleBuffsControl.instance.HasAnyBasicEffectBuff(target.BattleID, BasicEffectType.ReliveResist))
            {
                BattleUIControl.instance.ShowFontEffect(SkillUIEffect.CantReborn, target);
                return ;
            }
            Relive(paramss[0], releaser, target);
            if (BattleBuffsControl.instance.IsStrongCtr(buff.Target.BattleID))
            {
                BattleBuffsControl.instance.RemoveBuff(buff.Target.BattleID, buff);
                return;
            }

            TurnAutoAttack turnAuto = new TurnAutoAttack();
            turnAuto.VoSkill = buff.Target.VOBattleActor.skills[0];
            turnAuto.Releaser = buff.Target;
            // PickTarget returns null when the releaser's side has no living actor, and that value
            // is stored as the target.
            turnAuto.Target = PickTarget(releaser);
            turnAuto.Priority = CfgBasicEffect.Priority;
            turnAuto.CfgBattleBuff = buff.CfgBattleBuff;
            BattleManager.instance.AddTurnAutoAttack(turnAuto);

            BattleBuffsControl.instance.RemoveBuff(buff.Target.BattleID, buff);
        }
    }
}
