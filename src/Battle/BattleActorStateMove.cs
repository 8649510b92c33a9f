/*
 * The move state of a battle actor. StartMove takes parallel arrays of animation names and step
 * durations in milliseconds, fills in each -1 duration from the clip's own length, and then plays
 * the steps one after another. Only the step at moveIndex moves the actor: it first calls
 * onStartMove with the destination and that step's time, then tweens to the destination. Every
 * other step only waits out its time. Clear drops both arrays.
 */
using UnityEngine;
using System.Collections;
using TDStruct;
using System.Collections.Generic;
using DG.Tweening;

namespace Battle
{
    class BattleActorStateMove : AbsBattleActorState
    {
        private int[] moveTimes;
        private string[] moveAnims;

        public BattleActorStateMove(IBattleActor battleActor) : base(battleActor, ActorStateType.Move)
        {

        }

        public override void Enter()
        {

        }

        public override IEnumerator StartMove(Vector3 destination, string[] moveAnims, int[] moveTimes, int moveIndex, System.Action<Vector3, int> onStartMove)
        {
            this.moveAnims = moveAnims;
            this.moveTimes = moveTimes;
            // This must run before DoMoveAnimation, which reads moveTimes. The caller's moveTimes
            // array is filled in place.
            CaculateMoveTimes(moveAnims);
            yield return DoMoveAnimation(destination, moveIndex, onStartMove);
        }

        private void CaculateMoveTimes(string[] moveAnims)
        {
            for (int i = 0; i < moveAnims.Length; i++)
            {
                if (moveTimes[i] == -1)
                {
                    // Converts seconds to milliseconds: a 1.25 s clip gives 1250.
                    moveTimes[i] = (int)(BattleHelper.GetAnimationTime(battleActor.animation, moveAnims[i]) * 1000f);
                }
            }
        }

        private IEnumerator DoMoveAnimation(Vector3 destination, int moveIndex, System.Action<Vector3, int> onStartMove)
        {
            for (int i = 0; i < moveTimes.Length; i++)
            {
                 // A step with a time of zero or less is skipped entirely. If it is the moveIndex
                 // step, neither onStartMove nor the tween happens.
                 if(moveTimes[i] > 0)
                 {
                    float moveTime = moveTimes[i] * 0.001f;
                    battleActor.PlayAnimation(moveAnims[i]);

                    if (moveIndex == i)
                    {
                        onStartMove(destination, moveTimes[i]);
                        Tweener mover = battleActor.gameobject.transform.DOMove(destination, moveTime);
                        yield return new BattleWaitMove(moveTime, mover);
                    }
                    else
                    {
                        yield return new BattleWait(moveTime);
                    }
                 }                
            }
        }

        public override void Clear()
        {
            base.Clear();
            moveTimes = null;
            moveAnims = null;
        }
    }
}
