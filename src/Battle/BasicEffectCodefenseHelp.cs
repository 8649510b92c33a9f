/*
 * One-shot buff: after the holder's next skill, if the buff is affecting, the holder receives the
 * buff from paramss[0] and this buff is removed from it.
 */
using UnityEngine;

namespace Battle
{
    /// <summary>
    /// [TableName("VentriloquismBuff")]
    /// 战斗合击buff类  使用目标
    /// </summary>
    class BasicEffectCodefenseHelp : AbsBasicEffect
    {
        //效果类 62

        public override void OnAfterApplySkill(VOSkill voSkill, IBattleActor releaser, IBattleActor target, int targetCount, CaculateHurtResult result)
        {
            if (!buff.IsAffect())
                return;
            Singleton<BattleBuffsControl>.instance.AddBuff(paramss[0], releaser, releaser,false);
            Singleton<BattleBuffsControl>.instance.RemoveBuff(releaser.BattleID, buff);
        }

    }
}
