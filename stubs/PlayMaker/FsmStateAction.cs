// Part of the PlayMaker stand-in: the base of the actions a state runs.
using UnityEngine;

namespace HutongGames.PlayMaker
{
    public abstract class FsmStateAction
    {
        public Fsm Fsm { get; internal set; }

        public GameObject Owner
        {
            get { return Fsm.GameObject; }
        }

        public bool Finished { get; internal set; }

        internal bool Entered { get; set; }

        public virtual void OnEnter()
        {
        }

        public virtual void OnUpdate()
        {
        }

        public virtual void OnExit()
        {
        }

        /// <summary>
        /// Stops this action's updates; when every action of the state has finished, the FSM
        /// takes the state's FINISHED transition.
        /// </summary>
        public void Finish()
        {
            Finished = true;
            Fsm.ActionFinished(this);
        }
    }
}
