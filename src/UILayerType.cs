/// <summary>
/// Background types for OpenPanelMsg.BgType, named by layer. The code gives no number: the top
/// bar lies over other panels and brings no background of its own, so Top is 0.
/// </summary>
public static class UILayerType
{
    public const int Top = 0;
}
