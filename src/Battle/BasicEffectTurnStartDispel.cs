/*
 * At turn start, while in effect, asks to remove paramss[0] buffs of each type in paramss[1..]
 * from the target, playing the extra visual once for every type whose removal reports success.
 */
namespace Battle
{
    class BasicEffectTurnStartDispel : AbsBasicEffect
    {
        public override void OnTurnStart(IBattleBuff buff)
        {
            if (!buff.IsAffect())
            {
                return;
            }

            int removeCount = paramss[0];
            for (int i = 1; i < paramss.Length; i++)
            {
                int type = paramss[i];
                bool flag = BattleBuffsControl.instance.RemoveBuffByType(buff.Target.BattleID, type, removeCount);
                if (flag)
                {
                    AffectEx(buff, buff.Target);
                }
            }
        }
    }
}
