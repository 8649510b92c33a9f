/*
 * An effect type that adds no behavior beyond AbsBasicEffect.
 */
namespace Battle
{
	internal class BasicEffectAddHealRate : AbsBasicEffect
	{
	}
}
