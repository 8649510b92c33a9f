/*
 * Direct-damage skill that puts the buff from paramss[3] on the target just before the hit and
 * removes that config id from the target right after, so the buff only covers this skill's damage.
 */
using NetProtocal;

namespace Battle
{
    /// <summary>
    /// [TableName("BurstAttack")]
    /// 战斗伤害  概率直接加成
    /// </summary>
    class BasicEffectBrightSword:BasicEffectAttack
    {
        public override void OnBeforApplySkill(VOSkill voSkill, IBattleActor releaser, IBattleActor target, int targetCount)
        {
            Singleton<BattleBuffsControl>.instance.AddBuff(paramss[3], releaser, target,false);
        }

        public override void OnAfterApplySkill(VOSkill voSkill, IBattleActor releaser, IBattleActor target, int targetCount, CaculateHurtResult result)
        {
            Singleton<BattleBuffsControl>.instance.RemoveBuffByCfgId(target.BattleID, paramss[3]);
        }
    }
}
