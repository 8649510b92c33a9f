/*
 * Opening PVP state: Enter puts the scene on the battle background layer and plays the welcome
 * action for every right-side actor, and Exit returns those actors to idle. Auto battle changes
 * are sent to the server as 1 or 0.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Battle
{
    class BattleStatePVPWelcome : AbsBattleState
    {

        public BattleStatePVPWelcome():base()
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
            // The layer is set again here, so ActorsWelcome also works when it is called without
            // Enter.
            SetBattleLayers();
            List<IBattleActor> actorList = Singleton<BattleActorControl>.instance.GetSideActors(BattleSideType.Right);
            foreach (IBattleActor actor in actorList)
            {
                actor.Welcome();
            }
        }

        public override void Exit()
        {
            // Actors are set to idle on leaving, so they do not stay in the welcome animation.
            List<IBattleActor> actorList = Singleton<BattleActorControl>.instance.GetSideActors(BattleSideType.Right);
            foreach (IBattleActor actor in actorList)
            {
                actor.Idle();
            }
            Debug.LogWarningFormat(" --- BattleStatePVPWelcome--- Exit!");
        }

    }
}
