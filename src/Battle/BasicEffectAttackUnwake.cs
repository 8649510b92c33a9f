using UnityEngine;

namespace Battle
{
    /// <summary>
    /// [TableName("ImmortalityTurn")]
    /// 战斗不死状态
    /// </summary>
    class BasicEffectAttackUnwake:AbsBasicEffect
    {
    }
}
