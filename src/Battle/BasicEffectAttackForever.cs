using UnityEngine;

namespace Battle
{
    /// <summary>
    /// [TableName("RoundGuard")]
    /// 战斗直接伤害 状态 无限持续
    /// </summary>
    class BasicEffectAttackForever:AbsBasicEffect
    {
        /// <summary>
        /// At each turn end the holder is flagged to force an attack, for as long as the buff
        /// lasts.
        /// </summary>
        public override void OnTurnEnd(IBattleBuff buff)
        {
            buff.Target.VOBattleActor.forceAttack = true;
        }
    }
}
