/*
 * Direct-damage skill that adds temporary self-buffs around the hit. The buffs from paramss[3] and
 * paramss[4] are always added, and the one from paramss[6] is added when the releaser's hp
 * fraction is below paramss[5] over rate_denominator. Damage comes from
 * BasicEffectAttack.ApplySkill in between, and all three config ids are removed from the releaser
 * afterwards.
 */
using UnityEngine;

namespace Battle
{
    class BasicEffectAwake : BasicEffectAttack
    {
        public override void OnBeforApplySkill(VOSkill voSkill, IBattleActor releaser, IBattleActor target, int targetCount)
        {
            Singleton<BattleBuffsControl>.instance.AddBuff(paramss[3], releaser, releaser,false);
            Singleton<BattleBuffsControl>.instance.AddBuff(paramss[4], releaser, releaser,false);

            VOBattleActor voa = releaser.VOBattleActor;
            Fix64 hppercent = voa.hp / voa.hpMax;
            Fix64 percent = new Fix64(paramss[5]) / BattleFormula.rate_denominator;
            // Example: 200 of 1000 hp is 0.2, under a 0.3 threshold, so the extra buff is added;
            // at exactly the threshold it is not.
            if (hppercent< percent)
            {
                Singleton<BattleBuffsControl>.instance.AddBuff(paramss[6], releaser, releaser,false);
            }


        }

        public override void OnAfterApplySkill(VOSkill voSkill, IBattleActor releaser, IBattleActor target, int targetCount, CaculateHurtResult result)
        {
            Singleton<BattleBuffsControl>.instance.RemoveBuffByCfgId(releaser.BattleID ,paramss[3]);
            Singleton<BattleBuffsControl>.instance.RemoveBuffByCfgId(releaser.BattleID, paramss[4]);
            Singleton<BattleBuffsControl>.instance.RemoveBuffByCfgId(releaser.BattleID, paramss[6]);

        }
    }
}
