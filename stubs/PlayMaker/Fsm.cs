// Part of the PlayMaker stand-in: the state machine that runs states' actions and follows transitions on events.
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    public class Fsm
    {
        internal const string FinishedEvent = "FINISHED";
        private const int MaxTransitionsAtOnce = 1000;

        private readonly PlayMakerFSM m_owner;
        private readonly FsmVariables m_variables = new FsmVariables();
        private FsmState m_active;
        private FsmState m_next;
        private bool m_busy;

        internal Fsm(PlayMakerFSM owner, string name)
        {
            m_owner = owner;
            Name = name;
            RestartOnEnable = true;
        }

        public string Name { get; private set; }

        public GameObject GameObject
        {
            get { return m_owner.gameObject; }
        }

        public FsmVariables Variables
        {
            get { return m_variables; }
        }

        /// <summary>
        /// When true (the default), disabling the component stops the FSM and enabling it starts
        /// it again from the first state; when false, it pauses and resumes where it was.
        /// </summary>
        public bool RestartOnEnable { get; set; }

        internal PlayMakerFSM Owner
        {
            get { return m_owner; }
        }

        internal List<FsmState> States { get; } = new List<FsmState>();

        /// <summary>
        /// Global transitions: taken on their event from any state.
        /// </summary>
        internal Dictionary<string, string> GlobalTransitions { get; } = new Dictionary<string, string>();

        /// <summary>
        /// Leaves the current state for the one the event leads to, from the current state's
        /// transitions or else the global ones; an event with no transition is ignored. Sent from
        /// an action that is being entered or updated, the switch happens once that action returns,
        /// and the state's later actions are not run.
        /// </summary>
        public void Event(string eventName)
        {
            if (m_active == null)
            {
                return;
            }
            string target;
            if (!m_active.Transitions.TryGetValue(eventName, out target) && !GlobalTransitions.TryGetValue(eventName, out target))
            {
                return;
            }
            m_next = FindState(target);
            if (!m_busy)
            {
                RunTransitions();
            }
        }

        internal void Start()
        {
            if (States.Count == 0)
            {
                return;
            }
            m_next = States[0];
            RunTransitions();
        }

        internal void Stop()
        {
            FsmState state = m_active;
            m_active = null;
            m_next = null;
            if (state != null)
            {
                ExitActions(state);
            }
        }

        /// <summary>
        /// One frame: OnUpdate of each action of the current state that has not finished.
        /// </summary>
        internal void Update()
        {
            if (m_active == null || m_busy)
            {
                return;
            }
            m_busy = true;
            try
            {
                foreach (FsmStateAction action in m_active.Actions)
                {
                    if (!action.Finished)
                    {
                        action.OnUpdate();
                    }
                    if (m_next != null || m_active == null)
                    {
                        break;
                    }
                }
                CheckFinished();
            }
            finally
            {
                m_busy = false;
            }
            RunTransitions();
        }

        internal void ActionFinished(FsmStateAction action)
        {
            if (!m_busy && m_active != null && m_active.Actions.Contains(action))
            {
                CheckFinished();
                RunTransitions();
            }
        }

        private void CheckFinished()
        {
            if (m_next != null || m_active == null)
            {
                return;
            }
            foreach (FsmStateAction action in m_active.Actions)
            {
                if (!action.Finished)
                {
                    return;
                }
            }
            string target;
            if (m_active.Transitions.TryGetValue(FinishedEvent, out target))
            {
                m_next = FindState(target);
            }
        }

        /// <summary>
        /// Exits the current state and enters the next, as long as entering leads on at once.
        /// </summary>
        private void RunTransitions()
        {
            if (m_busy)
            {
                return;
            }
            m_busy = true;
            try
            {
                int count = 0;
                while (m_next != null)
                {
                    if (++count > MaxTransitionsAtOnce)
                    {
                        Debug.LogError("FSM " + Name + ": more than " + MaxTransitionsAtOnce + " transitions at once, stopped in state " + m_next.Name);
                        m_next = null;
                        break;
                    }
                    FsmState next = m_next;
                    m_next = null;
                    if (m_active != null)
                    {
                        ExitActions(m_active);
                    }
                    m_active = next;
                    foreach (FsmStateAction action in next.Actions)
                    {
                        action.Finished = false;
                        action.Entered = false;
                    }
                    foreach (FsmStateAction action in next.Actions)
                    {
                        action.Entered = true;
                        action.OnEnter();
                        if (m_next != null || m_active != next)
                        {
                            break;
                        }
                    }
                    CheckFinished();
                }
            }
            finally
            {
                m_busy = false;
            }
        }

        /// <summary>
        /// OnExit of the state's actions that were entered.
        /// </summary>
        private static void ExitActions(FsmState state)
        {
            foreach (FsmStateAction action in state.Actions)
            {
                if (action.Entered)
                {
                    action.Entered = false;
                    action.OnExit();
                }
            }
        }

        private FsmState FindState(string name)
        {
            FsmState state = States.Find(s => s.Name == name);
            if (state == null)
            {
                throw new KeyNotFoundException("FSM " + Name + " has no state " + name);
            }
            return state;
        }
    }
}
