/// <summary>
/// Background types for OpenPanelMsg.BgType: 0 shows no common background.
/// </summary>
public static class UI_BG_TYPE
{
    public const int eNull = 0;
}
