// Part of the behaviac runtime stand-in: the leaf that tests the agent (success means true).
namespace behaviac
{
    public class Condition : BehaviorNode
    {
    }
}
