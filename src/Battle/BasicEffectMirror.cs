/*
 * Exposes paramss[0] as the Mirror value for IBasicEffectRelect, or zero while the buff is frozen.
 */
namespace Battle
{
    class BasicEffectMirror : AbsBasicEffect, IBasicEffectRelect
    {
        public Fix64 Mirror
        {
            get
            {
                if (buff.IsFreezing())
                {
                    return Fix64.Zero;
                }
                return new Fix64(paramss[0]);
            }
        }
    }
}
