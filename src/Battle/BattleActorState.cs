/*
 * Each class here is one state an actor can be in during battle, and each one is tagged with an
 * ActorStateType. The base class handles every action by first switching the actor to the matching
 * state and then calling the actor's method of the same name. Subclasses override the action that
 * belongs to their own state, so they play or wait on animations instead of switching again. When
 * BattleManager reports loading, Hurt and Die call the animation-wait helper without yielding it,
 * so they do not wait. The Win state keeps a handle to its coroutine so that a restart, Exit or
 * Clear can stop it.
 */
using System;
using UnityEngine;
using System.Collections;

namespace Battle
{
    /// <summary>
    /// 放技能动作
    /// </summary>
    class BattleActorStateSkill : AbsBattleActorState
    {
        /// <summary>
        /// Stores no state of its own; it only passes the actor and the Skill tag to the base.
        /// </summary>
        public BattleActorStateSkill(IBattleActor battleActor)
            : base(battleActor, ActorStateType.Skill)
        {
        }

        /// <summary>
        /// Replaces the base behaviour of switching state and delegating. The caller's coroutine
        /// just waits until skillAnim finishes.
        /// </summary>
        public override IEnumerator Skill(string skillAnim)
        {
            yield return BattleHelper.WaitFromAnimationComplete(battleActor, skillAnim);
        }
    }

    /// <summary>
    /// 受击动作
    /// </summary>
    class BattleActorStateHurt : AbsBattleActorState
    {
        public BattleActorStateHurt(IBattleActor battleActor)
            : base(battleActor, ActorStateType.Hurt)
        {
        }

        public override IEnumerator Hurt(string hurtAnim)
        {
            // Either a null reference or the literal text "null" means there is no hurt animation,
            // so the coroutine ends at once.
            if (hurtAnim == null || "null" == hurtAnim)
            {
                yield break;
            }
            // During loading the helper's result is not yielded, so this coroutine finishes
            // without waiting for the clip.
            if (!BattleManager.instance.IsLoading())
            {
                yield return BattleHelper.WaitFromAnimationComplete(battleActor, hurtAnim);
            }
            else
            {
                BattleHelper.WaitFromAnimationComplete(battleActor, hurtAnim);
            }
        }
    }

    /// <summary>
    /// 死亡动作
    /// </summary>
    class BattleActorStateDie : AbsBattleActorState
    {
        public BattleActorStateDie(IBattleActor battleActor) : base(battleActor, ActorStateType.Die)
        {
        }

        /// <summary>
        /// Does nothing on entry; all death handling runs in Die.
        /// </summary>
        public override void Enter()
        {
        }

        /// <summary>
        /// The effect, the audio and the wait happen only when not loading. The after-die animation
        /// check runs in both cases.
        /// </summary>
        public override IEnumerator Die(string dieAnim)
        {
            if (!BattleManager.instance.IsLoading())
            {
                TDStruct.BattleActor cfgBattleActor = battleActor.VOBattleActor.cfgBattleActor;

                //死亡特效
                Singleton<BattleEffecControl>.instance.AddEffectToSceneAuto(cfgBattleActor.Die_effect, battleActor.gameobject, BindPointType.GOPos, 4000,battleActor.VOBattleActor.side);

                BattleHelper.PlayFightAudio(null, cfgBattleActor.Die_audio, 0, battleActor.gameobject);

                //等待动画播放结束
                yield return BattleHelper.WaitFromAnimationComplete(battleActor, dieAnim);
            }
            else
            {
                BattleHelper.WaitFromAnimationComplete(battleActor, dieAnim);
            }

            //陷入死亡动作状态
            if (battleActor is BattleActorPlayer)
            {
                // Read again here because the earlier local exists only inside the first
                // if-branch.
                TDStruct.BattleActor cfgBattleActor = battleActor.VOBattleActor.cfgBattleActor;

                //死亡后会播放的动作如果并非空则程序式的上播放后置的死亡动作
                if (cfgBattleActor.Anim_after_die != null && cfgBattleActor.Anim_after_die != "null")
                {
                    //如果战斗角色已经奔往下个动作状态
                    if (battleActor.CurrentStateType != ActorStateType.Die)
                    {
                        // If another state took over while the death clip played, the after-die
                        // clip is skipped so it does not replace that state's animation.
                        yield break;
                    }

                    //播放后置状态的动作
                    battleActor.PlayAnimation(cfgBattleActor.Anim_after_die);
                }
            }
        }
    }

    /// <summary>
    /// Plays the configured idle clip on entry, so a near-dead actor looks idle.
    /// </summary>
    class BattleActorStateNearDeath : AbsBattleActorState
    {
        public BattleActorStateNearDeath(IBattleActor battleActor) : base(battleActor, ActorStateType.NearDeath)
        {
        }

        public override void Enter()
        {
            PlayNearDeathAnim();
        }

