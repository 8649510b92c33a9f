namespace Battle
{
    /// <summary>
    /// 封印指定类型技能
    /// </summary>
    class BasicEffectSeal : AbsBasicEffect
    {

    }
}
