// Part of the behaviac runtime stand-in: a value read from an agent (a method parameter).
namespace behaviac
{
    public interface IInstanceMember
    {
        object GetValueObject(Agent self);
    }
}
