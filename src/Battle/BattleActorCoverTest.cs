/*
 * Implements IBattleActor with its state machine in place and empty view methods. The constructor
 * builds one state object per ActorStateType. Reset stores the actor data, resets every state,
 * creates a bare GameObject with Animation and BindPoint, and enters Idle. Calls such as Move,
 * Win, Die and Skill are forwarded to the current state. Reset must come before any of these
 * calls, because stateCurrent is null until then. Clear tears everything down.
 */
using UnityEngine;
using System.Collections;
using TDStruct;
using System.Collections.Generic;
using DG.Tweening;

namespace Battle
{
    /// <summary>
    /// 剥离下逻辑与Unity交互。细分为可测试类与unity相关类
    /// Actor的可测试类
    /// </summary>
    class AbsBattleActorCoverTest : IBattleActor
    {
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
        /// Throws until Reset has set a current state.
        /// </summary>
        public ActorStateType CurrentStateType {
            get{
                return stateCurrent.Type;
            }
        }

        /// <summary>
        /// Reads and writes the transform of the GameObject made by ResetView.
        /// </summary>
        public Vector3 Position
        {
            get{
                return gameobject.transform.position;
            }
            set{
                gameobject.transform.position = value;
            }
        }

        protected string currentAnimName;

        //阵法提示
        protected GameObject releasHint;
        protected GameObject selectHint;
        protected GameObject selectedHint;
        protected GameObject selectableHint;
        
        protected GameObject shadow;

        /// <summary>
        /// Holds one state instance per type, each bound to this actor. They are created once and
        /// reused on every Reset.
        /// </summary>
        protected Dictionary<ActorStateType, IBattleActorState> states;
        protected IBattleActorState stateCurrent;
        protected Dictionary<GameObject, PosBinder> posBindDic;
        protected Vector3 hidePosOrg;
        protected readonly Vector3 HIDE_POS = new Vector3(0, -99999f, 99999f);

        public AbsBattleActorCoverTest()
        {
            init();
        }

        private void init()
        {
            initStates();
            initOther();
        }

        private void initOther()
        {
            posBindDic = new Dictionary<GameObject, PosBinder>();
        }

        private void initStates()
        {
            states = new Dictionary<ActorStateType, IBattleActorState>();
            states.Add(ActorStateType.Idle, new BattleActorStateIdle(this));
            states.Add(ActorStateType.Welcome, new BattleActorStateWelcome(this));
            states.Add(ActorStateType.Move, new BattleActorStateMove(this));
            states.Add(ActorStateType.Die, new BattleActorStateDie(this));
            states.Add(ActorStateType.Skill, new BattleActorStateSkill(this));
            states.Add(ActorStateType.Hurt, new BattleActorStateHurt(this));
            states.Add(ActorStateType.Win, new BattleActorStateWin(this));
            states.Add(ActorStateType.NearDeath, new BattleActorStateNearDeath(this));
        }

        private void ResetAllStates()
        {
            foreach (var item in this.states)
            {
                item.Value.Reset();
            }
        }

        /// <summary>
        /// Copies the logical hp into the displayed hp.
        /// </summary>
        public void UpdateHpShow()
        {
            this.VOBattleActor.hpShow = this.VOBattleActor.hp;
        }

        /// <summary>
        /// Exit on the old state runs before Enter on the new one. Switching to the same type exits
        /// and re-enters the same object. A type not registered in initStates throws a
        /// KeyNotFoundException.
        /// </summary>
        public void SwitchState(ActorStateType actorStateType)
        {
            if (stateCurrent != null)
            {
                stateCurrent.Exit();
            }
            stateCurrent = states[actorStateType];
            stateCurrent.Enter();
        }

        /// <summary>
        /// States are reset before Idle is entered, so Enter runs on fresh state. ResetView creates
        /// a new GameObject on each call.
        /// </summary>
        public virtual void Reset(VOBattleActor voActor)
        {
            this.VOBattleActor = voActor;
            this.BattleID = voActor.battleId;

            ResetAllStates();
            ResetView();
            
            SwitchState(ActorStateType.Idle);
        }

