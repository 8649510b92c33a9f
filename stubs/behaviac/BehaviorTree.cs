// Part of the behaviac runtime stand-in: the root of one built tree.
namespace behaviac
{
    public class BehaviorTree : BehaviorNode
    {
        private string m_name;

        public bool IsFSM { get; set; }

        public void SetName(string name)
        {
            m_name = name;
        }

        // Tree-local variables are not read by any node of these trees.
        public void AddLocal(string agentType, string typeName, string variableName, string value)
        {
        }

        internal override EBTStatus Tick(Agent agent)
        {
            return m_children.Count == 0 ? EBTStatus.BT_SUCCESS : m_children[0].Exec(agent);
        }

        // The state the tree's state machine is in, or -1 (used by tests).
        internal int CurrentStateId
        {
            get
            {
                FSM fsm = m_children.Count == 0 ? null : m_children[0] as FSM;
                return fsm == null ? -1 : fsm.CurrentId;
            }
        }
    }
}
