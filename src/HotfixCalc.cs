/// <summary>
/// Marked CSharpCallLua so XLua can bind a Lua function to this signature, out and ref parameters
/// included.
/// </summary>
[XLua.CSharpCallLua]
public delegate int TestOutDelegate(HotfixCalc calc, int a, out double b, ref string c);
