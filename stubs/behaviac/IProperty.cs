// Part of the behaviac runtime stand-in: a registered agent property.
namespace behaviac
{
    public interface IProperty
    {
        string Name { get; }
    }
}
