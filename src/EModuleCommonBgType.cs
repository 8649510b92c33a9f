/// <summary>
/// Values for BaseUIPanel.CommonBgType. A value n above 0 shows child n - 1 of UICommonBG; panels
/// that write a number use 1, so the general background is 1.
/// </summary>
public static class EModuleCommonBgType
{
    public const int eCommonBg_General = 1;
}
