/*
 * Wraps one battle unit's scene object and runs it through a table of state objects, one per
 * ActorStateType. The constructor only builds the states and the binder map. Reset must run before
 * anything touches the scene: it stores the VOBattleActor, builds the model, hints and shadow in
 * ResetView, and enters Idle. Commands such as Move, Skill, Hurt, Die, Win and Idle go to
 * whichever state is current, and apart from Clear nulling it, only SwitchState changes that
 * state. Bound effects follow the actor only as often as Update is called, and Clear nulls the
 * tables, so the actor cannot be Reset afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

namespace Battle
{
    abstract class AbsBattleActor : IBattleActor
    {
        /// <summary>
        /// Far-away point that Hide moves the actor to. The object stays active, so hiding works by
        /// position rather than by SetActive.
        /// </summary>
        protected readonly Vector3 HIDE_POS = new Vector3(0, -99999, 99999);

        public int BattleID
        {
            get;
            protected set;
        }
        public GameObject gameobject
        {
            get;
            protected set;
        }
        public Animation animation
        {
            get;
            protected set;
        }
        public VOBattleActor VOBattleActor
        {
            get;
            protected set;
        }
        /// <summary>
        /// Reads through stateCurrent, so it throws NullReferenceException before the first
        /// SwitchState (normally done by Reset) and after Clear.
        /// </summary>
        public ActorStateType CurrentStateType
        {
            get
            {
                return this.stateCurrent.Type;
            }
        }
        public Vector3 Position
        {
            get
            {
                return this.gameobject.transform.position;
            }
            set
            {
                this.gameobject.transform.position = value;
            }
        }

        protected string currentAnimName;
        protected GameObject releasHint;
        protected GameObject selectHint;
        protected GameObject selectedHint;
        protected GameObject selectableHint;
        protected GameObject shadow;
        /// <summary>
        /// One state object per ActorStateType, each holding a back reference to this actor; built
        /// once in the constructor and reused across Reset calls.
        /// </summary>
        protected Dictionary<ActorStateType, IBattleActorState> states;
        protected IBattleActorState stateCurrent;
        /// <summary>
        /// Effects whose world position is driven by a PosBinder, keyed by the effect object; the
        /// shadow is one of them, the four hint effects are not.
        /// </summary>
        protected Dictionary<GameObject, PosBinder> posBindDic;
        /// <summary>
        /// Position saved by Hide and restored by Show.
        /// </summary>
        protected Vector3 hidePosOrg;

        public AbsBattleActor()
        {
            this.init();
        }

        private void init()
        {
            this.initStates();
            this.initOther();
        }

        private void initOther()
        {
            this.posBindDic = new Dictionary<GameObject, PosBinder>();
        }

        /// <summary>
        /// SwitchState reads this table with the indexer, so entering a type not added here would
        /// throw KeyNotFoundException.
        /// </summary>
        private void initStates()
        {
            this.states = new Dictionary<ActorStateType, IBattleActorState>();
            this.states.Add(ActorStateType.Idle, new BattleActorStateIdle(this));
            this.states.Add(ActorStateType.Welcome, new BattleActorStateWelcome(this));
            this.states.Add(ActorStateType.Move, new BattleActorStateMove(this));
            this.states.Add(ActorStateType.Die, new BattleActorStateDie(this));
            this.states.Add(ActorStateType.Skill, new BattleActorStateSkill(this));
            this.states.Add(ActorStateType.Hurt, new BattleActorStateHurt(this));
            this.states.Add(ActorStateType.Win, new BattleActorStateWin(this));
            this.states.Add(ActorStateType.NearDeath, new BattleActorStateNearDeath(this));
        }

        /// <summary>
        /// Lets each state drop what it kept from an earlier fight before Reset reuses the same
        /// objects.
        /// </summary>
        private void ResetAllStates()
        {
            foreach (var keyValue in this.states)
            {
                keyValue.Value.Reset();
            }
        }

        /// <summary>
        /// Brings the displayed hp up to the real hp in one step.
        /// </summary>
        public void UpdateHpShow()
        {
            this.VOBattleActor.hpShow = this.VOBattleActor.hp;
        }

        /// <summary>
        /// Exit runs on the old state before Enter on the new one, and is skipped only when no
        /// state is current yet. Switching to the type already current still calls Exit and then
        /// Enter on that same object.
        /// </summary>
        public void SwitchState(ActorStateType actorStateType)
        {
            if (this.stateCurrent != null)
            {
                this.stateCurrent.Exit();
            }
            this.stateCurrent = this.states[actorStateType];
            this.stateCurrent.Enter();
        }

        /// <summary>
        /// Order matters: states are reset before ResetView builds the model, and Idle is entered
        /// last, so Idle's Enter already finds gameobject and animation in place.
        /// </summary>
        public virtual void Reset(VOBattleActor voActor)
        {
            this.VOBattleActor = voActor;
            this.BattleID = voActor.battleId;
            this.ResetAllStates();
            this.ResetView();
            this.SwitchState(ActorStateType.Idle);
        }

        /// <summary>
        /// Stops every clip, then CrossFades with a zero fade length and StopAll, so the new clip
        /// replaces the old one at once with no blending. The name is kept for Pause and Resume.
        /// </summary>
        public virtual void PlayAnimation(string animationName)
        {
            this.animation.Stop();
            this.currentAnimName = animationName;
            this.animation.CrossFade(animationName, 0.0f, UnityEngine.PlayMode.StopAll);
        }

        /// <summary>
        /// Plays the configured idle clip first and logs an error if the requested clip does not
        /// exist. It then plays the requested clip with StopAll.
        /// </summary>
        [Obsolete("用PlayAnimation(string animationName)")]
        public virtual void PlayAnimation2(string animationName)
        {            
            animation.Play(this.VOBattleActor.cfgBattleActor.Anim_idle);
            if (animation.GetClip(animationName) == null)
            {
                UnityEngine.Debug.LogError("Miss Animation:" + animationName);
            }
            this.currentAnimName = animationName;
            animation.Play(animationName, PlayMode.StopAll);
        }

        public virtual void StopAnimation()
        {
            this.animation.Stop();
        }

        public virtual void StopAnimation(string animationName)
        {
            this.animation.Stop(animationName);
        }

        public virtual void ShowReleaseHint(bool isShow)
        {
            this.releasHint.SetActive(isShow);
        }

        public virtual void ShowSelectHint(bool isShow)
        {
            this.selectHint.SetActive(isShow);
        }

        public virtual void ShowSelectableHint(bool isShow)
        {
            this.selectableHint.SetActive(isShow);
        }

        public virtual void ShowSelectedHint(bool isShow)
        {
            this.selectedHint.SetActive(isShow);
        }

        public void ShowShadow(bool isShow)
        {
            this.shadow.SetActive(isShow);
        }

        /// <summary>
        /// Pause and Resume act on currentAnimName, which PlayAnimation and PlayAnimation2 set, so
        /// they need that name to be non-null.
        /// </summary>
        public void Pause()
        {
            this.animation[this.currentAnimName].speed = 0;
        }

        public void Resume()
        {
            this.animation[this.currentAnimName].speed = 1;
        }

        public void FaceTo(Vector3 location)
        {
            BattleHelper.FaceTo(this.gameobject, location);
        }

        /// <summary>
        /// Sets forward back to +Z, then turns right-side actors 180 degrees, the same rotation
        /// ResetView gives them.
        /// </summary>
        public void FaceBack()
        {
            this.gameobject.transform.forward = new Vector3(0,0,1);
            if (VOBattleActor.side == BattleSideType.Right)
            {
                BattleHelper.Rotate180(this.gameobject);
            }
        }

        /// <summary>
        /// Move and Die are iterators that yield the state's enumerator as a nested coroutine, so
        /// the state method runs only once the caller starts iterating. Skill and Hurt return the
        /// state's enumerator directly, so the state method is called at once.
        /// </summary>
        public virtual IEnumerator Move(Vector3 destination, string[] moveAnims, int[] moveTimes, int moveIndex, Action<Vector3, int> onStartMove)
        {
            yield return this.stateCurrent.StartMove(destination, moveAnims, moveTimes, moveIndex, onStartMove);
        }

        public virtual void Win()
        {
            this.stateCurrent.Win();
        }

        public virtual void Idle()
        {
            this.stateCurrent.Idle();
        }

        public virtual void Welcome()
        {
            this.stateCurrent.Welcome();
        }

        /// <summary>
        /// Default does nothing; BattleActorMonster overrides it.
        /// </summary>
        public virtual void Dispear()
        {

        }

        /// <summary>
        /// Calling Hide twice without Show in between saves HIDE_POS as the position to return to.
        /// isHideAll also turns off the hints, shadow and bound effects.
        /// </summary>
        public virtual void Hide(bool isHideAll)
        {
            this.VOBattleActor.isHidden = true;
            this.hidePosOrg = this.gameobject.transform.position;
            this.gameobject.transform.position = HIDE_POS;
            if (isHideAll) {
                this.ShowAllEffects(false);
            }
        }

        /// <summary>
        /// The shadow is turned on even when isShowAll is false. With isShowAll, all four hints are
        /// activated together with the bound effects.
        /// </summary>
        public virtual void Show(bool isShowAll)
        {
            this.VOBattleActor.isHidden = false;
            this.gameobject.transform.position = this.hidePosOrg;
            if(isShowAll) {
                this.ShowAllEffects(true);
            }
            this.ShowShadow(true);
        }

        public virtual IEnumerator Die(string dieAnim)
        {
            yield return this.stateCurrent.Die(dieAnim);
        }

        public virtual IEnumerator Skill(string skillAnim)
        {
            return this.stateCurrent.Skill(skillAnim);
        }

        public virtual IEnumerator Hurt(string hurtAnim)
        {
            return this.stateCurrent.Hurt(hurtAnim);
        }

        protected void ResetView()
        {
            this.gameobject = BattleHelper.InstantiateGO(this.VOBattleActor.AB, this.VOBattleActor.Model);
            this.AddToActorsRoot(this.gameobject);
            BattleHelper.SetEffectScale(this.gameobject, this.VOBattleActor);
            // Right-side models are mirrored with FlipY and then turned 180 degrees; FaceBack
            // repeats only the rotation.
            if (this.VOBattleActor.side == BattleSideType.Right)
            {
                BattleHelper.FlipY(this.gameobject);
                BattleHelper.Rotate180(this.gameobject);
            }
            // Falls back to the first Animation found among the children. If there is none, the
            // next line throws NullReferenceException.
            this.animation = this.gameobject.GetComponent<Animation>();
            if (null == this.animation)
            {
                this.animation = this.gameobject.GetComponentInChildren<Animation>();
            }
            // With playAutomatically off, nothing plays until PlayAnimation. BasedOnRenderers lets
            // animation stop updating while the model is not rendered, which
            // BasicEffectOutsideScreenBack changes for a while.
            this.animation.playAutomatically = false;
            this.animation.cullingType = AnimationCullingType.BasedOnRenderers;
            // The four hints go through the one-argument AddEffect: they are parented to the model
            // and start inactive, so they move with it without a binder.
            this.releasHint = this.AddEffect(BattleConsts.EFFECT_BATTLE_HINT);
            this.selectHint = this.AddEffect(BattleConsts.EFFECT_BATTLE_SELE);
            this.selectableHint = this.AddEffect(BattleConsts.EFFECT_BATTLE_SELEABLE);
            this.selectedHint = this.AddEffect(BattleConsts.EFFECT_BATTLE_SELED);
            // The shadow is a bound effect in shadow mode, so it follows the ShadowCenter point at
            // height 0. It is scaled like the other effects, then shrunk to 0.35 of that size.
            this.shadow = this.AddBindWorldPosEffect(BattleConsts.EFFECT_BATTLE_SHADOW, BindPointType.ShadowCenter, true);
            BattleHelper.SetEffectScale(this.shadow, this.VOBattleActor);
            this.shadow.transform.localScale *= 0.35f;
            // Placed after the shadow's binder already ran once, so the shadow catches up with the
            // new position only on the next Update.
            this.gameobject.transform.position = this.VOBattleActor.orgPos;
        }

        public GameObject AddBindWorldPosEffect(string AbName, BindPointType bpt, bool isShadowMode)
        {
            return this.AddEffect(AbName, bpt, isShadowMode);
        }

        /// <summary>
        /// The indexer throws KeyNotFoundException for an object not added through
        /// AddBindWorldPosEffect. The binder is released and unregistered before the object is
        /// destroyed.
        /// </summary>
        public void RemoveBindWorldPosEffect(GameObject go)
        {
            PosBinder pb = this.posBindDic[go];
            pb.Destroy();
            this.posBindDic.Remove(go);
            BattleHelper.Destroy(ref go);
        }

        /// <summary>
        /// A null object is ignored. worldPositionStays is true, so reparenting keeps the current
        /// world pose.
        /// </summary>
        private void AddToActorsRoot(GameObject go)
        {
            if (go == null)
            {
                return;
            }
            go.transform.SetParent(Singleton<BattleActorControl>.instance.BattleActorsRoot.transform, true);
        }

        /// <summary>
        /// If loading fails, it shows message box text 1036 with the asset name and returns null
        /// without registering anything. Otherwise the effect is parented under the actors root,
        /// not the model. Its binder runs once so the effect starts in place, and the indexer
        /// assignment replaces any earlier entry for the same object.
        /// </summary>
        private GameObject AddEffect(string abName, BindPointType bpt, bool isShadowMode)
        {
            GameObject effectGO = BattleHelper.InstantiateGO(abName);
            if(effectGO == null)
            {
                // Shows a message box when loading fails, then returns null.
                GlobalFunction.ShowBox1(Singleton<CommonMsgConfig>.instance.GetString(1036) + abName, 1, false, null, null, "确认", "取消", null, true);
                return null;
            }
            BattleHelper.SetEffectScale(effectGO, this.VOBattleActor);
            this.AddToActorsRoot(effectGO);
            effectGO.name = abName;
            BindPoint bp = BattleHelper.GetBindPoint(this.gameobject);
            PosBinder pb = new PosBinder(effectGO, bp, bpt, isShadowMode, VOBattleActor);
            pb.Update();
            this.posBindDic[effectGO] = pb;
            return effectGO;
        }

        /// <summary>
        /// The model is passed as the second argument; the effect starts inactive and is not
        /// tracked in posBindDic.
        /// </summary>
        private GameObject AddEffect(string abName)
        {
            GameObject effectGO = BattleHelper.InstantiateGO(abName, this.gameobject);
            BattleHelper.SetEffectScale(effectGO, this.VOBattleActor);
            effectGO.SetActive(false);
            return effectGO;
        }

        public void ShowEffects(bool isShow)
        {
            foreach (KeyValuePair<GameObject, PosBinder> kvp in this.posBindDic)
            {
                kvp.Value.Show(isShow);
            }
        }

        /// <summary>
        /// The shadow is set twice, by ShowShadow and through its binder in ShowEffects; both calls
        /// set the same active flag.
        /// </summary>
        public virtual void ShowAllEffects(bool isShow)
        {
            this.ShowReleaseHint(isShow);
            this.ShowSelectableHint(isShow);
            this.ShowSelectedHint(isShow);
            this.ShowSelectHint(isShow);
            this.ShowShadow(isShow);
            this.ShowEffects(isShow);
        }

        /// <summary>
        /// States are cleared first, while their actor is still wired up, and then the model and
        /// owned effects are destroyed. Binders only drop their references. posBindDic is nulled
        /// last, so Update and ShowEffects throw after Clear.
        /// </summary>
        public virtual void Clear()
        {
            this.ClearStates();
            BattleHelper.Destroy(this.gameobject);
            BattleHelper.Destroy(ref this.releasHint);
            BattleHelper.Destroy(ref this.selectHint);
            BattleHelper.Destroy(ref this.selectedHint);
            BattleHelper.Destroy(ref this.selectableHint);
            BattleHelper.Destroy(ref this.shadow);
            this.gameobject = null;
            this.states = null;
            this.animation = null;
            this.VOBattleActor = null;
            this.currentAnimName = null;
            this.stateCurrent = null;

            foreach (KeyValuePair<GameObject, PosBinder> kvp in this.posBindDic)
            {
                kvp.Value.Destroy();
            }
            this.posBindDic = null;
        }

        protected void ClearStates()
        {
            foreach (KeyValuePair<ActorStateType, IBattleActorState> as2 in this.states)
            {
                as2.Value.Clear();
            }
        }

        /// <summary>
        /// Moves each bound effect to its bind point; effects lag the model between calls.
        /// </summary>
        public void Update()
        {
            foreach (KeyValuePair<GameObject, PosBinder> kvp in this.posBindDic)
            {
                kvp.Value.Update();
            }
        }

    }
}
