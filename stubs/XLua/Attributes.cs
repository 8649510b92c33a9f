// Part of the xLua stand-in: the attributes and flags that mark C# types for xLua's code generation (they change nothing here).
using System;

namespace XLua
{
    public enum GenFlag
    {
        No = 0,
    }

    public enum HotfixFlag
    {
        Stateless = 0,
    }

    public enum OptimizeFlag
    {
        Default = 0,
        PackAsTable = 1,
    }

    public class LuaCallCSharpAttribute : Attribute
    {
        public LuaCallCSharpAttribute(GenFlag flag = GenFlag.No)
        {
            Flag = flag;
        }

        public GenFlag Flag { get; private set; }
    }

    public class CSharpCallLuaAttribute : Attribute
    {
    }

    public class HotfixAttribute : Attribute
    {
        public HotfixAttribute(HotfixFlag flag = HotfixFlag.Stateless)
        {
            Flag = flag;
        }

        public HotfixFlag Flag { get; private set; }
    }

    public class GCOptimizeAttribute : Attribute
    {
        public GCOptimizeAttribute(OptimizeFlag flag = OptimizeFlag.Default)
        {
            Flag = flag;
        }

        public OptimizeFlag Flag { get; private set; }
    }
}
