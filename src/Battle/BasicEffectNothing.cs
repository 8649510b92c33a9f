/// <summary>
/// 空白Effect
/// </summary>
namespace Battle
{ 
    /// <summary>
    /// Overrides nothing, so each hook runs the AbsBasicEffect behavior.
    /// </summary>
    class BasicEffectNothing : AbsBasicEffect
    {
        public BasicEffectNothing()
        {
 
        }
    }
}
