/// <summary>
/// CommonMsg ids passed to CommonMsgConfig.GetString. The numbers are the digits of each name,
/// since the code gives no other value; the CommonMsg table must hold rows with these ids.
/// </summary>
public static class CommonConfigEnum
{
    public const int Common_info_0300073 = 300073;
    public const int Common_info_0300074 = 300074;
    public const int Common_info_0300075 = 300075;
    public const int Common_info_0300133 = 300133;
    public const int Common_info_0300134 = 300134;
    public const int Common_info_0300135 = 300135;
}
