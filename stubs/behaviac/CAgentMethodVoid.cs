// Part of the behaviac runtime stand-in: registered agent methods that return nothing, by parameter count.
using System;

namespace behaviac
{
    public class CAgentMethodVoid : CAgentMethodVoidBase
    {
        private readonly Action<Agent> m_method;

        public CAgentMethodVoid(Action<Agent> method)
        {
            m_method = method;
        }

        public override void Run(Agent self)
        {
            m_method(self);
        }
    }

    public class CAgentMethodVoid<P1, P2, P3> : CAgentMethodVoidBase
    {
        private readonly Action<Agent, P1, P2, P3> m_method;

        public CAgentMethodVoid(Action<Agent, P1, P2, P3> method)
        {
            m_method = method;
        }

        public override void Run(Agent self)
        {
            m_method(self, (P1)m_params[0].GetValueObject(self), (P2)m_params[1].GetValueObject(self), (P3)m_params[2].GetValueObject(self));
        }
    }

    public class CAgentStaticMethodVoid<P1> : CAgentMethodVoidBase
    {
        private readonly Action<P1> m_method;

        public CAgentStaticMethodVoid(Action<P1> method)
        {
            m_method = method;
        }

        public override void Run(Agent self)
        {
            m_method((P1)m_params[0].GetValueObject(self));
        }
    }
}