        public virtual void PlayAnimation(string animationName)
        {
        }

        public virtual void StopAnimation()
        {
        }

        public virtual void StopAnimation(string animationName)
        {
        }

        public virtual void ShowReleaseHint(bool isShow)
        {
        }

        public virtual void ShowSelectHint(bool isShow)
        {
        }

        public virtual void ShowSelectableHint(bool isShow)
        {
        }

        public virtual void ShowSelectedHint(bool isShow)
        {
        }

        public void ShowShadow(bool isShow)
        {
        }

        public void Pause()
        {
        }

        public void Resume()
        {
        }

        public void FaceTo(Vector3 location)
        {
        }

        public void FaceBack()
        {
        }

        /// <summary>
        /// Waits on the move routine returned by the current state.
        /// </summary>
        public virtual IEnumerator Move(Vector3 destination, string[] moveAnims, int[] moveTimes, int moveIndex, System.Action<Vector3, int> onStartMove)
        {
            yield return stateCurrent.StartMove(destination, moveAnims, moveTimes, moveIndex, onStartMove);
        }

        public virtual void Win()
        {
            stateCurrent.Win();
        }

        public virtual void Idle()
        {
            stateCurrent.Idle();
        }

        public virtual void Welcome()
        {
            stateCurrent.Welcome();
        }

        public virtual void Dispear()
        {

        }

        public virtual void Hide(bool isHideAll)
        {
        }

        public virtual void Show(bool isShowAll)
        {
        }

        public virtual IEnumerator Die(string dieAnim)
        {
            yield return stateCurrent.Die(dieAnim);
        }

        public virtual IEnumerator Skill(string skillAnim)
        {
            return stateCurrent.Skill(skillAnim);
        }

        public virtual IEnumerator Hurt(string hurtAnim)
        {
            return stateCurrent.Hurt(hurtAnim);
        }

        /// <summary>
        /// The object carries only Animation and BindPoint.
        /// </summary>
        protected void ResetView()
        {
            gameobject = new GameObject();
            animation = gameobject.AddComponent<Animation>();
            gameobject.AddComponent<BindPoint>();
        }

        public GameObject AddBindWorldPosEffect(string AbName, BindPointType bpt, bool isShadowMode)
        {
            return AddEffect(AbName, bpt, isShadowMode);
        }

        public void RemoveBindWorldPosEffect(GameObject go)
        {
        }

        /// <summary>
        /// Passing true keeps the world position. The root exists only between
        /// BattleActorControl.Reset and Clear.
        /// </summary>
        private void AddToActorsRoot(GameObject go)
        {
            go.transform.SetParent(Singleton<BattleActorControl>.instance.BattleActorsRoot.transform, true);
        }

        /// <summary>
        /// Creates an empty object under the actors root and ignores its arguments.
        /// ShowOrHideActorsExcept finds no actor for such objects and skips them.
        /// </summary>
        private GameObject AddEffect(string abName, BindPointType bpt, bool isShadowMode)
        {
            GameObject go = new GameObject();
            AddToActorsRoot(go);
            return go;
        }

        private GameObject AddEffect(string abName)
        {
            GameObject go = new GameObject();
            AddToActorsRoot(go);
            return go;
        }

        public void ShowEffects(bool isShow)
        {
        }

        public virtual void ShowAllEffects(bool isShow)
        {
            ShowReleaseHint(isShow);
            ShowSelectableHint(isShow);
            ShowSelectedHint(isShow);
            ShowSelectHint(isShow);
            ShowShadow(isShow);
            ShowEffects(isShow);
        }

        /// <summary>
        /// States are cleared while the states table still exists, and only then are the fields set
        /// to null. After this, calls that touch states or stateCurrent throw.
        /// </summary>
        public virtual void Clear()
        {
            ClearStates();
            BattleHelper.Destroy(gameobject);
            gameobject = null;
            states = null;
            animation = null;
            VOBattleActor = null;
            currentAnimName = null;
            stateCurrent = null;
            posBindDic = null;
        }

        protected void ClearStates()
        {
            foreach (var item in states)
            {
                item.Value.Clear();
            }
        }

        public void Update()
        {
        }
    }
}
