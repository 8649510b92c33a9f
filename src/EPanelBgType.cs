/// <summary>
/// Background types for OpenPanelMsg.BgType. A value n above 0 shows child n - 1 of UICommonBG;
/// panels that write a number use 1, so the opaque background is 1.
/// </summary>
public static class EPanelBgType
{
    public const int BG_OPAQUE = 1;
}
