/// <summary>
/// Values for BaseUIPanel.CommonBgType. A value n above 0 shows child n - 1 of UICommonBG; panels
/// that write a number use 1, so the blue background is 1.
/// </summary>
public static class CommonBackgroundType
{
    public const int BLUE = 1;
}
