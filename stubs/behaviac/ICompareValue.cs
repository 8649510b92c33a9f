// Part of the behaviac runtime stand-in: the comparer the loader registers for an enum type.
namespace behaviac
{
    public abstract class ICompareValue<T>
    {
        public abstract bool Equal(T lhs, T rhs);

        public abstract bool NotEqual(T lhs, T rhs);

        public abstract bool Greater(T lhs, T rhs);

        public abstract bool GreaterEqual(T lhs, T rhs);

        public abstract bool Less(T lhs, T rhs);

        public abstract bool LessEqual(T lhs, T rhs);
    }
}
