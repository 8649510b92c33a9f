/// <summary>
/// The calculator whose methods TestOutDelegate calls from Lua with out and ref parameters.
/// </summary>
public class HotfixCalc
{
}
