// Part of the behaviac runtime stand-in: registered agent methods that return a value, by parameter count.
using System;

namespace behaviac
{
    public class CAgentMethod<R> : CAgentMethodBase<R>
    {
        private readonly Func<Agent, R> m_method;

        public CAgentMethod(Func<Agent, R> method)
        {
            m_method = method;
        }

        public override void Run(Agent self)
        {
            _returnValue.value = m_method(self);
        }
    }

    public class CAgentMethod<R, P1> : CAgentMethodBase<R>
    {
        private readonly Func<Agent, P1, R> m_method;

        public CAgentMethod(Func<Agent, P1, R> method)
        {
            m_method = method;
        }

        public override void Run(Agent self)
        {
            _returnValue.value = m_method(self, (P1)m_params[0].GetValueObject(self));
        }
    }
}
