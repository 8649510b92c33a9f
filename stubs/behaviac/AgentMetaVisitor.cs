// Part of the behaviac runtime stand-in: reads an agent's member by name (private ones included), boxed.
namespace behaviac
{
    public static class AgentMetaVisitor
    {
        public static object GetProperty(Agent agent, string propertyName)
        {
            return agent.GetVariable(propertyName);
        }
    }
}
