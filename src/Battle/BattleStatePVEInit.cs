/*
 * PVE initialisation that only changes which actors are queued for loading.
 */
using System.Linq;

namespace Battle
{
    class BattleStatePVEInit : BattleStateInit
    {
        public BattleStatePVEInit() : base()
        {
        }

        protected override void AddBattleActorLoadList()
        {
            AddActorLoadList(battleInfo.actorInfosNPC);
            AddActorLoadList(battleInfo.actorInfosLeft);
            AddActorLoadList(battleInfo.actorInfosRightList);
            // Take(7) queues at most the first seven partners, and fewer if the list is shorter.
            AddActorLoadList(battleInfo.partnerList.Take(7).ToList());
        }


     
    }
}
