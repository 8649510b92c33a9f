// Part of the behaviac runtime stand-in: the leaf that calls an agent method.
namespace behaviac
{
    public class Action : BehaviorNode
    {
        protected EBTStatus m_resultOption;
    }
}
