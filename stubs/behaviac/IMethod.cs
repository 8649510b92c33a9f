// Part of the behaviac runtime stand-in: a registered agent method.
namespace behaviac
{
    public interface IMethod
    {
        IMethod Clone();

        void Load(string instance, string[] paramStrs);

        void Run(Agent self);
    }
}
