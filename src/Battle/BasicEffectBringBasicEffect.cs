/*
 * Adds further buffs from paramss through two hooks, which read the array differently.
 */
using UnityEngine;


namespace Battle
{
    /// <summary>
    /// 常属性增益
    /// </summary>
    class BasicEffectBringBasicEffect : AbsBasicEffect
    {
        /// <summary>
        /// Triggers only when the buff holder is the releaser and attacks the other side; every
        /// entry of paramss, index zero included, is added as a buff on the target.
        /// </summary>
        public override void OnAnyAfterSkill(VOSkill voSkill, CaculateHurtResult hurtResult, IBattleActor releaser, IBattleActor target)
        {
            if (releaser.VOBattleActor.side == target.VOBattleActor.side)
                return;

            if (releaser.BattleID != buff.Target.BattleID)
                return;

            if(buff.IsAffect())
            {
                for (int i = 0; i < paramss.Length; i++)
                {
                    Singleton<BattleBuffsControl>.instance.AddBuff(paramss[i], releaser, target, false);
                }
            }
        }

        /// <summary>
        /// Here paramss[0] is the chance passed to IsPassRandom, and only the remaining entries are
        /// buff ids, all added together on success.
        /// </summary>
        public override void OnAfterApplySkill(VOSkill voSkill, IBattleActor releaser, IBattleActor target, int targetCount, CaculateHurtResult result)
        {
            if (Singleton<BattleRandom>.instance.IsPassRandom(paramss[0]))
            {
                for (int i = 1; i < paramss.Length; i++)
                {
                    Singleton<BattleBuffsControl>.instance.AddBuff(paramss[i], releaser, target, false);
                }
            }
        }
    }
}