        /// <summary>
        /// 播放濒死动作
        /// </summary>
        private void PlayNearDeathAnim()
        {
            string idle = battleActor.VOBattleActor.cfgBattleActor.Anim_idle;

            if ("null" != idle && idle != null)
            {
                battleActor.PlayAnimation(idle);
            }
        }
    }

    class BattleActorStateWin : AbsBattleActorState
    {
        /// <summary>
        /// Handle to the running WinAnim coroutine, kept so it can be stopped before a restart or
        /// when the state ends.
        /// </summary>
        private Coroutine WinAnimCorotine;

        public BattleActorStateWin(IBattleActor battleActor) : base(battleActor, ActorStateType.Win)
        {
        }

        public override void Enter()
        {
            PlayWinAnim();
        }

        public override void Win()
        {
            PlayWinAnim();
        }

        private void PlayWinAnim()
        {
            // Stopping the previous run first means repeated Enter or Win calls restart the
            // animation instead of running two coroutines at once.
            Singleton<BattleCoroutControl>.instance.Stop(WinAnimCorotine);
            WinAnimCorotine = Singleton<BattleCoroutControl>.instance.Start(WinAnim());
        }

        private IEnumerator WinAnim()
        {
            string anim_win = battleActor.VOBattleActor.cfgBattleActor.Anim_win;
            if ("null" != anim_win && anim_win != null)
            {
                battleActor.PlayAnimation(anim_win);

                // The clip's length becomes the wait time, so the switch to Idle happens once the
                // clip ends.
                float animTime = BattleHelper.GetAnimationTime(battleActor.animation, anim_win);
                //播放动画过程中不能切换状态
                yield return new BattleWait(animTime);

                // Goes back to Idle only when a win clip exists; without one the actor stays in
                // Win.
                battleActor.SwitchState(ActorStateType.Idle);
            }
        }

        /// <summary>
        /// Does not call base.Clear, so battleActor stays set here; only the coroutine is stopped.
        /// </summary>
        public override void Clear()
        {
            Singleton<BattleCoroutControl>.instance.Stop(WinAnimCorotine);
        }

        public override void Exit()
        {
            Clear();
        }
    }

    abstract class AbsBattleActorState : IBattleActorState
    {
        /// <summary>
        /// Set by the constructor and nulled by Clear. Every action method dereferences it, so none
        /// of them can run after Clear.
        /// </summary>
        protected IBattleActor battleActor;

        public AbsBattleActorState(IBattleActor battleActor, ActorStateType type)
        {
            this.Type = type;
            this.battleActor = battleActor;
        }

        public ActorStateType Type { get; private set; }

        public virtual void Enter()
        {
        }

        public virtual void Exit()
        {
        }

        public virtual void Reset()
        {
        }

        /// <summary>
        /// 胜利
        /// </summary>
        public virtual void Win()
        {
            // The state switch comes first, so the actor's Win runs with the new state already
            // current.
            battleActor.SwitchState(ActorStateType.Win);
            battleActor.Win();
        }

        /// <summary>
        /// 待机
        /// </summary>
        public virtual void Idle()
        {
            battleActor.SwitchState(ActorStateType.Idle);
            battleActor.Idle();
        }

        /// <summary>
        /// 出场
        /// </summary>
        public virtual void Welcome()
        {
            battleActor.SwitchState(ActorStateType.Welcome);
        }

        /// <summary>
        /// 死亡
        /// </summary>
        public virtual IEnumerator Die(string dieAnim)
        {
            // This is not an iterator method, so SwitchState runs as soon as Die is called and
            // only the actor's enumerator is returned. Skill and Hurt work the same way.
            battleActor.SwitchState(ActorStateType.Die);
            return battleActor.Die(dieAnim);
        }

        /// <summary>
        /// 施放技能
        /// </summary>
        public virtual IEnumerator Skill(string skillAnim)
        {
            battleActor.SwitchState(ActorStateType.Skill);
            return battleActor.Skill(skillAnim);
        }

        /// <summary>
        /// 受击
        /// </summary>
        public virtual IEnumerator Hurt(string hurtAnim)
        {
            battleActor.SwitchState(ActorStateType.Hurt);
            return battleActor.Hurt(hurtAnim);
        }

        /// <summary>
        /// 开始移动
        /// </summary>
        /// <param name="destination"></param>
        /// <param name="moveAnims"></param>
        /// <param name="moveTimes"></param>
        public virtual IEnumerator StartMove(Vector3 destination, string[] moveAnims, int[] moveTimes, int moveIndex,
                                    Action<Vector3, int> onStartMove)
        {
            // Because this method yields, SwitchState runs only when the caller starts iterating,
            // not when StartMove is called.
            battleActor.SwitchState(ActorStateType.Move);
            yield return battleActor.Move(destination, moveAnims, moveTimes, moveIndex, onStartMove);
        }

        public virtual void Clear()
        {
            // Releases the actor reference; subclasses that override Clear skip this unless they
            // call the base.
            battleActor = null;
        }
    }
}
