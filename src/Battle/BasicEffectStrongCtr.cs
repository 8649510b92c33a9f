namespace Battle
{
    /// <summary>
    /// 角色免疫其他角色的眩晕，冻结，嘲讽，强制治疗以外的行动改变效果
    /// </summary>
    class BasicEffectStrongCtr : AbsBasicEffect
    {
    }
}
