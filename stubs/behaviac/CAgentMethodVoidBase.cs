// Part of the behaviac runtime stand-in: the base of registered agent methods that return nothing.
namespace behaviac
{
    public class CAgentMethodVoidBase : IMethod
    {
        protected string _instance;
        internal IInstanceMember[] m_params;

        public CAgentMethodVoidBase()
        {
        }

        public CAgentMethodVoidBase(CAgentMethodVoidBase rhs)
        {
            _instance = rhs._instance;
        }

        public virtual IMethod Clone()
        {
            return (IMethod)MemberwiseClone();
        }

        public virtual void Load(string instance, string[] paramStrs)
        {
            _instance = instance;
            m_params = AgentMeta.ParseParams(paramStrs);
        }

        public virtual void Run(Agent self)
        {
        }
    }
}
