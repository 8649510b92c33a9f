/*
 * The idle state of a battle actor. Entering it puts the actor back at its original position and
 * plays an idle animation. That animation is the forced one when one is set, otherwise the
 * configured one.
 */
using UnityEngine;
using System.Collections;
using TDStruct;
using System.Collections.Generic;
using DG.Tweening;

namespace Battle
{
    class BattleActorStateIdle : AbsBattleActorState
    {
        public BattleActorStateIdle(IBattleActor battleActor) : base(battleActor, ActorStateType.Idle)
        {

        }

        public override void Enter()
        {
            // The position is reset before the animation starts, so the actor idles at its
            // original spot whatever state it left.
            battleActor.Position = battleActor.VOBattleActor.orgPos;
            Idle();            
        }
    
        public override void Idle()
        {
            string animName = battleActor.VOBattleActor.forceIdelAnim;
            if(animName == null)
            {
                animName = battleActor.VOBattleActor.cfgBattleActor.Anim_idle;
            }
            battleActor.PlayAnimation(animName);
        }
    }
}
