/*
 * Reports a skill effect type as resisted when that type appears anywhere in paramss. This holds
 * only while the passed-in buff, not the field, is in effect.
 */
namespace Battle
{
    /// <summary>
    /// 抵抗指定类型技能的强制免疫技能
    /// </summary>
    class BasicEffectResistSkill : AbsBasicEffect
    {
        public override bool IsResistSkillEffect(IBattleBuff buff, int basicEffecType)
        {
            if (!buff.IsAffect()) { return false; }

            for (int i = 0; i < paramss.Length; i++)
            {
                int resistType = paramss[i];
                if (resistType == basicEffecType)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
