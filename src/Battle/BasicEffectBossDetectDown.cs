
/*
 * A boss trigger checked at each turn start and again when an actor on the target's side dies.
 * When IsOneSideAllDeadEx holds for the target's side and id, it zeroes the cooldown of skill
 * paramss[0]. It removes buffs with config ids paramss[1] and paramss[2], then itself, and queues
 * a TurnAutoAttack in which the target casts that skill on itself.
 */
namespace Battle
{
    class BasicEffectBossDetectDown : AbsBasicEffect
    {
        public BasicEffectBossDetectDown()
        {
        }

        public override void OnTurnStart(IBattleBuff buff)
        {
            IBattleActor target = buff.Target;
            if (Singleton<BattleActorControl>.instance.IsOneSideAllDeadEx(target.VOBattleActor.side, target.BattleID))
            {
                //触发
                int skillId = paramss[0];
                //重置CD
                VOSkill vos = Singleton<BattleSkillControl>.instance.GetSkil(skillId, buff.Target.BattleID);
                vos.cd = 0;
                //删除特殊效果
                Singleton<BattleBuffsControl>.instance.RemoveBuffByCfgId(buff.Target.BattleID, paramss[1]);
                Singleton<BattleBuffsControl>.instance.RemoveBuffByCfgId(buff.Target.BattleID, paramss[2]);
                Singleton<BattleBuffsControl>.instance.RemoveBuff(buff.Target.BattleID, buff);

                //放技能
                TurnAutoAttack t = new TurnAutoAttack();
                t.VoSkill = vos;
                t.Releaser = target;
                t.Target = target;
                t.Priority = CfgBasicEffect.Priority;
                t.CfgBattleBuff = buff.CfgBattleBuff;
                BattleManager.instance.AddTurnAutoAttack(t);
            }
        }

        public override void OnAnyActorDie(VOSkill voSkill, IBattleActor releaser, IBattleActor target)
        {
            // Uses the base buff field, since this callback gets no buff argument; deaths on the
            // other side are ignored.
            if (target.VOBattleActor.side == buff.Target.VOBattleActor.side)
            {
                this.OnTurnStart(buff);
            }
        }
    }
}
