/*
 * Per-state behaviour for a battle actor: each state reports its ActorStateType, has Enter, Exit
 * and Reset hooks, and mirrors IBattleActor's actions, with StartMove in place of Move.
 */
using System;
using System.Collections;

using UnityEngine;

namespace Battle
{
    internal interface IBattleActorState
    {
        ActorStateType Type
        {
            get;
        }

        void Enter();
        void Exit();
        void Reset();

        void Idle();
        void Win();
        void Welcome();

        IEnumerator Die(string dieAnim);
        IEnumerator Skill(string skillAnim);
        IEnumerator Hurt(string hurtAnim);
        IEnumerator StartMove(Vector3 destination, string[] moveAnims, int[] moveTimes, int moveIndex, Action<Vector3,int> onStartMove);
        void Clear();
    }
}
