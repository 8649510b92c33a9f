/*
 * Adds nothing to the base effect, so every hook keeps its neutral default.
 */
namespace Battle
{
    class BasicEffectNormal : AbsBasicEffect
    {
    }
}
