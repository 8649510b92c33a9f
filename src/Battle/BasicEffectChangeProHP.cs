/*
 * Changes the target's hp by a percentage of a maximum hp, adjusted by the target's healing
 * attributes.
 */
using UnityEngine;
using NetProtocal;

namespace Battle
{
    /// <summary>
    /// [TableName("PercentBlood")]
    /// 战斗行动条身份类 召唤师
    /// </summary>
    class BasicEffectChangeProHP:AbsBasicEffect
    {
        //效果类型 9
        
        public override CaculateHurtResult ApplySkill(VOSkill voSkill, IBattleActor releaser, IBattleActor target, int targetCount, int duration)
        {
            Fix64 addHp = Fix64.Zero;

            // A paramss[0] of 1 bases the amount on the releaser's hpMax, and any other value on
            // the target's; paramss[1] is the share of rate_denominator and may be negative.
            if (paramss[0] == 1)
                addHp = releaser.VOBattleActor.hpMax * (Fix64.c(paramss[1]) / BattleFormula.rate_denominator);
            else
                addHp = target.VOBattleActor.hpMax * (Fix64.c(paramss[1]) / BattleFormula.rate_denominator);


            // Only negative amounts are blocked by invincibility.
            if (addHp < Fix64.Zero)
            {
                if (Singleton<BattleBuffsControl>.instance.IsUnbeDamage(target.BattleID))
                {
                    return new CaculateHurtResult();
                }
            }


            Fix64 dec_beheal_rate = BattleFormula.CaculateChangeAttRated(target, e_attr_type.dec_beheal_rate);
            Fix64 add_beheal_rate = BattleFormula.CaculateChangeAttRated(target, e_attr_type.add_beheal_rate); 

            // The healing modifiers scale both signs; for example, 200 with dec 0.2 and add 0.1
            // becomes 180.
            Fix64 addhhb =  addHp * (Fix64.One - dec_beheal_rate + add_beheal_rate);

            target.VOBattleActor.hp += Fix64.c_i(addhhb);

            // lostHp is the negated unrounded change, so healing reports a negative loss.
            return new CaculateHurtResult() { lostHp = -addhhb };

        }
    }
}
