/// <summary>
/// Background types for OpenPanelMsg.BgType: 0 shows no common background.
/// </summary>
public static class BgMaskType
{
    public const int eNone = 0;
}
