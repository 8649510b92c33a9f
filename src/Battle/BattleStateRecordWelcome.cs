/*
 * Opening state for a recorded battle, matching the PVP welcome state: the background layer is set
 * and right-side actors play their welcome action. Exit is the empty base version, so actors are
 * not returned to idle here. Auto battle changes are sent through the PVP proxy.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Battle
{
    class BattleStateRecordWelcome : AbsBattleState
    {

        public BattleStateRecordWelcome():base()
        {

        }

        public override void Enter()
        {
            SetBattleLayers();
            ActorsWelcome();
        }

        public override void SwitchAutoBattle(bool autoBattle)
        {
            Proxy<PVPProxy>.Instance.c2s_pvp_autofight((autoBattle) ? 1 : 0);
        }

        protected void SetBattleLayers()
        {
            Singleton<BattleSceneControl>.instance.SetOrginLayer(LayerType.BattleBg);
        }

        protected void ActorsWelcome()
        {
            // Setting the layer here as well keeps ActorsWelcome correct when it is called on its
            // own.
            SetBattleLayers();
            List<IBattleActor> actorList = Singleton<BattleActorControl>.instance.GetSideActors(BattleSideType.Right);
            foreach (IBattleActor actor in actorList)
            {
                actor.Welcome();
            }
           
        }
    }
}
