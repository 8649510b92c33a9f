// Part of the behaviac runtime stand-in: keeps one comparer per registered type.
using System;
using System.Collections.Generic;

namespace behaviac
{
    public static class ComparerRegister
    {
        private static readonly Dictionary<Type, object> ms_comparers = new Dictionary<Type, object>();

        public static void RegisterType<T, TCompare>() where TCompare : ICompareValue<T>, new()
        {
            ms_comparers[typeof(T)] = new TCompare();
        }
    }
}
