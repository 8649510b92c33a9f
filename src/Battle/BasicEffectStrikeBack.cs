/*
 * When the buff's target is hurt by an enemy, queues a counterattack with the hurt actor's first
 * skill against the attacker, at the config priority. The counter is skipped while the buff is
 * inactive, when the hurt actor is under strong control or at zero HP, or when the attacker shares
 * the buff target's side.
 */
namespace Battle
{
    class BasicEffectStrikeBack : AbsBasicEffect
    {
        public override void OnTargetHurt(VOSkill voSkill, IBattleActor releaser, IBattleActor target)
        {
            if (!buff.IsAffect()) { return; }
            if (BattleBuffsControl.instance.IsStrongCtr(target.BattleID))
            {
                return;
            }

            if (target.VOBattleActor.hp <= Fix64.Zero)
            {
                return;
            }

            // 同阵营 不反击
            if (buff.Target.VOBattleActor.side == releaser.VOBattleActor.side)
            {
                return;
            }
            AffectEx(buff, target);
            TurnAutoAttack turnAuto = new TurnAutoAttack();
            turnAuto.VoSkill = target.VOBattleActor.skills[0];
            turnAuto.Releaser = target;
            turnAuto.Target = releaser;// 被打到的人对攻击者进行反击
            turnAuto.Priority = CfgBasicEffect.Priority;
            turnAuto.CfgBattleBuff = buff.CfgBattleBuff;
            BattleManager.instance.AddTurnAutoAttack(turnAuto);

            UnityEngine.Debug.LogWarning("trigger BasicEffectCodefense!");
        }
    }
}
