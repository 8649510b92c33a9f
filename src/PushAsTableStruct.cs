/// <summary>
/// A struct of two ints that XLua's PackAsTable option passes to Lua as a table instead of a boxed
/// object.
/// </summary>
[XLua.GCOptimize(XLua.OptimizeFlag.PackAsTable)]
public struct PushAsTableStruct
{
    public int x;
    public int y;
}
