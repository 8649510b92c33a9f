/// <summary>
/// Values of BattleInfo.pvp_type named in code.
/// </summary>
public static class PVPType
{
    /// <summary>
    /// A recorded battle replayed as a test; the same value as BattleManager.PVP_TYPE_COVER_TEST.
    /// </summary>
    public const int CoverTest = 102;
}
