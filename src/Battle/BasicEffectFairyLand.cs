/*
 * At each turn start while active, changes the holder's linghuo by paramss[0].
 */
namespace Battle
{
    class BasicEffectFairyLand : AbsBasicEffect
    {
        public override void OnTurnStart(IBattleBuff buff)
        {
            if (!buff.IsAffect())
            {
                return;
            }
            Singleton<BattleLinghControl>.instance.ChangeLinghuo(buff.Target, paramss[0]);
        }
    }
}
