/*
 * Scene-side contract for a battle combatant. It exposes the Unity GameObject and Animation, a
 * BattleID, the current ActorStateType, a settable Position and the VOBattleActor data. Its
 * methods toggle hints, shadows and effects, control animations and switch states. Movement,
 * skill, hurt and death are returned as IEnumerators so callers can run them as coroutines and
 * wait for them to finish.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace Battle
{
    internal interface IBattleActor
    {
        UnityEngine.Animation animation
        {
            get;
        }
        UnityEngine.GameObject gameobject
        {
            get;
        }
        int BattleID
        {
            get;
        }
        ActorStateType CurrentStateType
        {
            get;
        }
        Vector3 Position
        {
            get;
            set;
        }
        VOBattleActor VOBattleActor
        {
            get;
        }
        /// <summary>
        /// Reset takes a fresh VOBattleActor, so one actor object can be reused for new battle
        /// data.
        /// </summary>
        void Reset(VOBattleActor voActor);
        void UpdateHpShow();

        void PlayAnimation(string animationName);
        void StopAnimation();
        void StopAnimation(string animationName);

        /// <summary>
        /// Takes one of the ActorStateType values that CurrentStateType reports.
        /// </summary>
        void SwitchState(ActorStateType actorStateType);

        void ShowReleaseHint(bool isShow);

        void ShowSelectHint(bool isShow);
        void ShowSelectableHint(bool isShow);
        void ShowSelectedHint(bool isShow);
        void ShowShadow(bool isShow);
        void ShowEffects(bool isShow);

        /// <summary>
        /// 角色执行移动
        /// </summary>
        /// <param name="destination">移动地点</param>
        /// <param name="moveAnims">移动时播放的动画</param>
        /// <param name="moveTimes">移动时间</param>
        /// <param name="OnMove">每移动一次回调</param>
        /// <returns></returns>
        IEnumerator Move(Vector3 destination, string[] moveAnims, int[] moveTimes, int moveIndex, Action<Vector3, int> OnMove);
        void Idle();
        void Win();

        void Welcome();
        void Dispear();

        /// <summary>
        /// 场景暂停
        /// </summary>
        void Pause();
        /// <summary>
        /// 场景恢复
        /// </summary>
        void Resume();
        void Clear();
        void Hide(bool isHideAll);
        void Show(bool isShowAll);
        void FaceTo(Vector3 location);
        void FaceBack();
        /// <summary>
        /// Skill, Hurt and Die each take the animation name to play and return an IEnumerator to
        /// run as a coroutine.
        /// </summary>
        IEnumerator Skill(string skillAnim);
        IEnumerator Hurt( string hurtAnim);
        IEnumerator Die(string dieAnim);
        void Update();
        void ShowAllEffects(bool isShow);
        /// <summary>
        /// The returned GameObject is the handle to pass to RemoveBindWorldPosEffect later.
        /// </summary>
        GameObject AddBindWorldPosEffect(string AbName, BindPointType bpt, bool isShadowMode);
        void RemoveBindWorldPosEffect(GameObject go);
    }
}
