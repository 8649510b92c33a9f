/*
 * Changes the shared Linghuo amount held by BattleLinghControl, either as a chance-based skill
 * effect or once when the buff is applied.
 */
namespace Battle
{
    class BasicEffectChangeLinghuo:AbsBasicEffect
    {
        //效果类
        public override void OnAfterApplySkill(VOSkill voSkill, IBattleActor releaser, IBattleActor target, int targetCount, CaculateHurtResult result)
        {
            if(Singleton<BattleRandom>.instance.IsPassRandom(paramss[0]))
            {
                // paramss[1] picks which side may trigger: 1 works only for a Left releaser and -1
                // only for the other side, and any other value changes nothing. paramss[2] is the
                // amount.
                if (releaser.VOBattleActor.side == BattleSideType.Left)
                {
                    if (paramss[1] == 1)
                    {
                        Singleton<BattleLinghControl>.instance.ChangeLinghuo(paramss[2]);
                    }
                }
                else
                {
                    if (paramss[1] == -1)
                    {
                        Singleton<BattleLinghControl>.instance.ChangeLinghuo( paramss[2]);
                    }
                }
            }
        }

        public override void ApplyBuff(IBattleBuff buff)
        {
            base.ApplyBuff(buff);
            if (!buff.IsAffect())
                return;

            AffectEx(buff, buff.Target);


            // On application, only a buff on a Left actor changes Linghuo, and here paramss[0] is
            // the amount rather than a chance.
            if (buff.Target.VOBattleActor.side == BattleSideType.Left)
            {

                Singleton<BattleLinghControl>.instance.ChangeLinghuo(paramss[0]);
            }
        }
    }
}
