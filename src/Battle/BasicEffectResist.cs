/*
 * Blocks incoming buffs whose effect types match any of paramss[1..], up to paramss[0] times.
 * ApplyBuff loads the count; OnAddBuff rejects each match, shows a resist text, and removes this
 * buff once the count reaches zero.
 */
namespace Battle
{
    /// <summary>
    /// 抵抗指定效果类型的buff：参数1为可抵抗次数，其余参数为效果类型
    /// </summary>
    class BasicEffectResist : AbsBasicEffect
    {
        private int resistTimes;

        public override void ApplyBuff(IBattleBuff buff)
        {
            base.ApplyBuff(buff);
            resistTimes = paramss[0];
        }

        public override bool OnAddBuff(TDStruct.BattleSkillBuff buffAdd)
        {
            if (!buff.IsAffect())
            {
                return true;
            }
            bool hasResistBuff = HasResistBuff(buffAdd.Effect_buff_type);
            if (hasResistBuff)
            {
                BattleUIControl.instance.ShowFontEffect(SkillUIEffect.Resist, buff.Target);
                // Example: with paramss[0] set to 2, the first match leaves 1 and the second
                // leaves 0 and removes the buff; both incoming buffs are rejected.
                resistTimes--;
                if (resistTimes <= 0)
                {
                    BattleBuffsControl.instance.RemoveBuff(buff.Target.BattleID, buff);
                }
                return false;
            }
            return true;
        }

        private bool HasResistBuff(int[] effect_buff_types)
        {
            foreach(int effect in effect_buff_types)
            {
                // Index 0 holds the count, so type matching starts at index 1.
                for (int i = 1; i < paramss.Length; i++)
                {
                    if (paramss[i] == effect)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
