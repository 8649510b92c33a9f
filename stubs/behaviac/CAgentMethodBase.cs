// Part of the behaviac runtime stand-in: the base of registered agent methods that return a value (kept after Run).
namespace behaviac
{
    public class CAgentMethodBase<T> : IMethod
    {
        public class ReturnValue
        {
            public T value;
        }

        protected string _instance;
        protected ReturnValue _returnValue = new ReturnValue();
        internal IInstanceMember[] m_params;

        public CAgentMethodBase()
        {
        }

        public CAgentMethodBase(CAgentMethodBase<T> rhs)
        {
            _instance = rhs._instance;
        }

        public virtual IMethod Clone()
        {
            CAgentMethodBase<T> clone = (CAgentMethodBase<T>)MemberwiseClone();
            clone._returnValue = new ReturnValue();
            return clone;
        }

        /// <summary>
        /// Parameters here are always agent members read by name; behaviac also parses constant
        /// values.
        /// </summary>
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
