/*
 * Exposes its parameters as dispel buff ids while the buff is in effect, and an empty array
 * otherwise.
 */
namespace Battle
{
    /// <summary>
    /// 无法被驱散不会被沉默具备此状态或增益的角色
    /// </summary>
    class BasicEffectSuper : AbsBasicEffect, IBasicEffectDispel
    {
        public int[] DispelBuffIds
        {
            get
            {
                if (!buff.IsAffect()) { return new int[0]; }
                return paramss;
            }
        }
    }
}
