// Part of the PlayMaker stand-in: one state of an FSM: its actions and its transitions.
using System.Collections.Generic;

namespace HutongGames.PlayMaker
{
    internal class FsmState
    {
        internal FsmState(string name)
        {
            Name = name;
        }

        internal string Name { get; private set; }

        internal List<FsmStateAction> Actions { get; } = new List<FsmStateAction>();

        /// <summary>
        /// Event name to the name of the state it leads to.
        /// </summary>
        internal Dictionary<string, string> Transitions { get; } = new Dictionary<string, string>();
    }
}
