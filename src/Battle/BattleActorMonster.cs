/*
 * Monsters disappear by deactivating their object and effects, but only while isOneSideAllDead
 * reports the right side not all dead. Otherwise the call does nothing.
 */
using UnityEngine;

namespace Battle
{
    class BattleActorMonster : AbsBattleActor
    {

        public BattleActorMonster() : base()
        {

        }

        public override void Dispear()
        {
            bool allDied = Singleton<BattleActorControl>.instance.isOneSideAllDead(BattleSideType.Right);//右边是敌方
            if (!allDied)
            {
                this.VOBattleActor.isHidden = true;
                this.gameobject.SetActive(false);
                this.ShowAllEffects(false);
            }
        }
    }
}
