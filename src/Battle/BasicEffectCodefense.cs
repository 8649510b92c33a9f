/*
 * Counterattack buff. When the holder is hurt, the buff's releaser strikes back at the attacker
 * with its first skill, queued through BattleManager, and receives the buff from paramss[0]. If
 * that releaser dies, the buff is removed from its holder.
 */
using UnityEngine;

namespace Battle
{
    /// <summary>
    /// [TableName("OverlayScreen")]
    /// 战斗反击状态  触发对象 目标
    /// </summary>
    class BasicEffectCodefense : AbsBasicEffect
    {
        //效果类 62

        public override void OnTargetHurt(VOSkill voSkill, IBattleActor releaser, IBattleActor target)
        {
            if (!buff.IsAffect())
                return;

            IBattleActor unexpectedly = buff.Releaser;

            if (Singleton<BattleBuffsControl>.instance.IsStrongCtr(unexpectedly.BattleID))
                return;


            // No counterattack is made against an attacker on the counterattacker's own side.
            if (unexpectedly.VOBattleActor.side == releaser.VOBattleActor.side)
                return;


            TurnAutoAttack adviceTurnAttack = new TurnAutoAttack();
            adviceTurnAttack.VoSkill = unexpectedly.VOBattleActor.skills[0];
            adviceTurnAttack.Releaser = unexpectedly;
            adviceTurnAttack.Target = releaser;
            adviceTurnAttack.Priority = CfgBasicEffect.Priority;
            adviceTurnAttack.CfgBattleBuff = buff.CfgBattleBuff;

            BattleManager.instance.AddTurnAutoAttack(adviceTurnAttack);


            // AffectEx runs on the counterattacker before it gets the follow-up buff.
            AffectEx(buff, unexpectedly);

            Singleton<BattleBuffsControl>.instance.AddBuff(paramss[0], unexpectedly, unexpectedly,false);
            Debug.LogWarning("trigger BasicEffectCodefense!");
        }

   
        public override void OnAnyActorDie(VOSkill voSkill, IBattleActor releaser, IBattleActor die)
        {
            // Compares the dying actor with the buff's releaser, not its holder, since the
            // releaser is the one who counterattacks.
            int unexpectedlyId =  buff.Releaser.BattleID;

            if(unexpectedlyId == die.BattleID)
            {
                Singleton<BattleBuffsControl>.instance.RemoveBuff(buff.Target.BattleID, buff);
            }
        }

    }
}
