// Part of the PlayMaker stand-in: an FSM's named variables.
using System;
using System.Collections.Generic;

namespace HutongGames.PlayMaker
{
    public class FsmVariables
    {
        private readonly Dictionary<string, NamedVariable> m_variables = new Dictionary<string, NamedVariable>();

        /// <summary>
        /// The variable of that name; one not declared is made (with its default value) and kept.
        /// </summary>
        public FsmFloat GetFsmFloat(string name)
        {
            return Get<FsmFloat>(name);
        }

        public FsmInt GetFsmInt(string name)
        {
            return Get<FsmInt>(name);
        }

        public FsmBool GetFsmBool(string name)
        {
            return Get<FsmBool>(name);
        }

        /// <summary>
        /// The variable of that name, or null when there is none.
        /// </summary>
        public FsmBool FindFsmBool(string name)
        {
            NamedVariable variable;
            m_variables.TryGetValue(name, out variable);
            return variable as FsmBool;
        }

        internal T Get<T>(string name) where T : NamedVariable
        {
            return (T)Get(typeof(T), name);
        }

        internal NamedVariable Get(Type type, string name)
        {
            NamedVariable variable;
            if (!m_variables.TryGetValue(name, out variable) || variable.GetType() != type)
            {
                variable = (NamedVariable)Activator.CreateInstance(type);
                variable.Name = name;
                m_variables[name] = variable;
            }
            return variable;
        }
    }
}
